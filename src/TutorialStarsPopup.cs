/*
 * Shows the stars tutorial, and a video button when ad flag 7 is on. Closing it resumes the level
 * in the same way as the other tutorials. It calls pay with XIAN_SHI only when Billing.uopen is
 * set and the billBuyed entry for that index is zero or below. The video button shows ad 7 and
 * leaves the popup open.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStarsPopup : GenericPopup 
{

	public Text infoText, okLabel;
	/// <summary>
	/// This object is the video button shown or hidden in Start.
	/// </summary>
	public GameObject gameobject;

	public override void Start()
	{
		base.Start();
		infoText.text = textManager.GetText("starsTutorial");
		okLabel.text = textManager.GetText("ok");
		if(Billing.billing!=null && Billing.billing.getAdFlag(7) )
		{
			gameobject.SetActive(true);
		}else{
			gameobject.SetActive(false);
		}

	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.CloseTutorialStars_Popup.ToString ()) {
			ClosePopup ();
			GenericCar.tutorialTrigger = false;
			LevelController.Instance.ResumeGameWithCounter ();
			if (Billing.uopen && gameStatus.savedProperties.billBuyed [Billing.XIAN_SHI] <= 0) {
				GameObject go = GameObject.Find ("ScriptsHolder");
				if (go) {
					Billing bill = go.GetComponent<Billing> ();
					if (bill) {
						bill.pay (Billing.XIAN_SHI);
					}
				}
			}
		} else if (button.name == AllButtons.VideoStars_Popup.ToString()) {
			Billing.billing.showAD (7);
		}
	}
}
