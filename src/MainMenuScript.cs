/*
 * Runs the menu scene. Start restores normal time, initialises the ad networks and the Android
 * plugin's text-to-speech, and shows the rate prompt once whenever GamePlayManager has set
 * "RateUs". Escape opens a native alert. ButtonExit and ButtonNo open and close an in-scene exit
 * dialog while hiding and restoring hideAll.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour 
{
	public GameObject[] hideAll;
	public GameObject exitDia;
	bool isExitCalled;
	void Start () 
	{
		// timeScale is reset here because it persists across scene loads.
		Time.timeScale=1;
		AdsTest.InitializeAds();
		EtceteraAndroid.initTTS();
		AdsTest.LoadAdnetwork();

		isExitCalled=false;
		if(PlayerPrefs.GetInt("RateUs") == 1)
		{
			AdsTest.RateUs();
			PlayerPrefs.SetInt("RateUs",0);
		}
	}

		

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			string title = "Exit";
			string message = "Are You Sure You Want to Exit?";
			string yes = "Yes";
			string no  = "Not Now";
			EtceteraAndroid.showAlert(title, message, yes , no);
		}
	}
	public void ButtonPlay()
	{
		Application.LoadLevel(1);
	}
	public void ButtonMore()
	{
		AdsTest.MoreApps();
	}
	public void ButtonYes()
	{
		Application.Quit();
	}
	public void ButtonNo()
	{
		isExitCalled=false;
		exitDia.SetActive(false);
		foreach(GameObject go in hideAll)
		{
			go.SetActive(true);
		}
	}
	public void ButtonExit()
	{
		// isExitCalled keeps repeated presses from loading another interstitial until ButtonNo
		// clears it.
		if(!isExitCalled)
		{
		AdsTest.LoadAdmobIntertitial();
		
		isExitCalled=true;
		exitDia.SetActive(true);
		foreach(GameObject go in hideAll)
		{
			go.SetActive(false);
		}
	}
	}
}
