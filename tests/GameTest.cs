using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the start example's scenes and frame loop, with
/// PlayerPrefs cleared, and fails if a script logged an error or threw.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		Host.frameLength = 1f / 30f;
		Host.online = true;
		Billing.CMCC = true;
		GameManager.mainSoundOnScene = false;
		Social.Active = new Local ();
	}

	public void Dispose ()
	{
		Assert.Empty (Host.errors);
	}

	/// <summary>
	/// Saves the given progress, starts the game and runs it to the title screen.
	/// </summary>
	protected static void Start (Action<SavedProperties> setup = null)
	{
		PlayerPrefs.DeleteAll ();
		if (setup != null) {
			SavedProperties saved = new SavedProperties ();
			setup (saved);
			new SaveManager ().Save (saved);
		}
		Play.Boot ();
		Play.Wait (3.5f);
	}

	/// <summary>
	/// From the title screen into a level: its garage, then the level after its countdown. The
	/// world shown is the one of the saved car.
	/// </summary>
	protected static void StartLevel (int level, Action<SavedProperties> setup = null)
	{
		Start (saved => {
			saved.storyWasShowed = true;
			saved.levelsDone = level - 1;
			saved.rated = true;
			if (setup != null)
				setup (saved);
		});
		Tap ("PlayButton_TitleScreen");
		Tap ("Level" + ((level - 1) % 10 + 1));
		Tap ("Play_Garage");
		Play.Wait (3.5f);
	}

	/// <summary>
	/// Holds the accelerator that long: 10 s reach the finish, 2.5 s the obstacle.
	/// </summary>
	protected static void Drive (float seconds)
	{
		Play.Hold (KeyCode.UpArrow);
		Play.Wait (seconds);
		Play.Release (KeyCode.UpArrow);
	}

	protected static SavedProperties Saved { get { return GameManager.Instance.GetGameStatus ().savedProperties; } }

	/// <summary>
	/// What PlayerPrefs holds, as a restart would read it.
	/// </summary>
	protected static SavedProperties Stored { get { return new SaveManager ().Load (); } }

	protected static string Scene { get { return Application.loadedLevelName; } }

	protected static void Tap (string name)
	{
		Assert.True (Play.Tap (name), "no active button " + name);
	}

	protected static void Back ()
	{
		Play.Hold (KeyCode.Escape);
		Play.Release (KeyCode.Escape);
		Play.Wait (0.5f);
	}

	protected static List<string> Popups ()
	{
		List<string> names = new List<string> ();
		foreach (GenericPopup popup in UnityEngine.Object.FindObjectsOfType (typeof(GenericPopup)))
			names.Add (popup.name.Replace ("(Clone)", ""));
		return names;
	}

	protected static string Text (string name)
	{
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	protected static bool Active (string name)
	{
		return GameObject.Find (name) != null;
	}

	protected static Button Button (string name)
	{
		return GameObject.Find (name).GetComponent<Button> ();
	}

	protected static GameObject Car { get { return GameObject.Find ("MainCar" + Saved.currentCar); } }

	protected static string Today { get { return DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day; } }

	/// <summary>
	/// Stands in for a signed-in player, to see what the achievement manager reports.
	/// </summary>
	protected class Recorder : ISocialPlatform
	{
		public readonly List<string> reported = new List<string> ();

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			reported.Add (achievementID + " " + progress);
			callback (true);
		}
	}
}
