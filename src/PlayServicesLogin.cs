/*
 * Stores a status code in loggedIn: LogingUser gives 3 whenever the CloudSave key exists and
 * otherwise 1 on Android and 2 elsewhere, while LogOut saves that key so that 3 follows.
 */
using UnityEngine;
public class PlayServicesLogin : MonoBehaviour {

	public static int loggedIn = 0;

	public static int LogingUser(){
		loggedIn = 0;
		if (PlayerPrefs.HasKey ("CloudSave") || PlayerPrefs.GetInt ("CloudSave") == 1) {
			loggedIn = 3;
			return 3;
		} else if (Application.platform == RuntimePlatform.Android) {
			loggedIn = 1;
			return 1;
		} else {
			loggedIn = 2;
			return 2;
		}
	}

	public static void LogOut(){
		PlayerPrefs.SetInt ("CloudSave", 1);
		loggedIn = 3;
	}

}
