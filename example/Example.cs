// The start: plays Unity's part for the game's scripts. It builds each scene in code, as a scene file
// would, runs frames on the stand-in in stubs/ and takes typed commands from standard input (README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Keys the show command prints; PlayerPrefs.GetInt gives 0 for a key not yet set, so a fresh
	/// run shows all five as 0.
	/// </summary>
	static readonly string[] prefs = { "RateUs", "unlockedLevels", "totalScore", "currentCar", "currentVehicleFollow" };

	/// <summary>
	/// The static constructor runs before Main or Run touch Example, so every pending load already
	/// reaches Build with its level index.
	/// </summary>
	static Example() => Player.build = Build;

	public static void Main()
	{
		// LoadLevel only records the level; the one frame that Run then plays builds the menu.
		Run("load 0");
		string line;
		// Reads commands until input ends or a script quits the application.
		while (!Player.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Each command plays this many frames afterwards unless it returns early; wait raises the
		// count.
		var frames = 1;
		try
		{
			switch (words[0])
			{
				case "load": Application.LoadLevel(int.Parse(words[1])); break;
				case "key": Player.Press(Enum.Parse<KeyCode>(words[1])); break;
				case "click":
					// Every active script with a public method of that name is called, with no
					// arguments, so one click can reach several scripts.
					var scripts = Player.Live<MonoBehaviour>().Where(s => s.GetType().GetMethod(words[1]) != null).ToList();
					if (scripts.Count == 0)
					{
						Console.WriteLine($"no script in the scene has {words[1]}");
						return;
					}
					scripts.ForEach(s => s.GetType().GetMethod(words[1]).Invoke(s, null));
					break;
				case "move":
					var moved = GameObject.Find(words[1]);
					if (!moved)
					{
						Console.WriteLine($"no {words[1]} in the scene");
						return;
					}
					moved.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
					break;
				// Seconds become 0.02-second frames, at least one: wait 2.5 plays 125 frames, and
				// wait 0.001 rounds to 0 and so plays 1.
				case "wait": frames = Math.Max(1, (int)Math.Round(Number(words[1]) / 0.02f)); break;
				case "gizmos":
					// Gizmos and show only report on the scene; they return before any frame runs.
					Player.objects.Where(o => o.activeInHierarchy).ToList().ForEach(o => o.SendMessage("OnDrawGizmos"));
					return;
				case "show":
					foreach (var o in Player.objects.Where(o => o.activeInHierarchy))
						Console.WriteLine($"{o.name} {o.transform.position} {o.transform.eulerAngles}" + (o.GetComponent<Text>() is Text t ? $" \"{t.text}\"" : ""));
					Console.WriteLine("PlayerPrefs: " + string.Join(", ", prefs.Select(p => $"{p}={PlayerPrefs.GetInt(p)}")));
					return;
				default:
					Console.WriteLine($"unknown command: {words[0]}");
					return;
			}
		}
		catch (Exception e) when (e is not TargetInvocationException)
		{
			Console.WriteLine($"cannot run '{line}': {e.Message}");
			return;
		}
		for (; frames > 0 && !Player.quit; frames--)
			Player.Frame();
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Build(int level)
	{
		// Level 0 is the menu; every other level gets a camera carrying the manager and a follow
		// target: level 1 the bus, multiples of 3 the train and the rest cars, so level 5 gets
		// cars and level 6 the train.
		if (level == 0)
		{
			Fill(new GameObject("MainMenu").AddComponent<MainMenuScript>()).hideAll = new[] { new GameObject("ButtonPlay"), new GameObject("ButtonMore"), new GameObject("ButtonExit") };
			return;
		}
		var camera = new GameObject("MainCamera") { tag = "MainCamera" };
		var manager = Fill(camera.AddComponent<GamePlayManager>());
		manager.gameTime = 60;
		// Fill must run first, since hideAll takes the btn_paused object that Fill has just made.
		manager.hideAll = new[] { manager.btn_paused };
		camera.AddComponent<SmoothFollowC>().target = level == 1 ? Bus(manager) : level % 3 == 0 ? Train() : Cars(camera.AddComponent<VehicleManager>());
	}

	/// <summary>Makes the GameObjects (hidden, as dialogs start) and Texts that a script's public fields want.</summary>
	static T Fill<T>(T script) where T : MonoBehaviour
	{
		// Only public instance fields of type GameObject or Text are set; the GameObjects start
		// inactive at the origin, while the Text objects start active.
		foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, Place(field.Name, 0, 0, false));
			else if (field.FieldType == typeof(Text))
				field.SetValue(script, new GameObject(field.Name).AddComponent<Text>());
		return script;
	}

	static GameObject Place(string name, float x, float z, bool active = true, Transform parent = null)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		o.SetActive(active);
		// Positions stay in world coordinates; the parent only links the child into the hierarchy,
		// for activeInHierarchy and GetComponentsInChildren.
		if (parent)
			o.transform.parent = parent;
		return o;
	}

	static GameObject Trigger(string name, string tag, float x, float z)
	{
		var o = Place(name, x, z);
		o.tag = tag;
		o.AddComponent<Collider>().isTrigger = true;
		return o;
	}

	static Transform Bus(GamePlayManager manager)
	{
		var bus = Place("Bus", 0, 0);
		var play = Fill(bus.AddComponent<GamePlay>());
		bus.AddComponent<Counter>();
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<Collider>();
		play.vehicleControler = bus.AddComponent<VehicleControl>();
		play.objectiveHelpOnParking = manager.objective;
		play.buttonOk = manager.btn_ok;
		play.walk = new RuntimeAnimatorController();
		// The passengers wait beside BusStop1, which sits at z 20, with the first target at z 22.
		play.passengers = new[] { Place("Passenger1", 6, 20), Place("Passenger2", 7, 20) };
		play.passengers.ToList().ForEach(p => p.AddComponent<Animator>());
		play.target1 = Place("Target1", 0, 22).transform;
		play.target2 = Place("Target2", 0, 102).transform;
		play.busStops = new[] { Trigger("BusStop1", "BusStop1", 0, 20), Trigger("BusStop2", "BusStop2", 0, 100) };
		return bus.transform;
	}

	static Transform Cars(VehicleManager vehicles)
	{
		vehicles.transportCars = new List<Transform>();
		vehicles.alreadyHiddenCars = new List<Transform>();
		vehicles.parkings = new List<Transform>();
		for (int i = 1; i <= 3; i++)
			Car(vehicles, i);
		return vehicles.transportCars[0];
	}

	/// <summary>Adds car i at x 10*i: the car, its hidden TrainCar copy and its parking spot, shown only for the first.</summary>
	public static void Car(VehicleManager vehicles, int i)
	{
		var car = Place("Car" + i, 10 * i, 0);
		car.AddComponent<VehicleParking>();
		car.AddComponent<VehicleControl>();
		car.AddComponent<RotateArrow>();
		car.AddComponent<Handbrake>();
		car.AddComponent<Rigidbody>().isKinematic = i > 1;
		car.AddComponent<Collider>();
		Place("Wheel" + i, 10 * i, 0, true, car.transform).AddComponent<WheelRotatingScript>();
		vehicles.transportCars.Add(car.transform);
		vehicles.alreadyHiddenCars.Add(Place("TrainCar" + i, 10 * i, 60, false).transform);
		// Each spot lies in its car's lane at z 30, so moving car i to (10i, 0, 30) puts it on its
		// spot.
		var parking = Trigger("Parking" + i, "parking", 10 * i, 30);
		parking.SetActive(i == 1);
		vehicles.parkings.Add(parking.transform);
	}

	static Transform Train()
	{
		var path = new GameObject("Path").AddComponent<PathShow>().transform;
		var train = new GameObject("Train").AddComponent<TrainManager>();
		var corners = new[] { (0, 60), (60, 60), (60, 120), (0, 120) };
		// The four corners become waypoints under Path, in order; markers at the same corners are
		// tagged trainLookat, except the last, which is tagged trainFinish.
		train.targets = corners.Select((c, i) => Place("Waypoint" + (i + 1), c.Item1, c.Item2, true, path).transform).ToArray();
		for (int i = 0; i < corners.Length; i++)
			Trigger("Marker" + (i + 1), i < corners.Length - 1 ? "trainLookat" : "trainFinish", corners[i].Item1, corners[i].Item2);
		return train.transform;
	}
}
