/*
 * Shows localized yes/no exit text. Yes quits the application, while No or a click reported as the
 * ScriptsHolder object closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitConfirmationPopup : GenericPopup
{
	public Text infoText;
	public Text yesLabel;
	public Text noLabel;
	

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();	
		infoText.text = textManager.GetText ("confirmExit");
		yesLabel.text = textManager.GetText ("yes");
		noLabel.text = textManager.GetText ("no");
	}
	
	public override void PerformClickActions (GameObject button)
	{
		if (button.name == AllButtons.Yes_ExitPopup.ToString ()) {
			// Application.Quit has no effect inside the Unity editor.
			Application.Quit ();
		}
		
		if (button.name == AllButtons.No_ExitPopup.ToString () || button.gameObject.name == "ScriptsHolder") {
			ClosePopup ();
		}
	}
}
