/*
 * Shows the level-failed popup with retry and menu choices and sends the player to the chosen
 * scene. Start fills the labels, enables retry only when gas points remain or the saved youBa
 * value matches today's date string, and asks Billing for ad 6. Each click stores the target scene
 * in nextScene, then goes through ShowInterstitial, which updates the ad counter and always ends
 * in AdFinished to load that scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class InGameLevelFailedPopup : GenericPopup 
{
	public Text[] buttonsLabels;
	public Button[] buttons;
	public Text informationalText, missionFailed;

	private SceneNames nextScene;

	public override void Start()
	{
		base.Start();
		// The retry label carries the current gas point count in parentheses.
		buttonsLabels[0].text = textManager.GetText("retry") + " (" + savedProperties.gasPointsOwned + ")";
		// The date string joins year, month and day with no zero padding.
		buttons[0].interactable = savedProperties.gasPointsOwned != 0 || GameManager.Instance.GetGameStatus().savedProperties.youBa.Equals(DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day) ;
		buttonsLabels[1].text = textManager.GetText("menu");
		informationalText.text = textManager.GetText("carIsDamaged");
		string temp = textManager.GetText("missionFailed");
		// The %X% placeholder becomes a space followed by the current level number.
		temp = temp.Replace("%X%", " " + savedProperties.currentLevel);
		missionFailed.text = temp;
		Billing.debug = buttonsLabels [0].text+" "+ textManager.GetText("retry");
		if (Billing.billing != null)
		{
			Billing.billing.showAD(6);
			// pay(15) runs only when both Billing.billing exists and its yxjm flag is set.
			if (Billing.billing.yxjm)
			{
				Billing.billing.pay(15);
			}
		}
	}

	public override void PerformClickActions(GameObject button)
	{
		// Button names are compared with AllButtons member names, and both checks run on every
		// click.
		if(button.name == AllButtons.RetryButton_LevelFailed.ToString())
		{
			nextScene = SceneNames.Game;
			ShowInterstitial();
		}
		
		if(button.name == AllButtons.MainMenuButton_LevelFailed.ToString())
		{
			nextScene = SceneNames.Garage;
			ShowInterstitial();
		}	

	}

	/// <summary>
	/// Random.Range(2,4) returns 2 or 3. After the increment, a count of 1 always proceeds, 2
	/// proceeds only on a roll of 3, and 3 or more takes the else branch, which resets the count
	/// and goes on as after a watched ad.
	/// </summary>
	private void ShowInterstitial()
	{
		savedProperties.showAdsNumber++;
		int random_number = UnityEngine.Random.Range(2,4);
		if(GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething || Application.isEditor || random_number > savedProperties.showAdsNumber )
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
		// Only the garage route starts the main loop sound again; reloading the game scene leaves
		// the sound as it is.
		if(nextScene == SceneNames.Garage)
		{
			AddSound();
		}
		loader.LoadNewScene(nextScene, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
	}

	private void AddSound()
	{
		// The two branches differ only in the third argument, which always equals musicOn.
		if(savedProperties.musicOn)
		{
			GameManager.Instance.GetSoundManager().AddLoopSound(GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, true, true);
		}
		else
		{
			GameManager.Instance.GetSoundManager().AddLoopSound(GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, false, true);
		}
	}

}
