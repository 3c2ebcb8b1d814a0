/*
 * Plays each screen of the game the way a player would, through the shared GameTest helpers. Most
 * tests first seed the saved properties, then boot the game or start a level. Each then taps named
 * objects, holds keys or waits simulated seconds, and checks the scene, the open popups, label
 * texts and the saved values. Billing and Social are set by hand to stand in for the platform's
 * answers. Coins, gas and star counts asserted here come from the game's own tables, so a changed
 * price or reward shows up as a failed number.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, played through its screens.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void Start_goes_from_splash_and_preloader_to_the_title_with_saved_progress_language_and_quality ()
	{
		// Fixes the simulated frame length, so each wait below maps to a known number of frames;
		// the quality check at the end depends on it.
		Host.frameLength = 0.05f;
		// Wipes earlier prefs, so only the save written next is read at boot.
		PlayerPrefs.DeleteAll ();
		new SaveManager ().Save (new SavedProperties { coins = 123, lang = SuportedLanguages.AR });
		Play.Boot ();
		Assert.Equal ("Splash", Scene);
		// The 1.7 s wait passes the splash, and the next 2 s pass the preloader.
		Play.Wait (1.7f);
		Assert.Equal ("Preloader", Scene);
		Play.Wait (2f);
		Assert.Equal ("TitleScreen", Scene);
		Assert.Equal (123, Saved.coins);
		// The label appears in the saved AR language, which shows the language was applied before
		// the title opened.
		Assert.Equal ("العب", Text ("PlayButton_TitleScreenLabel"));
		Play.Wait (1f);
		// Sixty frames of 0.05 s make a slow device.
		Assert.False (Stored.qualityHigh);
	}

	[Fact]
	public void Title_opens_the_story_once_then_level_select_settings_and_exits_through_billing ()
	{
		// The first Play opens the story and sets storyWasShowed; after backing out, the second
		// Play skips the story and goes to level select.
		Start ();
		Tap ("PlayButton_TitleScreen");
		Assert.Equal ("Story", Scene);
		Assert.True (Stored.storyWasShowed);
		Tap ("ContinueButton_StoryScreen");
		Tap ("Back_Banner");
		Tap ("PlayButton_TitleScreen");
		Assert.Equal ("LevelSelect", Scene);
		Tap ("Back_Banner");
		Tap ("SettingsButton_TitleScreen");
		Assert.Contains ("Settings_Popup", Popups ());
		Tap ("CloseButton_SettingsPopup");
		// Here Back on the title quits without a popup; RuleTests checks the confirmation shown
		// when Billing.CMCC is false.
		Back ();
		Assert.True (Host.quit);
	}

	[Fact]
	public void Story_shows_its_text_and_continues_to_level_select ()
	{
		Start ();
		Tap ("PlayButton_TitleScreen");
		Assert.StartsWith ("The city has fallen", Text ("storyLabel"));
		Tap ("ContinueButton_StoryScreen");
		Assert.Equal ("LevelSelect", Scene);
	}

	[Fact]
	public void Settings_toggle_relabel_and_save ()
	{
		Start ();
		Tap ("SettingsButton_TitleScreen");
		// Quality is read first because its starting value is not set by this test, so the test
		// checks only that one tap flips it.
		bool quality = Saved.qualityHigh;
		Tap ("SoundButton_SettingsPopup");
		Tap ("MusicButton_SettingsPopup");
		Tap ("QualityButton_SettingsPopup");
		Tap ("VibrationButton_SettingsPopup");
		SavedProperties stored = Stored;
		Assert.False (stored.soundOn);
		Assert.False (stored.musicOn);
		Assert.Equal (!quality, stored.qualityHigh);
		// Vibration starts off, so one tap turns it on while the other three settings go off.
		Assert.True (stored.vibrationOn);
		Assert.Equal ("Sound: off", Text ("Text2"));
		// A second passes so the music source can react to musicOn being false.
		Play.Wait (1f);
		Assert.False (GameManager.mainSoundHolder.audio.isPlaying);

		// Language cycles EN, AR, EN, and the popup's labels change to the new language at once.
		Tap ("LanguageButton_SettingsPopup");
		Assert.Equal (SuportedLanguages.AR, Stored.lang);
		Assert.Equal ("اللغة: AR", Text ("Text3"));
		Tap ("LanguageButton_SettingsPopup");
		Assert.Equal (SuportedLanguages.EN, Stored.lang);

		Tap ("ResetButton_SettingsPopup");
		Assert.Contains ("ResetConfirmation_Popup", Popups ());
		// No closes only the confirmation and leaves the settings popup open underneath.
		Tap ("No_ResetPopup");
		Assert.Equal (new[] { "Settings_Popup" }, Popups ());
		Tap ("CloseButton_SettingsPopup");
		Assert.Empty (Popups ());
	}

	[Fact]
	public void Reset_wipes_progress_but_keeps_sound_music_and_purchase ()
	{
		// Vibration is turned on to show that reset turns it off, unlike sound, music and the
		// purchase flag.
		Start (s => {
			s.coins = 500;
			s.levelsDone = 3;
			s.soundOn = false;
			s.musicOn = false;
			s.hasBoughtSomething = true;
			s.vibrationOn = true;
		});
		Tap ("SettingsButton_TitleScreen");
		Tap ("ResetButton_SettingsPopup");
		Tap ("Yes_ResetPopup");
		SavedProperties stored = Stored;
		Assert.Equal (0, stored.coins);
		Assert.Equal (0, stored.levelsDone);
		Assert.False (stored.soundOn);
		Assert.False (stored.musicOn);
		Assert.True (stored.hasBoughtSomething);
		Assert.Equal ("Vibration: off", Text ("Text5"));
	}

	[Fact]
	public void Level_select_shows_stars_locks_and_opens_the_garage_for_a_level ()
	{
		Start (s => {
			s.storyWasShowed = true;
			s.levelsDone = 10;
			s.coins = 77;
			// Nine levels at three stars plus level 5 at two make 29, one short of the 30 that
			// world 2 needs.
			for (int i = 0; i < 10; i++)
				s.starsOnEachLevel [i] = 3;
			s.starsOnEachLevel [4] = 2;
		});
		Tap ("PlayButton_TitleScreen");
		Assert.Equal ("29", Text ("WorldStars1"));
		Assert.Equal ("77", Text ("moneyLabel"));
		Assert.False (GameObject.Find ("Level5").transform.GetChild (3).gameObject.activeSelf);

		Tap ("World2");
		Assert.True (Active ("Locker"));
		// The yellow figure is the number of stars needed, and the red one is what the player has.
		Assert.Contains ("<color=yellow>30</color>", Text ("infoText"));
		Assert.Contains ("<color=red>29</color>", Text ("infoText"));
		Assert.False (Button ("Level1").interactable);

		Tap ("World1");
		Assert.False (Active ("Locker"));
		// Level buttons are numbered within a world, so Level3 in world 1 sets currentLevel to 3.
		Tap ("Level3");
		Assert.Equal ("Garage", Scene);
		Assert.Equal (3, Saved.currentLevel);
	}

	[Fact]
	public void Garage_upgrade_is_paid_shown_and_saved_or_refused_without_coins ()
	{
		Start (s => {
			s.storyWasShowed = true;
			s.coins = 1000;
		});
		Tap ("PlayButton_TitleScreen");
		Tap ("Level1");
		Assert.False (Active ("Weapon1"));
		Tap ("Weapon1_Garage");
		// Weapon 1 costs 350 for the first car: 1000 − 350 = 650.
		Assert.Equal (650, Stored.coins);
		Assert.Equal (1, Stored.currentWeapon [0]);
		Assert.True (Active ("Weapon1"));
		Assert.False (Button ("Weapon1_Garage").interactable);

		Tap ("Armor1_Garage");
		// Armor 1 costs 500 (650 − 500 = 150) and gives a shield of 50.
		Assert.Equal (150, Stored.coins);
		Assert.Equal (50f, Stored.shield);

		Tap ("Weapon2_Garage");
		// Weapon 2 costs more than the 150 left, so it is refused and nothing is bought.
		Assert.Contains ("NoMoneyGarage_Popup", Popups ());
		Assert.Equal (1, Stored.currentWeapon [0]);
		Tap ("Back_NoMoneyGarage_Popup");

		Tap ("OneKey");
		// Here the purchase gets no result, and the weapon stays at level 1.
		Assert.Equal (Billing.MAN_JI, Billing.billingInd);
		Assert.Equal (1, Saved.currentWeapon [0]);
	}

	[Fact]
	public void Garage_play_needs_gas_and_a_level_spends_a_unit_except_on_a_YouBa_day ()
	{
		// Starting the level spends the only gas unit, so the pause menu's restart shows 0 and is
		// disabled.
		StartLevel (2, s => s.gasPointsOwned = 1);
		Assert.Equal (0, Stored.gasPointsOwned);
		Tap ("PauseButton_InGameInterface");
		Assert.Equal ("Restart (0)", Text ("restartLabel"));
		Assert.False (Button ("Restart_PausePopUp").interactable);
		Tap ("Menu_PausePopUp");
		Tap ("Play_Garage");
		Assert.Contains ("NoGas_Popup", Popups ());
		Tap ("OkButton_NoGasGarage_Popup");

		// With youBa set to today, Play starts even with no gas and spends no unit.
		Saved.youBa = Today;
		Tap ("Play_Garage");
		Assert.Equal ("Game", Scene);
		Assert.Equal (0, Stored.gasPointsOwned);
	}

	[Fact]
	public void Garage_offers_the_rate_popup_after_enough_levels ()
	{
		Start (s => {
			s.storyWasShowed = true;
			// Six levels done is enough for level 7 to offer the rate popup; RuleTests checks that
			// five is not.
			s.levelsDone = 6;
		});
		Tap ("PlayButton_TitleScreen");
		Tap ("Level7");
		Play.Wait (0.5f);
		Assert.Contains ("Rate_Popup", Popups ());
		Tap ("Yes_Rate_Popup");
		Assert.True (Stored.rated);
		Assert.Empty (Popups ());
	}

	[Fact]
	public void Refill_pays_coins_for_the_gas_the_tank_lacks ()
	{
		Start (s => {
			s.storyWasShowed = true;
			s.gasPointsOwned = 2;
			s.coins = 500;
		});
		Tap ("PlayButton_TitleScreen");
		Tap ("Level1");
		Tap ("RefillBtn_Banner");
		// The tank holds 5 and has 2, so 3 units at 100 coins each cost 300.
		Assert.Equal ("Refill <color=green>3</color> gas for <color=yellow>300</color> coins?", Text ("infoText"));
		Tap ("Yes_RefillPopup");
		Assert.Equal (5, Stored.gasPointsOwned);
		Assert.Equal (200, Stored.coins);

		// Gas is lowered again with 200 coins left, short of the 300 needed, so the refusal leaves
		// gas at 2.
		Saved.gasPointsOwned = 2;
		Tap ("RefillBtn_Banner");
		Tap ("Yes_RefillPopup");
		Assert.Contains ("NoMoneyGarage_Popup", Popups ());
		Assert.Equal (2, Saved.gasPointsOwned);
	}

	[Fact]
	public void Level_counts_down_then_times_drives_and_shoots_an_obstacle_down ()
	{
		Start (s => s.storyWasShowed = true);
		Tap ("PlayButton_TitleScreen");
		Tap ("Level1");
		Tap ("Play_Garage");
		// The countdown keeps the car stopped for about three seconds, so a 3.5 s wait clears it.
		Assert.True (Active ("Counter(Clone)"));
		Assert.True (LevelController.stopCar);
		Play.Wait (3.5f);
		Assert.False (LevelController.stopCar);
		Assert.False (Active ("Counter(Clone)"));
		float bar = GameObject.Find ("TimeIndicator").GetComponent<RectTransform> ().anchoredPosition.x;
		// A second particle right after the obstacle's own.
		TriggerData data = GameObject.Find ("Obstacle").GetComponent<TriggerData> ();
		data.listOfSettings.Add (new TriggerStruct { Container = data.gameObject, Type = TriggerStruct.TriggerType.SystemParticle });

		// Space fires; 1.2 s of fire destroys the Trigger and makes Piece0 non-kinematic, so it
		// falls.
		Play.Hold (KeyCode.Space);
		Play.Wait (1.2f);
		Play.Release (KeyCode.Space);
		Assert.False (Active ("Trigger"));
		Assert.False (GameObject.Find ("Piece0").rigidbody.isKinematic);
		// The time bar has moved left since the countdown ended, which shows the level timer is
		// running.
		Assert.True (GameObject.Find ("TimeIndicator").GetComponent<RectTransform> ().anchoredPosition.x < bar);
		// Both particles go back to the pool.
		Play.Wait (2.5f);
		// Counting the children of explosionHolder checks that neither explosion was left outside
		// it.
		Assert.Equal (5, PoolingScript.current.explosionHolder.childCount);

		Play.Hold (KeyCode.UpArrow);
		Play.Wait (1.5f);
		// Holding UpArrow for 1.5 s drives past z = 5, where the fire tutorial opens and sets the
		// time scale to zero until it is closed.
		Assert.True (Car.transform.position.z > 5);
		Assert.Contains ("TutorialFire_Popup", Popups ());
		Assert.Equal (0f, Time.timeScale);
		Tap ("CloseTutorialFire_Popup");
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void Enemy_rockets_and_mortars_hurt_the_shield_first ()
	{
		// Armor level 1 gives a 50 shield; over eight seconds the launchers wear it down while
		// life stays at 100.
		StartLevel (2, s => s.currentArmor [0] = 1);
		Assert.Equal (50f, LevelController.carShield);
		Play.Wait (8f);
		Assert.True (LevelController.carShield < 50f);
		Assert.Equal (100f, LevelController.carLife);
	}

	[Fact]
	public void Finish_completes_the_level_with_stars_coins_gas_and_progress ()
	{
		StartLevel (2, s => s.coins = 0);
		// Starting the level spent one of the 5 gas units; finishing gives it back, so gas is 5
		// afterwards.
		Assert.Equal (4, Stored.gasPointsOwned);
		Drive (10f);
		Assert.Contains ("LevelCompleted_Popup", Popups ());
		SavedProperties stored = Stored;
		Assert.Equal (3, stored.starsOnEachLevel [1]);
		// Three stars on level 2 pay 250 from zero coins, and progress moves on to level 3.
		Assert.Equal (250, stored.coins);
		Assert.Equal (5, stored.gasPointsOwned);
		Assert.Equal (2, stored.levelsDone);
		Assert.Equal (3, stored.currentLevel);
		Tap ("LevelSelect_LevelCompletedPopup");
		Assert.Equal ("LevelSelect", Scene);
	}

	[Fact]
	public void Car_lost_when_the_revive_is_refused_and_the_level_retried ()
	{
		StartLevel (2);
		// With life at 5, the car dies to the launchers within 2.5 s of driving.
		LevelController.carLife = 5;
		Drive (2.5f);
		Assert.Contains ("LevelFailed_Popup", Popups ());
		Assert.True (LevelController.carDead);
		Assert.True (Active ("Explosion_Fire(Clone)"));
		Tap ("RetryButton_LevelFailed");
		Assert.Equal ("Game", Scene);
		Assert.Empty (Popups ());

		Play.Wait (3.5f);
		// On the retry, reversing for 3 s after the countdown also ends in a failed level.
		Play.Hold (KeyCode.DownArrow);
		Play.Wait (3f);
		Assert.Contains ("LevelFailed_Popup", Popups ());
	}

	[Fact]
	public void Pause_resumes_restarts_or_goes_to_the_garage ()
	{
		StartLevel (2);
		Tap ("PauseButton_InGameInterface");
		Assert.Contains ("Pause_Popup", Popups ());
		Assert.Equal (0f, Time.timeScale);
		Tap ("Resume_PausePopUp");
		Assert.Empty (Popups ());
		Assert.Equal (1f, Time.timeScale);

		Tap ("PauseButton_InGameInterface");
		// Restart runs the countdown again, hence the 3.5 s wait before the car may move.
		Tap ("Restart_PausePopUp");
		Assert.Empty (Popups ());
		Play.Wait (3.5f);
		Assert.False (LevelController.stopCar);

		Tap ("PauseButton_InGameInterface");
		Tap ("Menu_PausePopUp");
		Assert.Equal ("Garage", Scene);
	}

	[Fact]
	public void Shop_packs_pay_only_when_paid_free_coins_reward_and_back_returns ()
	{
		Start (s => s.storyWasShowed = true);
		Tap ("PlayButton_TitleScreen");
		Tap ("Level1");
		Tap ("ShopBtn_Banner");
		Assert.Equal ("Shop", Scene);
		Tap ("gunrider.coins1");
		Assert.Equal (0, Stored.coins);
		// Tapping the pack pays nothing; only this pay result from the Java side adds the 500
		// coins.
		Billing.billing.JavaPayResult ("1");
		Assert.Equal (500, Stored.coins);

		Tap ("Free2");
		// Free2 pays 300 at once, and the message follows half a second later.
		Assert.Equal (800, Stored.coins);
		Play.Wait (0.5f);
		Assert.Equal ("You received 300 coins!", Text ("infoText"));
		Tap ("OkButton_BuyConfirmation");
		Tap ("Back_Banner");
		Assert.Equal ("Garage", Scene);
	}

	[Fact]
	public void Prize_wheel_spends_a_daily_spin_and_pays_a_prize ()
	{
		Start ();
		Tap ("zhuanpan");
		// The counter shows 6 spins, and one tap of zhizhen spends one, leaving 5.
		Assert.Equal ("6", Text ("csText"));
		Tap ("zhizhen");
		Assert.Equal (5, Stored.cjcs);
		Play.Wait (7f);
		// Seven seconds let the wheel stop; the prize is one of 0, 5, 20 or 50 coins.
		Assert.Contains (Stored.coins, new[] { 0, 5, 20, 50 });
	}

	[Fact]
	public void Ads_count_as_watched_and_reward ()
	{
		Start (s => {
			s.storyWasShowed = true;
			s.levelsDone = 1;
			s.gasPointsOwned = 1;
		});
		// With one level done, gengduojinbi pays 10 coins.
		Tap ("gengduojinbi");
		Assert.Equal (10, Stored.coins);

		Tap ("PlayButton_TitleScreen");
		Tap ("Level2");
		Tap ("RefillBtn_Banner");
		// The video fills the tank from 1 to 5 and closes the popup.
		Tap ("VideoPopup");
		Assert.Equal (5, Stored.gasPointsOwned);
		Assert.Empty (Popups ());

		// As on a device whose SDK answers flag 14 false, a lost car opens the pay dialog.
		Billing.billing.yxjm = false;
		Tap ("Play_Garage");
		Play.Wait (3.5f);
		LevelController.carLife = 1;
		Car.GetComponent<GenericCar> ().ApplyDamage (5);
		// quxiao declines the pay dialog, and the failed popup follows.
		Tap ("quxiao");
		Assert.Contains ("LevelFailed_Popup", Popups ());

		Tap ("RetryButton_LevelFailed");
		Play.Wait (3.5f);
		LevelController.carLife = 1;
		Car.GetComponent<GenericCar> ().ApplyDamage (5);
		// shiPinFuHuo revives the car at full life and closes the popup.
		Tap ("shiPinFuHuo");
		Assert.Equal (100f, LevelController.carLife);
		Assert.Empty (Popups ());

		// Past the 3-star time the stars tutorial offers the video, whose star is added to the
		// slower run; the car is made to outlast the launchers meanwhile.
		LevelController.carLife = 1000;
		Play.Wait (52f);
		Tap ("VideoStars_Popup");
		Tap ("CloseTutorialStars_Popup");
		Drive (10f);
		// The slower run earns one star, and the video's star makes 2.
		Assert.Equal (2, Stored.starsOnEachLevel [1]);
	}

	[Fact]
	public void Achievements_reach_the_social_platform ()
	{
		Recorder recorder = new Recorder ();
		Start (s => {
			s.storyWasShowed = true;
			s.coins = 60000;
		});
		// The recorder is installed after Start and before entering the garage, where the report
		// is made.
		Social.Active = recorder;
		Tap ("PlayButton_TitleScreen");
		Tap ("Level1");
		// 60000 coins pass the 50000 goal, so the recorder gets that id with progress 100.
		Assert.Contains ("Earn50000Coins 100", recorder.reported);
	}
}
