/*
 * Fills a confirmation popup with localized text one frame after it starts, putting the static
 * prize string into the %X% slot of a message chosen by the static unlockedWorld flag. Clicking
 * its OK button, or a click reported as the ScriptsHolder object, closes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuyConfirmationPopup : GenericPopup
{
	public Text infoText;
	public Text okLabel;
	
	/// <summary>
	/// Both statics are read only when Initialize runs, so a caller must set them before the popup
	/// is loaded; unlockedWorld keeps its value until someone changes it.
	/// </summary>
	public static bool unlockedWorld = false;
    public static string prize;

    public override void Start ()
	{
		base.Start ();	
		StartCoroutine (Initialize ());
	}
	
	IEnumerator Initialize ()
	{

		yield return new WaitForEndOfFrame ();

		string infoString = string.Empty;

		if (unlockedWorld) {
			infoString = textManager.GetText("buyConfirmationUnlock");
            infoString = infoString.Replace("%X%", prize);
		} else {
			infoString = textManager.GetText ("buyConfirmationCoins");
            infoString = infoString.Replace("%X%", prize); 
		}

		infoText.text = infoString;
		okLabel.text = textManager.GetText ("ok");
	}

	public override void PerformClickActions (GameObject button)
	{
		if (button.name == AllButtons.OkButton_BuyConfirmation.ToString () || button.gameObject.name == "ScriptsHolder") {
			ClosePopup ();
		}
	}
}
