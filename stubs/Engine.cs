// Stand-in for Unity (UnityEngine, UnityEngine.UI, UnityEngine.Advertisements): only the members the game's
// scripts and the example call. Positions are world positions, colliders are spheres, nothing is drawn.
// Player is the stand-in's own part: it runs the frames for the example, which plays Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// An object counts as true whenever the reference is not null, unlike Unity, where a
		/// destroyed object also gives false; this stub has no way to destroy one.
		/// </summary>
		public static implicit operator bool(Object o) => o is not null;
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		/// <summary>
		/// A tag that no object uses gives null here, unlike Unity, which throws for a tag that is
		/// not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		public void SendMessage(string methodName, object value = null)
		{
			// A script with no method of that name is silently skipped here, unlike Unity's
			// default, which logs an error when no script receives the message.
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
	}

	public class Transform : Component
	{
		List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Transform parent
		{
			get => parentTransform;
			// Moving a parent leaves its children where they are, because each position is kept in
			// world space, unlike Unity, where children follow their parent.
			set { parentTransform = value; value.children.Add(this); }
		}
		public Transform root => parent is null ? this : parent.root;
		internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.Euler(Mathf.Degrees(Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Mathf.Degrees(Math.Atan2(d.x, d.z)), 0);
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.q *= Quaternion.Euler(xAngle, yAngle, zAngle).q;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Player.time + time));
		/// <summary>
		/// Each coroutine then advances one step per frame, whatever it yields, unlike Unity, which
		/// waits on yield instructions such as WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Player.coroutines.Add(routine);
		}
		internal void Call(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 1;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	public class RuntimeAnimatorController : Object { }

	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			var d = System.Numerics.Vector3.Normalize(direction.n);
			hitInfo = default;
			foreach (var c in Player.Live<Collider>())
			{
				var fromCentre = (origin - c.transform.position).n;
				float along = System.Numerics.Vector3.Dot(fromCentre, d), outside = fromCentre.LengthSquared() - c.radius * c.radius;
				var entry = -along - MathF.Sqrt(along * along - outside);
				if (outside > 0 && entry >= 0 && entry <= maxDistance)
				{
					maxDistance = entry;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider;
		}
	}

	public enum KeyCode { Return = 13, Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Player.keys.Contains(key);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds at time scale 1, unlike Unity, where deltaTime is
		/// the measured length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) => Player.pending = index;
		public static void Quit() => Player.quit = true;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720 here, unlike Unity, which reports the real display.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"gizmo line {from} to {to}");
	}

	/// <summary>
	/// Runs the frames in Unity's order: a pending scene load (the old scene is dropped and build makes
	/// the new one), Start, triggers, Update, due Invokes and coroutines, LateUpdate.
	/// </summary>
	public static class Player
	{
		public static Action<int> build;
		public static bool quit;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour script, string method, float time)> invokes = new();
		internal static List<IEnumerator> coroutines = new List<IEnumerator>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static float time;
		internal static int? pending;

		public static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		public static void Press(KeyCode key) => keys.Add(key);

		public static void Frame()
		{
			if (pending is int level)
			{
				pending = null;
				objects.Clear();
				invokes.Clear();
				coroutines.Clear();
				touching.Clear();
				Application.loadedLevel = level;
				build(level);
			}
			foreach (var script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			Triggers();
			Send("Update");
			time += Time.deltaTime;
			foreach (var due in invokes.Where(i => i.time <= time + 0.001f).ToList())
			{
				invokes.Remove(due);
				due.script.Call(due.method);
			}
			foreach (var routine in coroutines.ToList())
				if (!routine.MoveNext())
					coroutines.Remove(routine);
			Send("LateUpdate");
			keys.Clear();
		}

		static IEnumerable<MonoBehaviour> Scripts() => Live<MonoBehaviour>().Where(s => s.enabled);

		static void Send(string message)
		{
			foreach (var script in Scripts().Where(s => s.started))
				script.Call(message);
		}

		static void Triggers()
		{
			var colliders = Live<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && (a.rigidbody || b.rigidbody) && (a.transform.position - b.transform.position).n.Length() < a.radius + b.radius)
						now.Add((a, b));
				}
			foreach (var (a, b) in touching.Except(now))
				Touch("OnTriggerExit", a, b);
			foreach (var (a, b) in now.Except(touching))
				Touch("OnTriggerEnter", a, b);
			touching = now;
		}

		static void Touch(string message, Collider a, Collider b)
		{
			a.gameObject.SendMessage(message, b);
			b.gameObject.SendMessage(message, a);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
		public Color color;
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>The Unity Ads service: it logs and shows nothing.</summary>
	public static class Advertisement
	{
		static bool initialized;
		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
			Debug.Log($"Unity Ads: initialized {appId}");
		}
		public static bool isReady() => initialized;
		public static void Show() => Debug.Log("Unity Ads: ad shown");
	}
}
