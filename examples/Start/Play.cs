using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a player does: taps a button, holds and releases a key, waits, looks at the screen.
/// </summary>
public static class Play
{
	private static bool registered;

	/// <summary>
	/// Starts the game afresh from its first scene, as the engine does.
	/// </summary>
	public static void Boot ()
	{
		Host.Reset ();
		if (!registered) {
			Scenes.Register ();
			registered = true;
		}
		Host.LoadScene ("Splash");
	}

	/// <summary>
	/// Taps the topmost active button of that name at its place on the screen, then lets half a
	/// second pass, enough for a popup to open or close and a scene to load.
	/// </summary>
	public static bool Tap (string name)
	{
		GameObject button = null;
		foreach (Button b in UnityEngine.Object.FindObjectsOfType (typeof(Button)))
			if (b.name == name)
				button = b.gameObject;
		if (button == null)
			return false;
		Vector2 at = button.transform.position;
		Host.Touch (at, true);
		Host.Frame ();
		Host.Touch (at, false);
		Host.Frame ();
		Wait (0.5f);
		return true;
	}

	public static void Hold (KeyCode key)
	{
		Host.Press (key, true);
	}

	public static void Release (KeyCode key)
	{
		Host.Press (key, false);
		Host.Frame ();
	}

	public static void Wait (float seconds)
	{
		Host.Run (seconds);
	}

	/// <summary>
	/// The scene, the open popups and every active text.
	/// </summary>
	public static string Show ()
	{
		StringBuilder screen = new StringBuilder ("Scene: " + Application.loadedLevelName + "\n");
		foreach (GenericPopup popup in UnityEngine.Object.FindObjectsOfType (typeof(GenericPopup)))
			screen.Append ("Popup: " + popup.name.Replace ("(Clone)", "") + "\n");
		foreach (Text text in UnityEngine.Object.FindObjectsOfType (typeof(Text)))
			if (text.text != string.Empty)
				screen.Append ("  " + text.name + ": " + text.text.Replace ("\n", " ") + "\n");
		return screen.ToString ();
	}
}
