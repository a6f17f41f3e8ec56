/*
 * A component whose Start and Update are empty, so it has no effect.
 */
using UnityEngine;
using RensaVia.CrossPromotion;

public class HyperCrossGameTMName : MonoBehaviour {
	
	void Start () {
		
	}

	void Update () {
		
	}
}
