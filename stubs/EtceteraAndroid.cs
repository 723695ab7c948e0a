// Stand-in for the native Android plug-in: text to speech is not started and the alert is written to the log.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void initTTS() => Debug.Log("EtceteraAndroid: text to speech initialized");
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) => Debug.Log($"EtceteraAndroid: alert {title}: {message} [{positiveButton}] [{negativeButton}]");
}
