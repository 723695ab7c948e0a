/*
 * Drives a train forward at 25 units per second toward targets[counter] while the level is running
 * and StartTrain has switched it on. Each frame, a 10-unit ray from position plus offSet looks
 * ahead. A "trainLookat" marker is hidden and advances counter, and a "trainFinish" hit stops the
 * train and reports success once.
 */
using UnityEngine;

public class TrainManager : MonoBehaviour 
{

	public Transform[] targets;
	public GameObject temp;
	public int counter;
	public Vector3 offSet;
	public bool isHit;
	RaycastHit hit;
	bool isTrainStart;
	public bool isTrainFinishedLine;
	void Start () 
	{
		isTrainStart=false;
		isHit=false;
		counter=0;
		isTrainFinishedLine=false;
	}
	
	
	void Update () 
	{
		if(GamePlayManager.isGameStarted == true && GamePlayManager.isGamePaused ==false && GamePlayManager.isGameOvered == false && isTrainStart == true)
		{
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Debug.DrawRay(transform.position  + offSet , forward, Color.red);
			if(Physics.Raycast(transform.position  + offSet,forward ,out hit,10))
			{
				if(hit.collider.tag=="trainLookat")
				{
					if(!isHit)
					{	
						isHit=true;
						hit.collider.gameObject.SetActive(false);
						counter++;
						// isHit blocks further counts for one second, so a single marker or a
						// second one right behind it cannot advance counter twice.
						Invoke("FalseItAgain",1f);
					}
				}
				
				if(hit.collider.tag=="trainFinish")
				{
					if(!isTrainFinishedLine == true)
					{	
						isTrainFinishedLine=true;
						GameObject.FindWithTag("MainCamera").GetComponent<GamePlayManager>().Dialog_Successed();
					}
				}
			}
			 // counter must stay below targets.Length, so targets needs one more entry than the
			 // markers passed before the finish.
			 transform.LookAt(targets[counter]);
			if(!isTrainFinishedLine)
			{
			transform.position += transform.TransformDirection(Vector3.forward)* Time.deltaTime *25;
			}
			
		}
	}
	public void StartTrain()
	{
		isTrainStart=!isTrainStart;
	}
	void FalseItAgain()
	{
		isHit=false;
	}
	void OnTriggerEnter(Collider col)
	{
		
	}
}
