/*
 * Runs the in-game pause menu with menu, resume and restart buttons. Start fills the labels,
 * enables restart only when the gas point count is above zero or youBa matches today's date
 * string, and fires TriggerEvent's object-destroy event. Menu goes to the garage through the same
 * ad throttle as the level-failed popup. Restart fades the music and reloads the game scene
 * directly, without touching the ad counter. Resume closes the popup and waits for the loader's
 * close event before it unpauses the level.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class InGameMenuPopup : GenericPopup 
{
	public Button restartButton;
	public Text restartLabel, resumeLabel, menuLabel;

	private SceneNames nextScene;

	public override void Start()
	{
		
		base.Start();

		menuLabel.text = textManager.GetText("menu");
		resumeLabel.text = textManager.GetText("resume");
		// The label shows the gas point count, so the player can see why the button may be
		// disabled.
		restartLabel.text = textManager.GetText("restart") + " (" + savedProperties.gasPointsOwned + ")";
		restartButton.interactable = savedProperties.gasPointsOwned > 0 || GameManager.Instance.GetGameStatus().savedProperties.youBa.Equals(DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day);
		TriggerEvent.TriggerObjectDestroyEvent();
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.Menu_PausePopUp.ToString() )
		{
			nextScene = SceneNames.Garage;
			ShowInterstitial();
			// This flag is set after ShowInterstitial has already asked the loader for the garage
			// scene.
			if (Billing.uopen) {
				Billing.gameBackPush5000 = true;
			}
		}
		
		// A "ScriptsHolder" click is handled the same way as the resume button.
		if(button.name == AllButtons.Resume_PausePopUp.ToString() || button.name == "ScriptsHolder")
		{
			ClosePopup();
			// The handler is attached after ClosePopup; ResumeGameEvent detaches itself, so each
			// resume runs it only once.
			loader.onPopupWasClosed += ResumeGameEvent;
		}
		
		if(button.name == AllButtons.Restart_PausePopUp.ToString() )
		{
			GameManager.Instance.GetSoundManager().FadeOutLoop();
			nextScene = SceneNames.Game;
			// This call skips ShowInterstitial, so a restart never changes showAdsNumber.
			AdFinished("user hasBoughtSomething");
		}	
	}

	/// <summary>
	/// Same ad throttle as the failed popup: a roll of 2 or 3 is compared with the incremented
	/// count. Either way the scene loads.
	/// </summary>
	private void ShowInterstitial()
	{
		savedProperties.showAdsNumber++;
		int random_number = UnityEngine.Random.Range(2,4);
		if(GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething || Application.isEditor || random_number > savedProperties.showAdsNumber)
		{
			AdFinished("user hasBoughtSomething");
		}
		else
		{
			savedProperties.showAdsNumber = 0;
			AdFinished("ad watched");
		}
	}

	private void AdFinished(string response)
	{

		if(nextScene == SceneNames.Garage)
		{
			AddSound();
		}
		loader.LoadNewScene(nextScene, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
	}

	private void AddSound()
	{
		if(savedProperties.musicOn)
		{
			GameManager.Instance.GetSoundManager().AddLoopSound(GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, true, true);
		}
		else
		{
			GameManager.Instance.GetSoundManager().AddLoopSound(GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, false, true);
		}
	}
		
	private void ResumeGameEvent(GameObject obj) 
	{
		loader.onPopupWasClosed -= ResumeGameEvent;
		// The counter resume is started before the static paused flag is cleared.
		LevelController.Instance.ResumeGameWithCounter();
		LevelController.paused = false;
	}
}
