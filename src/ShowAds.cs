/*
 * Its Start and Update are empty, so attaching it adds no behavior.
 */
using UnityEngine;

public class ShowAds : MonoBehaviour 
{

	void Start () {
	
	}
	
	void Update () {
	
	}
}
