/*
 * Asks the player to rate the game. Yes opens the store page, sets rated and saves the game
 * status. Any click, yes or not, closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePopup : GenericPopup 
{
	public Text infoText, yesLabel, noLabel;

	public override void Start()
	{
		base.Start();
		infoText.text = textManager.GetText("ratePopup");
		yesLabel.text = textManager.GetText("yes");
		noLabel.text = textManager.GetText("later");
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.Yes_Rate_Popup.ToString())
		{
			GeneralFunctions.GoToURL("market://search?q=pub:Sample%20Studio");
			// The rated flag is set without waiting for any result from the store page.
			GameManager.Instance.GetGameStatus().savedProperties.rated = true;
			GameManager.Instance.GetGameStatus().SaveGameStatus();
		}
		else
		{

		}
		ClosePopup();
	}
}
