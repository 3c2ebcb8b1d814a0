/*
 * Runs one level: a coroutine finds the player car and the interface objects, starts a paused
 * timer and waits for the loader to report the interface, after which a countdown animation plays
 * and ResumeGame unfreezes time, sound, car and timer. FixedUpdate moves the time indicator and
 * hides star markers as elapsed time passes the level's 3-, 2- and 1-star limits. The car's finish
 * and death events lead to LevelComplete or GameOver, which stop the car, save, open a result
 * popup and may call Billing. Pausing records which AudioSources were playing so resuming restarts
 * only those.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour, ILevelController
{
	
	/// <summary>
	/// Pairs an AudioSource with whether it was playing at the moment of pausing, so
	/// GetAllSoundAndPlay restarts only those sources.
	/// </summary>
	public class SoundProperties
	{
		public AudioSource audioSource;
		public bool playNow;
		
		public SoundProperties(AudioSource _audioSource, bool _playNow)
		{
			audioSource = _audioSource;
			playNow = _playNow;
		}
	}
	
	/// <summary>
	/// Holds the snapshot from the latest GetAllSoundAndStop; each call replaces it, so only the
	/// most recent pause is restored.
	/// </summary>
	private List<SoundProperties> listOfSounds;
	
	private GenericCar playerController;
	private ILoader loader;
	
	private GenericInterfaceController inGameInterface;
	private PlayerInputController playerInputController;
	private TimeManager timeManager;
	private GameStatus gameStatus;
	private RectTransform timeIndicator;
    /// <summary>
    /// carDead, carLife, carShield and stopCar are public statics reset by
    /// InitializeLevelController at each level start, so values from the previous level do not
    /// carry over.
    /// </summary>
    public static bool carDead;
	public static float carLife;
	public static float carShield;
	private int currentCar;
	public static bool stopCar;
	private Animator counterAnimator;
	
	private bool isTutorial;
	private bool showCounter = true;
	private bool showTutorial=true;
	
	private bool isCounting = false;
	
	private float timeFor3Stars;
	private float timeFor2Stars;
	private float timeFor1Stars;

	
	/// <summary>
	/// Private and only read in this class, so every entry stays true; HideStar is therefore called
	/// again on each FixedUpdate after a limit has passed.
	/// </summary>
	private static bool[] starsStillOn = new bool[]{true, true, true};
	
	private float tempPosTimeIndicator;
	private float tempPosTimeIndicatorX;
	
	public static GameObject soundsHolder;
	
	private Transform starContainer ;
	
	/// <summary>
	/// Set by the first Awake; a later instance only logs and leaves Instance pointing at the
	/// first.
	/// </summary>
	public static LevelController Instance;
	
	public static bool paused;
	
	private void Awake() {
        // paused is cleared before the Instance check, so even a duplicate controller resets it.
        paused = false;
        if (Instance)
        {
            Debug.Log("exista deja!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            return;
        }

        Instance = this;
    }

    private float[] volumeValue;
    private GameObject poolingObject;

    void Start()
    {
        poolingObject = Instantiate(Resources.Load("Pooling/PoolingObject")) as GameObject;
		StartCoroutine(InitializeLevelController());
    }
	
	IEnumerator InitializeLevelController()
	{
		//if car level is not on currently car
		currentCar = GameManager.Instance.GetGameStatus().savedProperties.currentCar;
		
		stopCar = true;
		GenericCar.autoAccelerate = false;
		carLife = 100f;
		carShield = GameManager.Instance.GetGameStatus().savedProperties.shield;
		carDead = false;
		
		soundsHolder = new GameObject("SoundsHolder");
		soundsHolder.transform.position = Vector3.zero;
		
		// Looks for MainCar plus the saved index first, then MainCar0 to MainCar2, and writes the
		// first match back as the saved current car. Example: saved index 2 with only MainCar1 in
		// the scene gives currentCar = 1.
		GameObject playerGo = GameObject.Find(("MainCar" + currentCar));
		if (playerGo == null)
		{
			for (int i = 0; i < 3; ++i)
			{
				playerGo = GameObject.Find(("MainCar" + i));
				
				if (playerGo)
				{
					currentCar = GameManager.Instance.GetGameStatus().savedProperties.currentCar = i;
					break;
				}
			}
		}

		if (playerGo == null)
		{
			Debug.Log("acuma sigur nu-i nici o masina in scena");
			Debug.Break();
		}
		
		playerController = playerGo.GetComponent<GenericCar>();
		// This loop and the ones below poll once per frame until the lookup returns non-null, so
		// initialization can span several frames and nothing after it exists until then.
		while (playerController == null)
		{
			playerController = playerGo.GetComponent<GenericCar>();
			yield return null;
		}
		
		inGameInterface = GameObject.Find("InGameInterface").GetComponent<InGameInterfaceController>();
		
		timeIndicator = GameObject.Find("TimeIndicator").GetComponent<RectTransform>();
		while (timeIndicator == null)
		{
			timeIndicator = GameObject.Find("TimeIndicator").GetComponent<RectTransform>();
			yield return null;
		}

		// The indicator's starting x is the full-bar position; star markers and the moving
		// indicator are both placed as fractions of it.
		tempPosTimeIndicator = timeIndicator.anchoredPosition.x;
		
		playerInputController = playerGo.AddComponent<PlayerInputController>();
		
		loader = GameManager.Instance.GetAssetLoader();
		while (loader == null)
		{
			loader = GameManager.Instance.GetAssetLoader();
			yield return null;
		}
		
		gameStatus = GameManager.Instance.GetGameStatus();
		while (gameStatus == null)
		{
			gameStatus = GameManager.Instance.GetGameStatus();
			yield return null;
		}
		
		if (gameStatus.savedProperties.musicOn)
		{
			GameManager.Instance.GetSoundManager().AddLoopSound(GameManager.mainSoundHolder, GameManager.Instance.GetInGameSound().name, true, true);
		}
	
		timeManager = gameObject.AddComponent<TimeManager>();
		timeManager.SetPositiveOrNegativeCounter(true);
		print("NIVEL CURENT " + gameStatus.savedProperties.currentLevel);

        // LevelComplete and GameOver each unhook both handlers, so only the first of the two
        // events to fire is handled.
        playerController.onCarIsDead += GameOver;
        playerController.onFinishReached += LevelComplete;
		
		// The tutorial event is static and is hooked only on level 1; OnDestroy unhooks it so a
		// destroyed controller is not called by a later level.
		if (gameStatus.savedProperties.currentLevel == 1)
        {
			GenericCar.onNextTutorial += Tutorial;
		}
		
		// Row is level minus 1; column 0 holds the 3-star limit, column 1 the 2-star limit and
		// column 2 the 1-star limit, all compared with the timer's elapsed value.
		timeFor1Stars = Enums.starsLimits[gameStatus.savedProperties.currentLevel - 1, 2];
		timeFor2Stars = Enums.starsLimits[gameStatus.savedProperties.currentLevel - 1, 1];
		timeFor3Stars = Enums.starsLimits[gameStatus.savedProperties.currentLevel - 1, 0];
		
		starContainer = GameObject.Find("StarContainer").transform;
		
		float[] starseconds = new float[]
		{
			timeFor1Stars,
			timeFor2Stars,
			timeFor3Stars
		};
		
		// Places child i at the fraction of the bar given by its limit over the 1-star limit,
		// measured back from the full position. Example: bar 400, limits 60, 45, 30 for 1, 2, 3
		// stars puts children 0, 1, 2 at x = 0, 100 and 200.
		for (int i = 0; i < 3; ++i)
		{
			RectTransform star = starContainer.GetChild(i).GetComponent<RectTransform>();
			float pos = tempPosTimeIndicator - (starseconds[i] / (starseconds[0]) * tempPosTimeIndicator);
			star.anchoredPosition = new Vector2(pos, star.anchoredPosition.y);
		}
		
		isTutorial = gameStatus.savedProperties.isTutorial;
		
		// Counting starts only when the loader reports a loaded interface; StartCountingGame
		// unhooks itself after the first report.
		loader.onInterfaceWasLoaded += StartCountingGame;
		
		// The timer is created at 0 and held paused; ResumeTime, called from ResumeGame, starts it
		// once the countdown ends.
		timeManager.StartTimer(0);
		timeManager.PauseTimer();
	}
	
	public PlayerInputController GetPlayerInputController()
	{
		return playerInputController;
	}
	
	private void FixedUpdate()
	{
		// Nothing runs until InitializeLevelController has made the timer, which waits for the car
		// and the loader.
		if (timeManager == null)
		{
			return;
		}
		// Before the 1-star limit the indicator moves and the 3- and 2-star markers go as their
		// limits pass; after it the indicator stops and the last markers are hidden.
		if (timeManager.GetFloatTime() < timeFor1Stars)
		{
			if (starsStillOn[0] && timeManager.GetFloatTime() > timeFor3Stars)
			{
				HideStar(0);
				
				if (isTutorial)
				{
					// Clearing both the field and the saved flag makes the stars tutorial appear
					// once, and not again after the status is saved.
					gameStatus.savedProperties.isTutorial = isTutorial = false;
					Tutorial(PopupNames.TutorialStars_Popup);
				}
			}
					
			if (starsStillOn[1] && timeManager.GetFloatTime() > timeFor2Stars)
			{
				HideStar(1);
			}
			
			// Indicator x runs from the full position at time 0 down to 0 at the 1-star limit.
			// Example: bar 400, limit 60, time 30 gives 400 * 30 / 60 = 200, where the 3-star
			// marker sits in the example above.
			tempPosTimeIndicatorX = tempPosTimeIndicator * (timeFor1Stars - timeManager.GetFloatTime()) / timeFor1Stars;
			timeIndicator.anchoredPosition = new Vector2(tempPosTimeIndicatorX, timeIndicator.anchoredPosition.y);
		}
		else
		{
			HideStar(2);
		}
	}
	
	/// <summary>
	/// Each star index hides two children: a limit marker counted back from the third (0 hides
	/// child 2, 1 hides child 1, 2 hides child 0) and the object at index + 3, so the container
	/// needs at least six children.
	/// </summary>
	private void HideStar(int numberOfStar)
	{
		starContainer.GetChild(2 - numberOfStar).gameObject.SetActive(false);
		starContainer.GetChild(numberOfStar + 3).gameObject.SetActive(false);
	}
	
	void Update()
	{
		if (isCounting)
		{
			// Polls the counter animation each frame; reaching the Base Layer.Done state ends the
			// countdown and starts play.
			if (counterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Done"))
			{
				isCounting = false;
				ResumeGame();
			}
		}
	}
	
	private void StartCountingGame(ScreenNames currentInterface)
	{
		loader.onInterfaceWasLoaded -= StartCountingGame;
		
		// Only the first start of the level shows the countdown; once ResumeGame clears
		// showCounter, play resumes directly.
		if (showCounter)
        {
			StartTimeCounter();
		}
		else
        {
			ResumeGame();
		}
	}
	
	private void Tutorial(PopupNames popup)
	{
		if (showTutorial)
        {
			PauseGame();
			loader.LoadPopup(popup, inGameInterface.gameObject);
		}
	}
	
	/// <summary>
	/// Sets paused but leaves Time.timeScale unchanged; Update then watches counterAnimator until
	/// its Done state and calls ResumeGame.
	/// </summary>
	public void StartTimeCounter()
	{
        paused = true;
		GameObject _go = Instantiate(Resources.Load("Interfaces/Counter")) as GameObject;
		RectTransform _screenCanvas = GameManager.Instance.GetCanvas().transform as RectTransform;
		_go.GetComponent<RectTransform>().SetParent(_screenCanvas, false);
		_go.transform.localPosition = new Vector3(0, 0, 0);
		_go.transform.localScale = new Vector3(1, 1, 1);
		
		counterAnimator = _go.GetComponent<Animator>();
		isCounting = true;
	}
	
	public void ResumeTime()
	{
		timeManager.ResumeTimer();
	}
	
	/// <summary>
	/// Sounds are recorded and paused before time is frozen, so a resume can restart exactly the
	/// sources that were playing.
	/// </summary>
	public void PauseGame()
    {
        paused = true;
        GetAllSoundAndStop();
        Time.timeScale = 0;
        Debug.Log("pause");
    }
	
	public void ResumeGame()
	{
		if (showCounter)
		{
			// The counter object exists only for the first resume after StartTimeCounter; clearing
			// showCounter keeps later resumes from destroying it again.
			Destroy(counterAnimator.gameObject);
			showCounter = false;
		}
		
        paused = false;
		Time.timeScale = 1;
		
		GetAllSoundAndPlay();
		
		// Within this class, stopCar is cleared only here, and this is the only caller of
		// ResumeTime.
		stopCar = false;
		
		ResumeTime();
	}
	
	public void ResumeGameWithCounter()
	{
		// showCounter is false after the first countdown, so every later resume takes the branch
		// without a counter. That branch does not restart the timer; it clears paused.
		if (showCounter)
        {
			StartTimeCounter();
		}
		else
		{
			Time.timeScale = 1;
			paused = false;
			Debug.Log("resume");
			GetAllSoundAndPlay();
		}
	}
	
	public void GetAllSoundAndStop()
	{
		// Every AudioSource in the scene is paused except those on an object named
		// MainSoundHolder, with its playing state recorded first; paused sources report not
		// playing, so two calls in a row leave nothing to restart.
		AudioSource[] foundAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[] ;
		listOfSounds = new List<SoundProperties>();
		
		for (int i = 0; i < foundAudioSources.Length; ++i)
		{
			if (foundAudioSources[i].gameObject.name != "MainSoundHolder")
			{
				listOfSounds.Add(new SoundProperties(foundAudioSources[i], foundAudioSources[i].isPlaying));
				foundAudioSources[i].Pause();
			}
		}
	}
	
	public void GetAllSoundAndPlay()
	{
		if (listOfSounds != null)
        {
			for (int i = 0; i < listOfSounds.Count; ++i)
			{
				// Sources destroyed since the pause compare equal to null under Unity's object
				// rules and are skipped.
				if (listOfSounds[i].playNow)
                {
					if (listOfSounds[i].audioSource != null)
                    {
						listOfSounds[i].audioSource.Play();
					}
				}
			}
		}
	}
	
	public void StartGame()
	{
		Debug.Log("Start Game");
	}
	
	public void LevelComplete()
    {
        paused = true;
		GameManager.Instance.GetSoundManager().FadeOutLoop();
        playerController.onFinishReached -= LevelComplete;
        playerController.onCarIsDead -= GameOver;
		timeManager.PauseTimer();
		
		inGameInterface.DisableInterface();
		
		GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder,
			"interfata/MUSIC EFFECT Orchestral Brass Positive 15 (stereo)",
			false);
		
		gameStatus.SaveGameStatus();
		
		stopCar = true;
		
		timeManager.PauseTimer();
		gameStatus.SaveGameStatus();
		// Elapsed time reaches the popup through static fields; secondsThisLevel truncates it to a
		// whole number.
		InGameLevelCompletedPopUp.secondsThisLevel = (int)timeManager.GetFloatTime();
		InGameLevelCompletedPopUp.formatedTime = timeManager.GetFormatedTime(-1);
		InGameLevelCompletedPopUp.timeString = timeManager.GetFormatedTime(-1);  
		loader.LoadPopup(PopupNames.LevelCompleted_Popup, inGameInterface.gameObject);
		
		GetAllSoundAndStop();

		gameStatus.savedProperties.lvCompleteNum++;



		// Which block runs depends on static Billing flags. In the first, calls depend on the
		// completion count, the star total over all levels and which worlds are unlocked; the
		// world 2, world 3 and gas checks are separate ifs, so one completion can make several
		// calls. Example: count 6 with world 2 locked and 17 stars calls showBillC with
		// CHANGWAN_2, while 18 stars makes no call from that check.
		if(Billing.YOUKU){
			if(Billing.youKuPush){
				GameObject youKuBillingHolder = GameObject.Find("ScriptsHolder");
				Billing youKuBilling =youKuBillingHolder.GetComponent<Billing>();

				int totalStars=0;
				for(int i = 0 ; i < gameStatus.savedProperties.starsOnEachLevel.Length;i++){
					totalStars += 	gameStatus.savedProperties.starsOnEachLevel[i];
				}

				if(!gameStatus.savedProperties.world2Unlocked){
					if(gameStatus.savedProperties.lvCompleteNum == 2){
						youKuBilling.showBillC(Billing.CHANGWAN_2);
					}else if(gameStatus.savedProperties.lvCompleteNum == 6 && totalStars < 18){
						youKuBilling.showBillC(Billing.CHANGWAN_2);
					}else if(gameStatus.savedProperties.lvCompleteNum == 10 && totalStars < 30){
						youKuBilling.showBillC(Billing.CHANGWAN_2);
					}
				}if(!gameStatus.savedProperties.world3Unlocked){
					if(gameStatus.savedProperties.lvCompleteNum == 8){
						youKuBilling.showBillC(Billing.CHANGWAN_X);
					}else if(gameStatus.savedProperties.lvCompleteNum == 12){
						youKuBilling.showBillC(Billing.CHANGWAN_3);
					}else if(gameStatus.savedProperties.lvCompleteNum == 16 && totalStars < 48){
						youKuBilling.showBillC(Billing.CHANGWAN_2);
					}else if(gameStatus.savedProperties.lvCompleteNum == 20 && totalStars < 60){
						youKuBilling.showBillC(Billing.CHANGWAN_2);
					}
				}if(gameStatus.savedProperties.gasPointsOwned == 0){
					// Today's key is the year, month and day joined without padding or separators;
					// YOU_BA is requested only when the saved youBa differs from it.
					if(!GameManager.Instance.GetGameStatus().savedProperties.youBa.Equals(DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day)){
						youKuBilling.showBillC(Billing.YOU_BA);
					}
				}
			}
		} else if (Billing.CMCC || Billing.UNICOM) {

			if (Billing.uopen) {

				// In this block the count wraps: reaching 3 resets it to 0 with no call, and with
				// no gas points it also resets and may request YOU_BA.
				if(gameStatus.savedProperties.lvCompleteNum >= 3){
					gameStatus.savedProperties.lvCompleteNum = 0;
				}else if(gameStatus.savedProperties.gasPointsOwned == 0){
					gameStatus.savedProperties.lvCompleteNum = 0;
					if(!GameManager.Instance.GetGameStatus().savedProperties.youBa.Equals(DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day)){
						GameObject youKuBillingHolder = GameObject.Find("ScriptsHolder");
						Billing youKuBilling =youKuBillingHolder.GetComponent<Billing>();
						youKuBilling.showBillC(Billing.YOU_BA);
					}
				}
			}
		}
	}
	
	public void GameComplete()
	{
		Debug.Log("Game Complete");
		
		
		loader.LoadPopup(PopupNames.GameCompleted_Popup, inGameInterface.gameObject);
		GetAllSoundAndStop();
	}
	
	public void GameOver()
    {
        Debug.Log("Game Over");
        paused = true;
		GameManager.Instance.GetSoundManager().FadeOutLoop();
        playerController.onFinishReached -= LevelComplete;
        playerController.onCarIsDead -= GameOver;
		
		GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder,
			"interfata/MUSIC EFFECT Orchestral Brass Negative 06 (stereo)",
			false);
		
		loader.LoadPopup(PopupNames.LevelFailed_Popup, inGameInterface.gameObject);

		stopCar = true;
		
		timeManager.PauseTimer();
		// Health returns to 100 and shield to 50 or 100 for armor levels 1 and 2; any other armor
		// level leaves the saved shield unchanged.
		gameStatus.savedProperties.health = 100;
		if (gameStatus.currentArmor == 1)
		{
			gameStatus.savedProperties.shield = 50;
		}
		if (gameStatus.currentArmor == 2)
		{
			gameStatus.savedProperties.shield = 100;
		}
		
		gameStatus.SaveGameStatus();
		
		GetAllSoundAndStop();


		if(Billing.YOUKU){
			if(Billing.youKuPush){
				if(gameStatus.savedProperties.gasPointsOwned == 0){
					if(!GameManager.Instance.GetGameStatus().savedProperties.youBa.Equals(DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day)){
						GameObject youKuBillingHolder = GameObject.Find("ScriptsHolder");
						Billing youKuBilling =youKuBillingHolder.GetComponent<Billing>();
						youKuBilling.showBillC(Billing.YOU_BA);
					}
				}
			}
		} else if (Billing.CMCC || Billing.UNICOM) {
			// In this block a player who owns gas points gets the pay call with COIN5000_1 instead
			// of the YOU_BA request.
			if (Billing.uopen) {
				if(gameStatus.savedProperties.gasPointsOwned == 0){
					if(!GameManager.Instance.GetGameStatus().savedProperties.youBa.Equals(DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day)){
						GameObject youKuBillingHolder = GameObject.Find("ScriptsHolder");
						Billing youKuBilling =youKuBillingHolder.GetComponent<Billing>();
						youKuBilling.showBillC(Billing.YOU_BA);
					}
				}else{
					GameObject youKuBillingHolder = GameObject.Find("ScriptsHolder");
					Billing youKuBilling =youKuBillingHolder.GetComponent<Billing>();
					youKuBilling.pay(Billing.COIN5000_1);
				}
			}
		}
	}

	void OnDestroy()
	{
		GenericCar.onNextTutorial -= Tutorial;
	}
}
