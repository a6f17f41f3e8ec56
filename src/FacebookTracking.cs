/*
 * Writes a debug log message when the component starts and when OnInit or OnHide is called, and
 * does nothing else.
 */
using UnityEngine;

public class FacebookTracking : MonoBehaviour {


 
	// Use this for initialization
	void Start () {
		
			Debug.Log("Initializing FB");
		
	}

	void OnInit(){

		Debug.Log ("FB INITIALIZED AND analitics will be activated");
	}


	void OnHide(bool isGameShown) {

		Debug.Log ( "NO idea WTF with this" );

	}


}
