using UnityEngine;

/// <summary>
/// Lives on the persistent ScriptsHolder object: loads the saved status, applies the saved language
/// and hands out the managers that every screen uses.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	/// <summary>
	/// Holds the music AudioSource; kept across scenes like the ScriptsHolder.
	/// </summary>
	public static GameObject mainSoundHolder;
	public static bool mainSoundOnScene;
	public static bool noPreloaderAds;

	private GameStatus gameStatus;
	private ISave<SavedProperties> saveManager;
	private IMultilanguage textManager;
	private SoundManager soundManager;
	private AchievementManager achievementManager;
	private ITweenAnimation tweenAnimationManager;
	private IInput inputManager;
	private ILoader assetLoader;
	private AudioClip mainSound;
	private AudioClip inGameSound;

	private void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);

		mainSoundHolder = new GameObject ("MainSoundHolder");
		mainSoundHolder.AddComponent<AudioSource> ();
		DontDestroyOnLoad (mainSoundHolder);
		mainSound = Resources.Load<AudioClip> ("Music/MainSound");
		inGameSound = Resources.Load<AudioClip> ("Music/InGameSound");

		// The save manager must exist before the status is loaded, since LoadGameStatus asks for it.
		saveManager = new SaveManager ();
		gameStatus = new GameStatus ();
		gameStatus.LoadGameStatus (saveManager.Load ());
		TextManager.currentLanguage = gameStatus.savedProperties.lang;

		textManager = new TextManager ();
		soundManager = gameObject.AddComponent<SoundManager> ();
		achievementManager = new AchievementManager ();
		tweenAnimationManager = new TweenAnimationManager ();
		inputManager = gameObject.AddComponent<InputManager> ();
		assetLoader = gameObject.AddComponent<AssetsLoaderManager> ();
	}

	public GameStatus GetGameStatus ()
	{
		return gameStatus;
	}

	public ISave<SavedProperties> GetSaveManager ()
	{
		return saveManager;
	}

	public IMultilanguage GetTextmanager ()
	{
		return textManager;
	}

	public SoundManager GetSoundManager ()
	{
		return soundManager;
	}

	public AchievementManager GetAchievementManager ()
	{
		return achievementManager;
	}

	public ITweenAnimation GetTweenAnimationManager ()
	{
		return tweenAnimationManager;
	}

	public IInput GetInputManager ()
	{
		return inputManager;
	}

	public ILoader GetAssetLoader ()
	{
		return assetLoader;
	}

	/// <summary>
	/// The UI canvas of the scene now loaded.
	/// </summary>
	public GameObject GetCanvas ()
	{
		return GameObject.Find ("Canvas");
	}

	public AudioClip GetMainSound ()
	{
		return mainSound;
	}

	public AudioClip GetInGameSound ()
	{
		return inGameSound;
	}
}
