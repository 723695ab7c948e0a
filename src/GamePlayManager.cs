/*
 * Runs a level's countdown, dialogs, score and ad pacing. Three static flags, started, paused and
 * over, are shared with GamePlay and TrainManager and gate the timer and every dialog. Start
 * clears them, and two seconds later the objective panel and OK button appear. ButtonStart sets
 * isGameStarted, and Update then counts timeDec down until Dialog_Failed fires. Other scripts call
 * Dialog_Successed. Both end dialogs set isGameOvered, so only the first one to run takes effect,
 * and both pass through AdCallingGamePlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayManager : MonoBehaviour 
{
	/// <summary>
	/// The count is static, so it carries across scene loads. It cycles 0, 1, 2: the first two
	/// level endings load an AdMob interstitial, the third shows a Unity ad, and then it resets to
	/// 0.
	/// </summary>
	public static int admobCalledCount;
	public GameObject dia_paused,dia_failed,dia_success,btn_paused,btn_ok;
	public GameObject loading,objective;
	/// <summary>
	/// These flags are static and survive LoadLevel, which is why Start clears them for every
	/// level.
	/// </summary>
	public static bool isGameStarted,isGameOvered,isGamePaused;
	public Text timeText,uiScore,passengersText,scoreText,totalScore,totalTimeToComplete,passengersText2,scoreText2,totalScore2;
	public GameObject[] hideAll;
	public GameObject loadingImage;
	public Text helpText; 
	private bool isHelpCalled;
	//This are the Alloted Game Time
	public float gameTime;
	private float timeDec,totalTimeUsed;
	public int playerTotalScore;
	public GameObject[] acitveAfterHelp;
	int timeInt;  //Integer TimeDecresment
	/// <summary>
	/// This is the running per-level score, raised by 100 on each ScoreCal call.
	/// </summary>
	int scoreCaluclator;
	int _currnetLevelScore , _allScore;

	void Start () 
	{
		totalTimeUsed=0;
		scoreText.text=string.Empty;
		totalTimeToComplete.color=Color.white;
		Invoke("ActiveObjective",2f);
		passengersText2.text="NILL";
		// Setting this makes MainMenuScript show the rate prompt the next time the menu starts;
		// the menu then clears the flag.
		PlayerPrefs.SetInt("RateUs",1);
		Advertisement.Initialize (AdsTest.UnityAdsId,false);
		timeDec=gameTime;
		isGamePaused=false;
		isGameStarted=false;
		isGameOvered=false;
	}
	void ActiveObjective()
	{
		HelpController(Application.loadedLevel);
		objective.SetActive(true);
		btn_ok.SetActive(true);
	}

	/// <summary>
	/// The labels refresh every frame in any state, but the countdown only advances while the level
	/// is started, unpaused and not over.
	/// </summary>
	void Update () 
	{
		totalScore2.text=""+scoreCaluclator;
		uiScore.text=scoreText.text;
		totalTimeToComplete.text=Mathf.FloorToInt(totalTimeUsed).ToString()+" Seconds";
		// Once the stored total reaches 20000, these two labels stop updating and keep the last
		// value they showed.
		if (PlayerPrefs.GetInt("totalScore") < 20000) 
		{
			totalScore.text=PlayerPrefs.GetInt("totalScore").ToString();
			scoreText2.text=PlayerPrefs.GetInt("totalScore").ToString();
		}
		if(isGameStarted==true && isGamePaused==false && isGameOvered==false)
		{
		totalTimeUsed+=Time.deltaTime;
		
		// Time runs out at 0.1 rather than 0. For example, timeDec 59.7 shows "59", and timeDec
		// 0.08 triggers failure.
		if(timeDec > 0.1f)
		{
			timeDec -=Time.deltaTime; //time calculation
			
			timeText.text=Mathf.FloorToInt(timeDec).ToString();
		}
		else
		{
			// Dialog_Failed sets isGameOvered, so the guard above stops this branch from the next
			// frame on.
			Dialog_Failed();
		}
		}
	}

	IEnumerator ShowUnityAdWhenReady () {
		// This polls once per frame until an ad is ready, with no timeout.
		while (!Advertisement.isReady()) {
			yield return null;
		}

		Advertisement.Show ();
	}
	public void Dialog_Paused()
	{
		if(isGameStarted==true && isGamePaused==false && isGameOvered==false)
		{
		isGamePaused=true;
		dia_paused.SetActive(true);
			foreach(GameObject go in hideAll)
			{
				go.SetActive(false);
			}
		}
	}
	void AdCallingGamePlay()
	{
		if(admobCalledCount < 2)
		{
			AdsTest.LoadAdmobIntertitial();
			admobCalledCount++;
		}
		else
		{
			StartCoroutine(ShowUnityAdWhenReady());
			admobCalledCount=0;
		}
	}
	public void Dialog_Successed()
	{
		if(isGameStarted==true && isGamePaused==false && isGameOvered==false)
		{
			AdCallingGamePlay();
			isGameOvered=true;
			// unlockedLevels stores the build index minus one and never goes down. Winning in
			// scene 5 writes 4 only if the stored value is below 4.
			if(PlayerPrefs.GetInt("unlockedLevels") < Application.loadedLevel-1)
			{
				PlayerPrefs.SetInt("unlockedLevels",(Application.loadedLevel - 1));
			}
			
		dia_success.SetActive(true);
		isGameOvered=true;
		foreach(GameObject go in hideAll)
		{
			go.SetActive(false);
		}
		}
	}
	public void Dialog_Failed()
	{
		if(isGameStarted==true && isGamePaused==false && isGameOvered==false)
		{
			isGameOvered=true;
			AdCallingGamePlay();
		dia_failed.SetActive(true);
		isGameOvered=true;
		foreach(GameObject go in hideAll)
		{
			go.SetActive(false);
		}
		}
	}
	public void ActiveLoading()
	{
		loadingImage.SetActive(true);
	}
	/// <summary>
	/// Resume does not check the game flags; it just closes the pause dialog and restores hideAll.
	/// </summary>
	public void Btn_Resume()
	{
		dia_paused.SetActive(false);
		isGamePaused=false;
		foreach(GameObject go in hideAll)
		{
			go.SetActive(true);
		}
	}
	public void Btn_Restart()
	{
		// Restart loads an AdMob interstitial every time, outside the admobCalledCount cycle.
		AdsTest.LoadAdmobIntertitial();
		ActiveLoading();
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void Btn_Main()
	{
		ActiveLoading();
		Application.LoadLevel (1);
	}

	public void Btn_Levels()
	{
		ActiveLoading();
		Application.LoadLevel (2);
	}

	public void Btn_Next()
	{
		ActiveLoading();
		Application.LoadLevel (Application.loadedLevel+1);
	}

	public void Btn_Paused()
	{
		Dialog_Paused();
	}

	public void Btn_TrainStart()
	{
		// The train is looked up by name on every press, and StartTrain toggles, so a second press
		// stops it.
		GameObject.Find("Train").GetComponent<TrainManager>().StartTrain();
	}

	public void ButtonStart()
	{
		btn_ok.SetActive(false);
		objective.SetActive(false);
			// This starts the countdown in Update and also resumes it after GamePlay clears the
			// flag for its help panel.
			isGameStarted=true;

		foreach(GameObject go in hideAll)
		{
			go.SetActive(true);
		}
		}

	public void ScoreCal()
	{
		scoreCaluclator += 100;
		// The stored total gains the accumulated level score, not a flat 100. The first call adds
		// 100, the second 200, and the third 300.
		PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore")+scoreCaluclator);
	}

	public void HelpController(int level)
	{
		// The cases are build indices: 2, 5, 8 and 11 get the train-parking text, 3, 6 and 9 the
		// train-start text, and 4, 7 and 10 the delivery text. Any other index leaves helpText
		// unchanged. Both branches of each case write the same text.
		switch(level)
		{
			//Level 2,5,8,11
		case 2:
		case 5:
		case 8:
		case 11:
			if(!isHelpCalled)
		{
			helpText.text="Drive and Park Vehicle one by one on the Train.";
			isHelpCalled=true;
		}
			else
		{
			helpText.text="Drive and Park Vehicle one by one on the Train.";
		}
			break;
			//Level 3,6,9
		case 3:
		case 6:
		case 9:
			if(!isHelpCalled)
		{
			helpText.text="Start Train and Diliver Vehicles on their Destinations";
			isHelpCalled=true;
		}
			else
		{
			helpText.text="Start Train and Diliver Vehicles on their Destinations";
		}
			break;
			//Level 4,7,10
		case 4:
		case 7:
		case 10:
			if(!isHelpCalled)
		{
			helpText.text="Now Diliver Vehicles on Their Destinations one by one";
			isHelpCalled=true;
		}
			else
		{
			helpText.text="Now Diliver Vehicles on Their Destinations one by one";
		}
			break;
		}


	}
}
