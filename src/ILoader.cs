using UnityEngine;

public delegate void InterfaceWasLoaded (ScreenNames screen);
public delegate void PopupWasClosed (GameObject lastInterface);

/// <summary>
/// Loads scenes and popups and tells when a scene's interface is ready and when a popup has closed.
/// </summary>
public interface ILoader
{
	event InterfaceWasLoaded onInterfaceWasLoaded;
	event PopupWasClosed onPopupWasClosed;

	void LoadNewScene (SceneNames scene, bool showLoading, LoadingDirection direction, string graphicsName);
	void LoadPopup (PopupNames popup, GameObject lastInterface);
	void TriggerPopupWasClosedEvent (GameObject lastInterface);
}
