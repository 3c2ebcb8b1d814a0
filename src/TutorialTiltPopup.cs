/*
 * Shows the tilt tutorial; the close button closes it, clears the car's tutorial trigger and
 * resumes the level with a counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTiltPopup : GenericPopup 
{
	public Text infoText;
	
	public override void Start()
	{
		base.Start();
		infoText.text = textManager.GetText("tiltTutorial");
	}
	
	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.CloseTutorialTilt_Popup.ToString())
		{
			ClosePopup();
			GenericCar.tutorialTrigger = false;
			LevelController.Instance.ResumeGameWithCounter();
		}
	}
}
