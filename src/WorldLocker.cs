/*
 * Panel shown over a locked world. Initialize activates it and fills a localized message with the
 * stars required and the stars earned, read from LevelSelectController's static totals; the
 * restore callback reloads level select when either world unlock flag changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldLocker : MonoBehaviour
{
	public Text buttonLabel;
	public Text infoText;
	private int currentWorld;

	private void Start ()
	{
	}

	public void Initialize (int _currentWorld)
	{
		currentWorld			= _currentWorld;

		gameObject.SetActive(true);

		IMultilanguage textManager	= GameManager.Instance.GetTextmanager();
		
		string text 					= textManager.GetText("notenoughstars");
		// Requires currentWorld of 1 or more and totals already counted; world 2 asks for 60 and
		// shows both earlier totals summed, so 30 and 25 show 55.
		text						= text.Replace("%X%", GeneralFunctions.ColoredText(currentWorld * 30, "yellow"));
		int gainedStars				= LevelSelectController.starsOnEachWorld[currentWorld - 1];
		// 3rd world counts the stars of both previous worlds
		if (currentWorld == 2)
			gainedStars 			+= LevelSelectController.starsOnEachWorld[currentWorld - 2];
		
		text						= text.Replace("%Y%", GeneralFunctions.ColoredText(gainedStars, "red"));
		infoText.text				= text;
	}

	private void OnDestroy () {
	}

	private void onTransactionsRestored (bool success) {
		bool world2 = GameManager.Instance.GetGameStatus().savedProperties.world2Unlocked;
		bool world3 = GameManager.Instance.GetGameStatus().savedProperties.world3Unlocked;
		InApps.onTransactionsRestored(success);
		bool changed2 = !(world2 == GameManager.Instance.GetGameStatus().savedProperties.world2Unlocked);
		bool changed3 = !(world3 == GameManager.Instance.GetGameStatus().savedProperties.world3Unlocked);

		if (changed2 || changed3) {
			RefreshWorld();
		}
	}

	private void RefreshWorld()
	{
		GameManager.Instance.GetAssetLoader().LoadNewScene(SceneNames.LevelSelect, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
	}
}
