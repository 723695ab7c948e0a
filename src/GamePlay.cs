/*
 * Runs a two-stop bus round on the bus object. Entering a "BusStop1" trigger starts the Counter's
 * first detection, and entering "BusStop2" after the first parking starts the second.
 * BusReadyToPickUp and BusReadyToDrop set isParked1 and isParked2, and Update acts on those flags.
 * After pick-up, passengers walk to target1 for the countdown, then are hidden and scored. After
 * drop-off they stay visible until the countdown ends, then the level succeeds. Both phases share
 * the single delay countdown.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour 
{

	RaycastHit hit;
	public GameObject[] passengers,busStops;
	GameObject pas1,pas2;
	public Transform target1,target2;
	public static bool isPickedUp;
	public GameObject coinsAnimation;
	bool isBusParked;
	public RuntimeAnimatorController walk;
	public GameObject objectiveHelpOnParking;
	public GameObject buttonOk;
	public VehicleControl vehicleControler;
	public int howManyPickUp;
	public GamePlayManager gamePlayManager;
	public float speed;
	public bool isParked1,isParked2;
	private bool IsStartDetection;
	private GameObject busStop2;
	public int mCount;
	private float delay = 4f;
	void Start () 
	{
		// isPickedUp is static, so it would keep its value from the previous scene unless it is
		// cleared here.
		isPickedUp=false;
		gamePlayManager=GameObject.FindWithTag("MainCamera").GetComponent<GamePlayManager>();
	}
	

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Return))
		{
			// Return hands the bus body back to physics, undoing the freeze set by BusReadyToDrop.
			rigidbody.isKinematic=false;
			
		}
		
		if (Input.GetKeyDown (KeyCode.Escape))
		{
		
		}
		// Once delay runs out, this scores and succeeds a single time, because isParked1 and
		// isParked2 are then cleared.
		if(isParked2)
		{
		delay -=Time.deltaTime; //time calculation
		if(delay > 0f)
		{
			foreach(GameObject pas in passengers)
			{
				pas.SetActive(true);
			}
		}
		else
		{		

			rigidbody.isKinematic=false;
			GameObject.FindWithTag("MainCamera").GetComponent<GamePlayManager>().ScoreCal();
			GameObject.FindWithTag("MainCamera").GetComponent<GamePlayManager>().Dialog_Successed();
			coinsAnimation.SetActive(true);
		    busStop2.SetActive(false);
			isParked1=false;
			isParked2=false;
				}
		}
		
		if(isParked1 && !isParked2)
		{
			delay -=Time.deltaTime; //time calculation
			foreach(GameObject pas in passengers)
			{
				if(delay > 0f)
				{
					// This walks each passenger toward target1 at 2 units per second while the
					// countdown is still positive.
					pas.transform.position=Vector3.MoveTowards(pas.transform.position,target1.position,2 * Time.deltaTime);
				}
				else
				{
					// Passengers are hidden as they are scored, so each one scores once, on the
					// first frame after delay runs out. With three passengers,
					// GamePlayManager.ScoreCal runs three times in that frame and adds 100+200+300
					// to totalScore.
					if(pas.activeSelf==true)
					{
						
						if(objectiveHelpOnParking)
						{
							gamePlayManager.HelpController(Application.loadedLevel);
							objectiveHelpOnParking.SetActive(true);
							buttonOk.SetActive(true);
							vehicleControler.active=false;
							// Clearing isGameStarted pauses the level timer in GamePlayManager
							// until its ButtonStart sets the flag again.
							GamePlayManager.isGameStarted=false;
						}
						pas.SetActive(false);
						
						rigidbody.isKinematic=false;
						GameObject.FindWithTag("MainCamera").GetComponent<GamePlayManager>().ScoreCal();
						
					
						coinsAnimation.SetActive(true);
					}
				}
			}
		}
	}
	public void BusReadyToPickUp()
	{
		foreach(GameObject pas in passengers)
		{
			// The walk controller is swapped in so the passengers animate while Update moves them.
			pas.GetComponent<Animator>().runtimeAnimatorController=walk;
		}
		isParked1=true;
		isPickedUp=true;
	}
	
	public void BusReadyToDrop()
	{
		foreach(GameObject pas in passengers)
		{
			pas.transform.position=target1.transform.position;
			// Each passenger is placed at target1 and turned to face 180 degrees around the
			// vertical axis.
			pas.transform.rotation=Quaternion.Euler(0,180,0);
		}
		isParked2=true;
		rigidbody.isKinematic=true;
	}
	void OnTriggerExit (Collider col)
	{
		// Any collider leaving the trigger ends detection, but only when an enter actually started
		// one. This always calls StartDetection(false), whichever stop began it.
		if(IsStartDetection)
		{
			Debug.Log("Exit Called");
			GetComponent<Counter>().StartDetection(false);
			IsStartDetection=false;
		}
	}
	void OnTriggerEnter (Collider col) 
	{
		if(col.collider.tag=="BusStop1" && !isParked1)
		{
			GetComponent<Counter>().StartDetection(true);
			IsStartDetection=true;
		}
		
		if(col.collider.tag=="BusStop2" && !isParked2 && isParked1)
		{
			GetComponent<Counter>().StartDetection2(true);
			IsStartDetection=true;
			// This gives the drop phase its own 4-second countdown. The pick-up branch keeps
			// lowering delay every frame, so without the reset it would already be negative.
			delay=4;
			busStop2=col.collider.gameObject;
		}

	}
	public void ActivePas()
	{


		// This reads two consecutive passengers and leaves mCount on the second. With mCount 0,
		// pas1 is passengers[0], pas2 is passengers[1], and mCount becomes 1. mCount+1 must be
		// below passengers.Length.
		pas1 =passengers[mCount].gameObject;
		mCount++;
		pas2 =passengers[mCount].gameObject;
	}
}
