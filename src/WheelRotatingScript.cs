using UnityEngine;

public class WheelRotatingScript : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.root.GetComponent<Rigidbody>().isKinematic==false)
		{
		
		// A fixed 15 degrees per frame, so spin follows frame rate, not vehicle speed.
		transform.Rotate(15f,0.0f,0.0f);
		}
	}
}
