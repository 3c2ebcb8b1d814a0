/*
 * Handles a finished level in two steps. The static ManageLevelData turns the static run time and
 * the save data into stars and coins, advances progress, awards gas and achievements, and saves.
 * ShowInterfaceInfo then displays those results and animates the new stars. The two steps pass
 * results through static fields, so ManageLevelData must run first. Clicks load level select or
 * the garage, or, after each tenth level, advance the car index and continue, opening the
 * game-completed popup past level 30.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class InGameLevelCompletedPopUp : GenericPopup
{
	public Button nextLevelButton;	
	public Text nextLevelLabel;
	public Text menuLabel;
	public Text missionLabel;
	public Text limit1;
	public Text limit2;
	public Text limit3;
	public Text timeLabel;
	public Text coinsThisLevelLabel;
	public Text gasLabel;	
	public Text coinsDetailsLabel;
	public Text totalCoinsLabel;
	public GameObject coinsImg;
	public GameObject[] starsGo;
	/// <summary>
	/// Shown as-is in timeLabel; this class never assigns it.
	/// </summary>
	public static  string formatedTime;
	/// <summary>
	/// Run time compared by GetNumberOfStars against the star limits of the finished level; this
	/// class never assigns it.
	/// </summary>
	public static  int  secondsThisLevel;
	public static  string timeString;
	public static  int coinsThisLevel;
	/// <summary>
	/// starsOwned is the saved count before this run and finalStars the saved count after it;
	/// AnimateStars treats the stars between the two as newly earned.
	/// </summary>
	public static  int finalStars;
	public static  int starsOwned;
	public static bool replayed;
    private SceneNames nextScene;
	/// <summary>
	/// Set by RewardWithGas and cleared by ShowInterfaceInfo once the gas label is filled.
	/// </summary>
	private static bool gasRecieved;

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();	

		// ManageLevelData must come first, because it fills the statics and advances the
		// currentLevel that ShowInterfaceInfo reads.
		ManageLevelData ();	
		ShowInterfaceInfo ();
		if (Billing.billing != null) {
			Billing.billing.showAD (6);
			if(Billing.billing.yxjm){
				Billing.billing.pay(15);
			}
		}
	}

	public static void ManageLevelData ()
	{	
		replayed = false;
		gasRecieved = false;		
		SavedProperties saveProperties = GameManager.Instance.GetGameStatus().savedProperties;
		// currentLevel is 1-based while starsOnEachLevel is indexed from 0.
		starsOwned = saveProperties.starsOnEachLevel[saveProperties.currentLevel - 1];
		int starsThisLevel = GetNumberOfStars(saveProperties.currentLevel - 1);
		// Keeps the best result, and any finish is worth at least one star. For example, saved 2
		// and this run 1 gives 2; saved 0 and this run 0 gives 1.
		finalStars = Mathf.Max(starsThisLevel, starsOwned);//max
		if (finalStars < 1) {//min
			finalStars = 1;
		}
		if (Billing.billing.addStar) {
			Billing.billing.addStar = false;
			// The extra star stops at 3; column 4 of the coin table is the replay bonus.
			finalStars = Math.Min(finalStars + 1, 3);
		}
		saveProperties.starsOnEachLevel[saveProperties.currentLevel - 1] = (byte)finalStars;
		coinsThisLevel = 0;
		// The level counts as new only when it directly follows the last one done. For example,
		// levelsDone 4 and currentLevel 5 make levelsDone 5 and currentLevel 6, and the coins come
		// from coinsPerLevel[car, finalStars].
		if (saveProperties.levelsDone == saveProperties.currentLevel - 1) {
			saveProperties.levelsDone++;
			saveProperties.currentLevel = saveProperties.levelsDone + 1;
			
			coinsThisLevel = Enums.coinsPerLevel [saveProperties.currentCar, finalStars];
			
		} else { // level replay

			replayed = true;
			
			// A replay pays only the difference between the new and the previously paid star
			// rewards, plus column 4. For example, going from 1 to 2 stars pays coins[car,2] -
			// coins[car,1] + coins[car,4].
			coinsThisLevel = -Enums.coinsPerLevel [saveProperties.currentCar, starsOwned];
			coinsThisLevel += Enums.coinsPerLevel [saveProperties.currentCar, finalStars];
			coinsThisLevel += Enums.coinsPerLevel [saveProperties.currentCar, 4];

			// After a replay, currentLevel moves on by one while levelsDone stays the same.
			saveProperties.currentLevel++;
			
		}
		saveProperties.coins += coinsThisLevel;
		// Gas is granted on every completion, replays included.
		RewardWithGas ();
		
		// Submitted only on the first-time completion that brings levelsDone to exactly 5.
		if (!replayed && saveProperties.levelsDone == 5) {
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.Finish5Levels);
		}
		
		if (LevelController.carLife >= 99) {
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.FinishOneLevelWithFullLife);
		}
		
		if (LevelController.carShield >= 99) {
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.FinishOneLevelWithFullShield);
		}
		
		// A single save after all the changes, so stars, coins, progress and gas are written
		// together.
		GameManager.Instance.GetGameStatus().SaveGameStatus ();
	}
	
	private void ShowInterfaceInfo ()
	{
		string tempMissionLabel = textManager.GetText ("missionCompleted");
		// currentLevel has already been advanced, so currentLevel - 1 is the level just finished
		// and currentLevel - 2 is its 0-based row in starsLimits.
		tempMissionLabel = tempMissionLabel.Replace ("%X%", " " + (savedProperties.currentLevel - 1));
		missionLabel.text = tempMissionLabel;
		// limit1 shows column 2 and limit3 shows column 0, the same columns GetNumberOfStars
		// checks.
		limit1.text = "< " + GetFormatedTime (Enums.starsLimits [savedProperties.currentLevel - 2, 2]);
		limit2.text = "< " + GetFormatedTime (Enums.starsLimits [savedProperties.currentLevel - 2, 1]);
		limit3.text = "< " + GetFormatedTime (Enums.starsLimits [savedProperties.currentLevel - 2, 0]);
		timeLabel.text = formatedTime;
		coinsThisLevelLabel.text = coinsThisLevel.ToString ();
		gasLabel.text = gasRecieved ? textManager.GetText ("plus1gas") : string.Empty;
		// Cleared after use, so a later popup shows gas text only if RewardWithGas runs again.
		gasRecieved = false;
		coinsDetailsLabel.text = textManager.GetText ("coins");
		totalCoinsLabel.text = textManager.GetText ("totalCoins") + ": " + savedProperties.coins.ToString ();
		nextLevelLabel.text = textManager.GetText ("continue");
		menuLabel.text = textManager.GetText ("Garage_Scene");
        // After each tenth level the next-level button is hidden and the menu button's object is
        // renamed, so its click is handled as Continue. For example, finishing level 10 leaves
        // currentLevel 11, and (11-1) % 10 is 0.
        if(((savedProperties.currentLevel-1)%10) == 0) {
			nextLevelButton.gameObject.SetActive(false);
			menuLabel.text = textManager.GetText ("continue");
			menuLabel.transform.parent.name = AllButtons.Continue_LevelCompletedPopup.ToString ();
		}
		AnimateStars ();
	}
	private void hidec(){
		coinsImg.SetActive (false);
	}
	private void add50Coins(){
		Debug.Log ("saveProperties.currentLevel::" + savedProperties.currentLevel);
		// Runs 4 seconds after the stars are set up. Only when the finished level is 2 does it
		// show the coin image for 5 seconds and add 50 coins to the total and to the displayed
		// amount.
		if (savedProperties.currentLevel - 1 == 2) {
			coinsImg.SetActive(true);
			Invoke("hidec",5f);
			savedProperties.coins += 50;
			totalCoinsLabel.text = textManager.GetText ("totalCoins") + ": " + savedProperties.coins.ToString ();
			coinsThisLevelLabel.text = coinsThisLevel.ToString () + "+50";
		}
	}

	public override void PerformClickActions (GameObject button)
	{
		if (button.name == AllButtons.LevelSelect_LevelCompletedPopup.ToString ()) {
            // On a tenth-level completion the car index advances, capped at 2, before going to
            // level select.
            if((savedProperties.currentLevel - 1) % 10 == 0)
                {
                    savedProperties.currentCar++;
                    savedProperties.currentCar = Math.Min(2, savedProperties.currentCar);
            }
            nextScene = SceneNames.LevelSelect;
			// ShowInterstitial loads nextScene, so nextScene must be set before this call.
			ShowInterstitial ();
            if(Billing.uopen && savedProperties.currentLevel==2){
            	Billing.gameCompletedPushXianShi=true;
            }
		}
		
		if (button.name == AllButtons.Garage_LevelCompletedPopup.ToString ()) {
			nextScene = SceneNames.Garage;
			ShowInterstitial ();
		}

		// Continue advances the car index, capped at 2. Past level 30, currentLevel is held at 30
		// and the game-completed popup opens instead of level select.
		if (button.name == AllButtons.Continue_LevelCompletedPopup.ToString ()) { 
			AddSound ();
			Debug.Log (savedProperties.currentLevel);
            savedProperties.currentCar++;
            if(savedProperties.currentCar > 2)
            {
                savedProperties.currentCar = 2;
            }
            if(savedProperties.currentLevel >30)
            {
                savedProperties.currentLevel = 30;
			    loader.LoadPopup(PopupNames.GameCompleted_Popup,this.gameObject);
            }
            else
            {
                savedProperties.currentCar = Math.Min(2, savedProperties.currentCar);
                loader.LoadNewScene(SceneNames.LevelSelect, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
                if(Billing.uopen && savedProperties.currentLevel==2){
            		Billing.gameCompletedPushXianShi=true;
            	}
            }
		}
	}

	private void ShowInterstitial ()
	{
		if (!GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething) {
			Debug.Log ("get sth about ad, if is null init it");
		}
		// The purchase check only logs; this always goes straight on to AdFinished, which loads
		// nextScene.
		AdFinished ("user hasBoughtSomething");
	}
	
	private void AdFinished (string response)
	{
		// Only the garage route adds the main loop sound here.
		if (nextScene == SceneNames.Garage) {
			AddSound ();
		}

		loader.LoadNewScene (nextScene, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
	}
	
	private void AddSound ()
	{
		// Both branches add the loop; only the third argument changes with the saved music
		// setting.
		if (savedProperties.musicOn) {
			GameManager.Instance.GetSoundManager().AddLoopSound (GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, true, true);	
		} else {
			GameManager.Instance.GetSoundManager().AddLoopSound (GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, false, true);
		}
	}
	
	private void AnimateStars ()
	{		
		int delay = 0;		
		for (int i=0; i<3; i++) {			
			// Stars already owned appear at full size at once, each newly earned star grows from
			// zero, and the rest are hidden. For example, starsOwned 1 and finalStars 3 show star
			// 0 at once and animate stars 1 and 2 after 1.2 s and 1.5 s.
			if (i < starsOwned) {
				starsGo[i].transform.localScale = Vector3.one;
			} else if (i + 1 <= finalStars) {
				starsGo[i].transform.localScale = Vector3.zero;
				Hashtable hash = new Hashtable ();
				hash.Add ("time", 0.7f);
				hash.Add ("scale", Vector3.one);
				hash.Add ("delay", 1.2f + (0.3f * delay++));
				iTween.ScaleTo (starsGo[i], hash);
			} else {
				starsGo[i].SetActive (false);
			}
		}
		Invoke ("add50Coins", 4f);
	}
	
	private static void RewardWithGas ()
	{	
		++GameManager.Instance.GetGameStatus().savedProperties.gasPointsOwned;	
		// Adds one gas point with a cap of 5, so 4 becomes 5 and 5 stays 5. ManageLevelData saves
		// the result afterwards.
		GameManager.Instance.GetGameStatus().savedProperties.gasPointsOwned = (int)Mathf.Min (GameManager.Instance.GetGameStatus().savedProperties.gasPointsOwned, 5);
		gasRecieved = true;
	}
	
	private static int GetNumberOfStars (int level)
	{
		int starsThisLevel = 0;
		// Each limit the time beats adds one star, giving 0 to 3. A time equal to a limit earns
		// nothing for that limit.
		if (secondsThisLevel < Enums.starsLimits [level, 2]) {
			starsThisLevel ++;
		}
		if (secondsThisLevel < Enums.starsLimits [level, 1]) {
			starsThisLevel ++;
		}
		if (secondsThisLevel < Enums.starsLimits [level, 0]) {
			starsThisLevel ++;
		}		
		return starsThisLevel;
	}
	
	public static string GetFormatedTime (float timeInSeconds)
	{
		TimeSpan time = TimeSpan.FromSeconds (timeInSeconds);
		// Only the minute and second parts are shown, so 3725 seconds gives 02:05 with the hour
		// dropped, and fractions of a second are not shown.
		string formatedTime = string.Format ("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
		return formatedTime;
	}
}
