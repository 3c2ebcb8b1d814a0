/*
 * Preloader screen that runs the base interface setup on start and can load the title screen with
 * the loading prefab.
 */
using UnityEngine;

public class Preloader : GenericInterfaceController 
{
	override public void Start () 
	{
		base.Start();
	}

	private void GoToNextScene () 
	{
		GameManager.Instance.GetAssetLoader().LoadNewScene(SceneNames.TitleScreen, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
	}
}
