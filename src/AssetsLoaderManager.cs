using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads scenes, showing the loading graphic meanwhile, and opens and closes popups on the canvas.
/// </summary>
public class AssetsLoaderManager : MonoBehaviour, ILoader
{
	public static bool isLoading;

	public event InterfaceWasLoaded onInterfaceWasLoaded;
	public event PopupWasClosed onPopupWasClosed;

	public void LoadNewScene (SceneNames scene, bool showLoading, LoadingDirection direction, string graphicsName)
	{
		// The shop's Back returns to the scene it was opened from, never to the shop itself.
		if (scene == SceneNames.Shop && Application.loadedLevelName != scene.ToString ()) {
			ShopController.lastScreen = (SceneNames)Enum.Parse (typeof(SceneNames), Application.loadedLevelName);
		}
		// Every way into a level passes here.
		if (scene == SceneNames.Game) {
			GasManager.Spend ();
		}
		StartCoroutine (LoadScene (scene, showLoading, graphicsName));
	}

	/// <summary>
	/// The scene is built at the end of the frame and its objects start in the next one, so the
	/// interface counts as loaded one frame after that.
	/// </summary>
	private IEnumerator LoadScene (SceneNames scene, bool showLoading, string graphicsName)
	{
		isLoading = true;
		GameObject loading = null;
		if (showLoading) {
			loading = Instantiate (Resources.Load ("Interfaces/" + graphicsName)) as GameObject;
			DontDestroyOnLoad (loading);
		}
		// A pause may have stopped time; the new scene starts with it running.
		Time.timeScale = 1;
		Application.LoadLevel (scene.ToString ());
		yield return null;
		yield return null;
		if (loading) {
			Destroy (loading);
		}
		isLoading = false;
		if (onInterfaceWasLoaded != null) {
			onInterfaceWasLoaded ((ScreenNames)Enum.Parse (typeof(ScreenNames), scene.ToString ()));
		}
	}

	/// <summary>
	/// The popup goes on top of the canvas and the interface under it stops taking clicks until the
	/// popup closes.
	/// </summary>
	public void LoadPopup (PopupNames popup, GameObject lastInterface)
	{
		GameObject popupGo = Instantiate (Resources.Load ("Popups/" + popup)) as GameObject;
		popupGo.transform.SetParent (GameManager.Instance.GetCanvas ().transform, false);
		popupGo.GetComponent<GenericPopup> ().SetLastInterf (lastInterface);
		lastInterface.GetComponent<Interactable> ().Disable ();
	}

	public void TriggerPopupWasClosedEvent (GameObject lastInterface)
	{
		if (lastInterface) {
			lastInterface.GetComponent<Interactable> ().Enable ();
		}
		if (onPopupWasClosed != null) {
			onPopupWasClosed (lastInterface);
		}
	}
}
