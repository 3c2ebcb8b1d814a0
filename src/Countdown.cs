/*
 * Sets the public animComplete flag when AnimationCompleteComplete runs.
 */
using UnityEngine;


public class Countdown : MonoBehaviour {
	public bool animComplete;
	
	private void  AnimationCompleteComplete (){

		Debug.Log ("casASA");

		animComplete = true;
	
	}

}
