/*
 * Caches game status, saved data, the text manager and two child UI objects on Start, then runs
 * store setup. Its static restore callback reapplies purchased world unlocks to level progress and
 * saves.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InApps : MonoBehaviour
{
	private GameStatus			gameStatus;
	private SavedProperties		savedProperties;
	private IMultilanguage		textManager;
	private Text				connectingLabel;
	private Transform			packs;

	private void Start ()
	{
		gameStatus			= GameManager.Instance.GetGameStatus();
		savedProperties		= GameManager.Instance.GetGameStatus().savedProperties;

		connectingLabel		= transform.FindChild("Connecting Label").GetComponent<Text>();
		packs				= transform.FindChild("Packs");

		textManager			= GameManager.Instance.GetTextmanager();

		InitializeUnibill();

	}
	
	private void InitializeUnibill ()
	{
	}

	public static void onTransactionsRestored (bool success) {
		Debug.Log("Transactions restored." + success);
		if (success == true) {
			UpdateNonConsumables();
		}
	}
	/// <summary>
	/// Each unlocked world raises levelsDone to at least that world's starting level count and
	/// never lowers it: levelsDone 4 with world3Unlocked set becomes 20. The status is saved in
	/// every case.
	/// </summary>
	public static void UpdateNonConsumables () {
		if (GameManager.Instance.GetGameStatus().savedProperties.world2Unlocked) {
			GameManager.Instance.GetGameStatus().savedProperties.levelsDone = 
				Mathf.Max(10, GameManager.Instance.GetGameStatus().savedProperties.levelsDone);
		}
		if (GameManager.Instance.GetGameStatus().savedProperties.world3Unlocked) {
			GameManager.Instance.GetGameStatus().savedProperties.levelsDone = 
				Mathf.Max(20, GameManager.Instance.GetGameStatus().savedProperties.levelsDone);
		}
		GameManager.Instance.GetGameStatus().SaveGameStatus();
	}

	private void OnDestroy ()
	{
	}
	
	private void UpdateNonConsumableLabels ()
	{
	}
}
