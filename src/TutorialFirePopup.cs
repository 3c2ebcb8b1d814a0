/*
 * Shows the fire tutorial. Closing it clears the car's tutorial trigger and resumes the level with
 * a counter. When Billing.uopen is set, it then looks up the Billing component on "ScriptsHolder"
 * and calls pay with COIN5000_1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialFirePopup : GenericPopup 
{

	public Text infoText;

	public override void Start()
	{
		base.Start();
		infoText.text = textManager.GetText("fireTutorial");
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.CloseTutorialFire_Popup.ToString())
		{
			ClosePopup();
			GenericCar.tutorialTrigger = false;
			LevelController.Instance.ResumeGameWithCounter();
			if (Billing.uopen) {
				GameObject go = GameObject.Find ("ScriptsHolder");
				// Both the object lookup and the component lookup are checked, so a missing holder
				// only skips the payment call.
				if (go) {
					Billing bill = go.GetComponent<Billing> ();
					if (bill) {
						bill.pay (Billing.COIN5000_1);
					}
				}
			}
		}
	}
}
