/*
 * Shows a localized congratulations message and, when the menu button is clicked, sends the player
 * back to the title screen through the loader; other buttons are ignored.
 */
using UnityEngine;
using UnityEngine.UI;


public class InGameGameCompletedPopUp : GenericPopup
{
	public Text menuLabel;
	public Text infoText;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();	
		
		infoText.text = textManager.GetText("congratulations");
		menuLabel.text = textManager.GetText("continue");
	}

	public override void PerformClickActions (GameObject button)
	{
		if (button.name == AllButtons.MenuButton_GameCompletedPopup.ToString())
		{
			loader.LoadNewScene(SceneNames.TitleScreen, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
		}
	}
}
