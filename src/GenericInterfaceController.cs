using UnityEngine;

/// <summary>
/// Base of every screen. Start fills the shared state at once and starts listening for clicks;
/// a click is handled once however often the interface was enabled.
/// </summary>
public class GenericInterfaceController : Interactable
{
	protected GameStatus gameStatus;
	protected SavedProperties savedProperties;
	protected IMultilanguage textManager;
	protected ILoader loader;
	private IInput inputManager;

	public virtual void Start ()
	{
		gameStatus = GameManager.Instance.GetGameStatus ();
		savedProperties = gameStatus.savedProperties;
		textManager = GameManager.Instance.GetTextmanager ();
		loader = GameManager.Instance.GetAssetLoader ();
		inputManager = GameManager.Instance.GetInputManager ();
		inputManager.SetCamera (CameraManager.loadingCanvas);
		EnableButtons ();
	}

	public virtual void PerformClickActions (GameObject button)
	{
		Debug.Log (button.name);
	}

	/// <summary>
	/// Stops listening first, so the click that asked for the scene is the last one handled here.
	/// </summary>
	public void LoadNewScene (SceneNames scene, bool showLoading, LoadingDirection direction, string graphicsName)
	{
		DisableInterface ();
		loader.LoadNewScene (scene, showLoading, direction, graphicsName);
	}

	public void LoadPopup (PopupNames popup)
	{
		loader.LoadPopup (popup, gameObject);
	}

	public virtual void EnableButtons ()
	{
		inputManager.onButtonDown -= PerformClickActions;
		inputManager.onButtonDown += PerformClickActions;
	}

	public void DisableInterface ()
	{
		inputManager.onButtonDown -= PerformClickActions;
	}

	public override void Enable ()
	{
		EnableButtons ();
	}

	public override void Disable ()
	{
		DisableInterface ();
	}

	public virtual void OnDestroy ()
	{
		if (inputManager != null) {
			DisableInterface ();
		}
	}
}
