using UnityEngine;


public class Countdown : MonoBehaviour {
	public bool animComplete;
	
	public Countdown(){
		
	}

	private void  AnimationCompleteComplete (){

		Debug.Log ("casASA");

		animComplete = true;
	
	}

}
