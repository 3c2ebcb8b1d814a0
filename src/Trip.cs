/*
 * Shows a message by activating its GameObject and schedules hide after the given number of
 * seconds; the one-argument overload uses 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trip : MonoBehaviour 
{
	
	public Text text;
	
	float curDelay;

	float delay = 2f;

	public void show (string s,float time)
	{
		gameObject.SetActive(true);
		text.text = s;
		// Invoke calls hide by name, so renaming that method stops the hiding.
		Invoke ("hide",time);
		Invoke ("hide",time);
	}
	
	public void show (string s)
	{
		show(s,delay);
	}

	public void hide ()
	{
		gameObject.SetActive(false);
	}

	void Update () 
	{
	
	}
}
