using UnityEngine;

/// <summary>
/// Times the bus at a stop. After seconds of detection it tells the GamePlay beside it that the bus
/// is ready to pick up (StartDetection) or to drop (StartDetection2). Counts only while the level runs.
/// </summary>
public class Counter : MonoBehaviour 
{
	public float seconds = 3f;
	float timeLeft;
	bool isDetecting,isDrop;

	public void StartDetection(bool isStart)
	{
		isDetecting=isStart;
		isDrop=false;
		timeLeft=seconds;
	}

	public void StartDetection2(bool isStart)
	{
		StartDetection(isStart);
		isDrop=true;
	}

	void Update () 
	{
		if(isDetecting && GamePlayManager.isGameStarted == true && GamePlayManager.isGamePaused ==false && GamePlayManager.isGameOvered == false)
		{
			timeLeft -=Time.deltaTime;
			if(timeLeft <= 0f)
			{
				isDetecting=false;
				if(isDrop)
				{
					GetComponent<GamePlay>().BusReadyToDrop();
				}
				else
				{
					GetComponent<GamePlay>().BusReadyToPickUp();
				}
			}
		}
	}
}
