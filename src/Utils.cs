using UnityEngine;

public class Utils
{
	public Utils()
	{
	}
	//scales an X value from an 800 wide reference layout to the current device's screen width
	public static float getX(float valX)
	{
		// The *100 and /100 cancel. getX(400) on a 1280-wide screen returns 640.
		float val = ((valX / 800) * 100);
		return (((val / 100) * Screen.width));
	}
	
	//scales a Y value from a 480 high reference layout to the current device's screen height
	public static float getY(float valY)
	{
		// getY(240) on a 720-high screen returns 360.
		float val = ((valY / 480) * 100);
		return (((val / 100) * Screen.height));
	}
	
	//returns whether the back key is currently pressed
	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}
	
	//scales an X value from an 800 wide reference layout to the current device's screen width
	public static float percX(float valX)
	{
		// Computes exactly what getX and getY compute.
		float val = ((valX / 800) * 100);
		return (((val / 100) * Screen.width));
	}
	
	//scales a Y value from a 480 high reference layout to the current device's screen height
	public static float percY(float valY)
	{
		float val = ((valY / 480) * 100);
		return (((val / 100) * Screen.height));
	}
}
