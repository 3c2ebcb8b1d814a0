/*
 * Asks the player to confirm a progress reset. On yes it wipes all PlayerPrefs, loads fresh
 * defaults, puts back sound, music and purchase state, and saves. Any click closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetConfirmationPopup : GenericPopup 
{
	public Text infoText, yesLabel, noLabel;
	
	public override void Start()
	{
		base.Start();
		infoText.text = textManager.GetText("confirmReset");
		yesLabel.text = textManager.GetText("yes");
		noLabel.text = textManager.GetText("no");
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.Yes_ResetPopup.ToString())
		{
			// The three kept values must be read before DeleteAll and LoadGameStatus, because
			// after those steps they would hold default values.
			var soundOn=GameManager.Instance.GetGameStatus().savedProperties.soundOn;
			var musicOn=GameManager.Instance.GetGameStatus().savedProperties.musicOn;
			bool hasBoughtSomething = GameManager.Instance.GetGameStatus ().savedProperties.hasBoughtSomething;
			PlayerPrefs.DeleteAll();
			GameManager.Instance.GetGameStatus().LoadGameStatus(new SavedProperties());
			GameManager.Instance.GetGameStatus().savedProperties.soundOn=soundOn;
			GameManager.Instance.GetGameStatus().savedProperties.musicOn=musicOn;
			GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething = hasBoughtSomething;
			GameManager.Instance.GetGameStatus().SaveGameStatus();
		}
		ClosePopup();
	}
}
