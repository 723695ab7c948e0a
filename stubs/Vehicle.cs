// Stand-in for the vehicle asset's scripts: they drive nothing; the example's move command plays the driver.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	public bool active = true;
}

public class RotateArrow : MonoBehaviour { }

public class Handbrake : MonoBehaviour { }
