/*
 * Draws editor gizmo lines linking this object's descendant transforms in hierarchy order,
 * starting from the first child.
 */
using UnityEngine;

public class PathShow : MonoBehaviour 
{
	public Transform[] AllPaths;
	public Color Cgizmoz;
	void OnDrawGizmos()
	{
		Gizmos.color = Cgizmoz;
		AllPaths = GetComponentsInChildren<Transform>();
		
		for(int i =0; i < AllPaths.Length ; i++)
		{
			if(i>1 && AllPaths[i] != transform)
			{
				Gizmos.DrawLine(AllPaths[i-1].position,AllPaths[i].position);
			}
		}
	}
}
