/*
 * Advances a level where cars are parked one at a time. NextCar reads "currentCar", the count of
 * parked cars written by VehicleParking. It swaps the just-parked transport car for its hidden
 * counterpart, then activates the next car and its parking slot.
 */
using UnityEngine;
using System.Collections.Generic;
public class VehicleManager : MonoBehaviour 
{
	public List<Transform> transportCars,alreadyHiddenCars,parkings;
	int parkingPlayerPref;
	public bool isLevelFinished;
	void Start () 
	{
		Debug.Log("XCount "+ transportCars.Count);	
	}
	

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Return))
		{
			
		}
	}
	public void NextCar()
	{
		parkingPlayerPref=PlayerPrefs.GetInt("currentCar");
		if(PlayerPrefs.GetInt("currentCar") <= transportCars.Count)
		{
			// With currentCar 1 and three cars, this shows alreadyHiddenCars[0] and hides
			// transportCars[0], then activates transportCars[1] and parkings[1].
			alreadyHiddenCars[parkingPlayerPref-1].gameObject.SetActive(true);
			transportCars[parkingPlayerPref-1].gameObject.SetActive(false);
			if(parkingPlayerPref<transportCars.Count)
			{
				transportCars[parkingPlayerPref].GetComponent<Rigidbody>().isKinematic=false;
				parkings[parkingPlayerPref].gameObject.SetActive(true);
				transportCars[parkingPlayerPref].gameObject.SetActive(true);
			}
			
			// Success fires once, when the count equals the number of cars.
			if(parkingPlayerPref == transportCars.Count && isLevelFinished == false)
			{
				isLevelFinished=true;
				GameObject.FindWithTag("MainCamera").GetComponent<GamePlayManager>().Dialog_Successed();
			}
			
		}
	}
}
