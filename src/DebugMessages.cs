/*
 * Passes any message object straight to Debug.Log for the console.
 */
using UnityEngine;

public class DebugMessages
{
	public static void Write (object message)
	{
		Debug.Log (message);
	}
}
