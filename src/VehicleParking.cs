/*
 * Parks a driven car the first time it enters a "parking" trigger. It hides that slot, disables
 * the driving components, freezes the body, raises "currentCar", and asks the camera's
 * VehicleManager for the next car.
 */
using UnityEngine;

public class VehicleParking : MonoBehaviour 
{
	VehicleControl vehControl;
	RotateArrow rotArrow;
	Handbrake handBrake;
	public bool isParked,isActive;
	
	void Start () 
	{
		// Every instance's Start writes 0, so the count begins at zero for the level.
		PlayerPrefs.SetInt("currentCar",0);
		PlayerPrefs.SetInt("currentVehicleFollow",0);
		isParked=false;
		vehControl=GetComponent<VehicleControl>();
		rotArrow=GetComponent<RotateArrow>();
		handBrake=GetComponent<Handbrake>();
	}
	

	void Update () 
	{
	
	}
	
	void OnTriggerEnter (Collider col) 
	{
		if(col.collider.tag=="parking" && isParked==false)
		{
			col.collider.gameObject.SetActive(false);
			isParked=true;
			vehControl.enabled=false;
			rotArrow.enabled=false;
			handBrake.enabled=false;
			rigidbody.isKinematic=true;
			// currentCar stops at the number of transport cars.
			if(PlayerPrefs.GetInt("currentCar") < GameObject.FindWithTag("MainCamera").GetComponent<VehicleManager>().transportCars.Count)
			{
				
				PlayerPrefs.SetInt("currentCar",PlayerPrefs.GetInt("currentCar")+1);
			}
			
			// The count must be raised before this call, because NextCar treats it as a 1-based
			// index of the car just parked.
			GameObject.FindWithTag("MainCamera").GetComponent<VehicleManager>().NextCar();

		}
	}
}
