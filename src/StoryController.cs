/*
 * Story screen that fills the continue and story labels with localized text, requests ad 2 when a
 * billing instance exists, and loads level select when the continue button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryController : GenericInterfaceController
{
	public Text continueLabel;
	public Text storyLabel;

	public override void Start ()
	{
		base.Start();

		IMultilanguage textManager	= GameManager.Instance.GetTextmanager();
		
		continueLabel.text			= textManager.GetText("continue");
		storyLabel.text				= textManager.GetText("story");
		
		if (Billing.billing!=null)
			Billing.billing.showAD(2);
	}

	public override void PerformClickActions (GameObject button)
	{
		if (button.name == AllButtons.ContinueButton_StoryScreen.ToString())
			LoadNewScene(SceneNames.LevelSelect, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
	}
}
