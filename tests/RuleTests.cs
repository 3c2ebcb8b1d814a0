/*
 * Checks the rules behind the jobs through single calls and edge cases: star and coin rewards from
 * level times, the order in which damage hits shield and life, reuse of pooled rockets, unlock
 * thresholds, the price table, saving across a reboot, and the guards on gas, rating, ads and
 * daily limits. Several tests set static state and then call game methods directly, such as
 * ManageLevelData or ApplyDamage, so the assignments must come before each call.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, and the mistakes the game checks for.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void Stars_come_from_the_time_limits_and_a_replay_pays_only_the_gain ()
	{
		Start ();
		// Level 1: three stars under 65 s, two under 71 s, one under 78 s.
		InGameLevelCompletedPopUp.secondsThisLevel = 70;
		InGameLevelCompletedPopUp.ManageLevelData ();
		Assert.Equal (2, Saved.starsOnEachLevel [0]);
		Assert.Equal (200, Saved.coins);

		Saved.currentLevel = 1;
		InGameLevelCompletedPopUp.secondsThisLevel = 60;
		// 60 s earns three stars; the replay pays the 250 three-star reward less the 200 already
		// paid, plus 100, for 350.
		InGameLevelCompletedPopUp.ManageLevelData ();
		Assert.Equal (3, Saved.starsOnEachLevel [0]);
		Assert.Equal (200 + 250 - 200 + 100, Saved.coins);

		Saved.currentLevel = 1;
		// 90 s is past every limit, so the stored three stars stay and only the 100 is added,
		// giving 450.
		InGameLevelCompletedPopUp.secondsThisLevel = 90;
		InGameLevelCompletedPopUp.ManageLevelData ();
		Assert.Equal (3, Saved.starsOnEachLevel [0]);
		Assert.Equal (350 + 100, Saved.coins);

		Saved.currentLevel = 2;
		// Level 2 is run at the same 90 s and earns one star, and levelsDone becomes 2.
		InGameLevelCompletedPopUp.ManageLevelData ();
		Assert.Equal (1, Saved.starsOnEachLevel [1]);
		Assert.Equal (2, Saved.levelsDone);

		// The stars video's star stops at three.
		Billing.billing.addStar = true;
		// The expected 850 adds the level 2 run's 150 and this run's 250 to the 450 held before.
		InGameLevelCompletedPopUp.secondsThisLevel = 30;
		InGameLevelCompletedPopUp.ManageLevelData ();
		Assert.Equal (3, Saved.starsOnEachLevel [2]);
		Assert.Equal (450 + 150 + 250, Saved.coins);
	}

	[Fact]
	public void Achievements_need_the_full_amounts_and_the_level_s_own_life_and_shield ()
	{
		Recorder recorder = new Recorder ();
		Social.Active = recorder;
		StartLevel (2, s => {
			s.coins = 49000;
			s.currentArmor [0] = 2;
		});
		// 49000 coins is under the 50000 goal, and life 90 with shield 0 are below full, so the
		// recorder gets nothing.
		LevelController.carLife = 90;
		LevelController.carShield = 0;
		Drive (10f);
		Assert.Contains ("LevelCompleted_Popup", Popups ());
		Assert.Empty (recorder.reported);
	}

	[Fact]
	public void Damage_takes_the_shield_first_then_life ()
	{
		StartLevel (2);
		GenericCar car = Car.GetComponent<GenericCar> ();
		LevelController.carShield = 20;
		car.ApplyDamage (8);
		// The shield of 20 absorbs all 8 damage: 20 − 8 = 12.
		Assert.Equal (12f, LevelController.carShield);
		Assert.Equal (100f, LevelController.carLife);
		LevelController.carShield = 5;
		car.ApplyDamage (8);
		// A shield of 5 absorbs 5 of the 8; the other 3 take life from 100 to 97.
		Assert.Equal (0f, LevelController.carShield);
		Assert.Equal (97f, LevelController.carLife);
		car.ApplyDamage (10);
		Assert.Equal (87f, LevelController.carLife);

		// A hit that breaks the shield can kill too.
		LevelController.carShield = 5;
		LevelController.carLife = 3;
		// The shield takes 5 of the 10, and the other 5 exceed the 3 life that is left.
		car.ApplyDamage (10);
		Assert.True (LevelController.carDead);
	}

	[Fact]
	public void A_pooled_rocket_has_its_full_life_on_every_launch_and_its_explosion_goes_back_to_the_pool ()
	{
		StartLevel (2);
		// One pooled rocket is reused across launches, so any state left by an earlier launch
		// would show.
		DamageRocketAuto rocket = PoolingScript.current.GetRocketAutoObject ().GetComponent<DamageRocketAuto> ();
		for (int launch = 0; launch < 6; launch++) {
			rocket.gameObject.SetActive (true);
			rocket.StartDamageRocketAuto ();
			// Each launch needs two hits of 10: the first leaves the rocket active and the second
			// deactivates it, so its life is back to full at each launch.
			rocket.ObjectHit (10);
			Assert.True (rocket.gameObject.activeSelf);
			rocket.ObjectHit (10);
			Assert.False (rocket.gameObject.activeSelf);
			// 2.5 s let the explosion return to the pool before the next launch.
			Play.Wait (2.5f);
		}
	}

	[Fact]
	public void Second_fire_needs_weapon_level_2 ()
	{
		StartLevel (2, s => s.currentWeapon [0] = 1);
		// At weapon level 1 the second fire button is disabled, and holding LeftAlt leaves the
		// trigger's life at 20.
		Assert.False (Button ("SecondFireButton_InGameInterface").interactable);
		Play.Hold (KeyCode.LeftAlt);
		Play.Wait (3f);
		Assert.Equal (20, GameObject.Find ("Trigger").GetComponent<TriggerEvent> ().objectLife);

		// A second StartLevel replays the level at weapon level 2.
		StartLevel (2, s => s.currentWeapon [0] = 2);
		// With the launchers gone, only the car's own shots could hurt it, and they don't.
		UnityEngine.Object.Destroy (GameObject.Find ("RocketLauncher"));
		UnityEngine.Object.Destroy (GameObject.Find ("MortarLauncher"));
		Play.Hold (KeyCode.LeftAlt);
		Play.Wait (3f);
		Assert.True (GameObject.Find ("Trigger").GetComponent<TriggerEvent> ().objectLife < 20);
		Assert.Equal (100f, LevelController.carLife);
	}

	[Fact]
	public void A_world_opens_with_30_stars_in_the_one_before_or_when_bought ()
	{
		Start (s => {
			s.storyWasShowed = true;
			// Levels 1 to 10 all at three stars give 30, exactly what world 2 needs.
			s.levelsDone = 20;
			for (int i = 0; i < 10; i++)
				s.starsOnEachLevel [i] = 3;
		});
		Tap ("PlayButton_TitleScreen");
		Tap ("World2");
		Assert.False (Active ("Locker"));
		Assert.True (Button ("Level1").interactable);
		Tap ("World3");
		Assert.True (Active ("Locker"));
		// World 3 needs 60; world 2 has no stars, so the 30 shown is the total carried from world
		// 1.
		Assert.Contains ("<color=yellow>60</color>", Text ("infoText"));
		Assert.Contains ("<color=red>30</color>", Text ("infoText"));

		Start (s => {
			s.storyWasShowed = true;
			s.levelsDone = 20;
			// A bought unlock opens world 3 with no stars at all.
			s.world3Unlocked = true;
		});
		Tap ("PlayButton_TitleScreen");
		Tap ("World3");
		Assert.False (Active ("Locker"));
	}

	[Fact]
	public void Upgrades_follow_the_car_price_table_one_level_at_a_time_up_to_two ()
	{
		Start (s => {
			s.storyWasShowed = true;
			s.levelsDone = 10;
			s.currentCar = 1;
			s.world2Unlocked = true;
			s.coins = 2200;
			s.rated = true;
		});
		Tap ("PlayButton_TitleScreen");
		Tap ("Level1");
		// Level1 in world 2 is level 11 overall.
		Assert.Equal (11, Saved.currentLevel);
		Assert.Equal ("Weapon 2 - 1200", Text ("Weapon2_GarageLabel"));
		// Weapon 2 cannot be bought before weapon 1, so the coins stay at 2200.
		Tap ("Weapon2_Garage");
		Assert.Equal (2200, Saved.coins);
		Tap ("Weapon1_Garage");
		Tap ("Weapon2_Garage");
		// Weapon 1 costs 1000 for this car: 2200 − 1000 − 1200 = 0.
		Assert.Equal (0, Stored.coins);
		Assert.Equal (2, Stored.currentWeapon [1]);
		Assert.False (Button ("Weapon2_Garage").interactable);
		// Level 2 is the top, so a further tap changes nothing.
		Tap ("Weapon2_Garage");
		Assert.Equal (2, Saved.currentWeapon [1]);
	}

	[Fact]
	public void A_restart_reads_back_what_was_saved ()
	{
		Start (s => s.storyWasShowed = true);
		Tap ("SettingsButton_TitleScreen");
		bool quality = Saved.qualityHigh;
		Tap ("SoundButton_SettingsPopup");
		Tap ("QualityButton_SettingsPopup");
		Tap ("CloseButton_SettingsPopup");
		Tap ("PlayButton_TitleScreen");
		Tap ("Level1");
		// Booting again reloads from the saved prefs, and 4.5 s cover the splash and the
		// preloader.
		Play.Boot ();
		Play.Wait (4.5f);
		Assert.False (Saved.soundOn);
		Assert.Equal (!quality, Saved.qualityHigh);
		Assert.Equal (1, Saved.currentLevel);
		Assert.True (Saved.storyWasShowed);
	}

	[Fact]
	public void A_locked_level_cannot_be_tapped ()
	{
		Start (s => {
			s.storyWasShowed = true;
			s.levelsDone = 2;
		});
		Tap ("PlayButton_TitleScreen");
		// Two levels done open the levels up to level 3.
		Assert.True (Button ("Level3").interactable);
		Assert.False (Button ("Level4").interactable);
		Tap ("Level4");
		Assert.Equal ("LevelSelect", Scene);
	}

	[Fact]
	public void Retry_needs_gas_and_main_menu_goes_to_the_garage ()
	{
		StartLevel (2);
		Saved.gasPointsOwned = 0;
		LevelController.carLife = 5;
		Drive (2.5f);
		// With no gas, retry is disabled and tapping it leaves the failed popup open.
		Assert.False (Button ("RetryButton_LevelFailed").interactable);
		Tap ("RetryButton_LevelFailed");
		Assert.Contains ("LevelFailed_Popup", Popups ());
		// Past the ad counter's roll the scene loads too.
		Saved.showAdsNumber = 5;
		Tap ("MainMenuButton_LevelFailed");
		Assert.Equal ("Garage", Scene);
	}

	[Fact]
	public void Closing_a_tutorial_leaves_the_game_unpaused ()
	{
		StartLevel (1);
		// On level 1, 1.5 s of driving reach the fire tutorial.
		Drive (1.5f);
		Tap ("CloseTutorialFire_Popup");
		Assert.False (LevelController.paused);
	}

	[Fact]
	public void The_pause_menu_loads_the_garage_with_time_running_and_the_shop_s_back_skips_the_shop ()
	{
		StartLevel (2, s => s.coins = 50);
		Saved.showAdsNumber = 5;
		Tap ("PauseButton_InGameInterface");
		Tap ("Menu_PausePopUp");
		Assert.Equal ("Garage", Scene);
		Assert.Equal (1f, Time.timeScale);

		Tap ("ShopBtn_Banner");
		// 50 coins cannot pay for the refill, so the no-money popup offers the shop.
		Tap ("RefillBtn_Banner");
		Tap ("Yes_RefillPopup");
		Tap ("Shop_NoMoneyGarage_Popup");
		Assert.Equal ("Shop", Scene);
		// Back from a shop reached this way returns to the garage, not to the shop visited
		// earlier.
		Tap ("Back_Banner");
		Assert.Equal ("Garage", Scene);
	}

	[Fact]
	public void Rate_is_not_offered_before_enough_levels_nor_once_rated ()
	{
		Start (s => {
			s.storyWasShowed = true;
			s.levelsDone = 5;
		});
		Tap ("PlayButton_TitleScreen");
		// With five levels done, level 6 offers no rate popup, one short of the six needed.
		Tap ("Level6");
		Play.Wait (0.5f);
		Assert.Empty (Popups ());

		Start (s => {
			s.storyWasShowed = true;
			s.levelsDone = 6;
			s.rated = true;
		});
		Tap ("PlayButton_TitleScreen");
		Tap ("Level7");
		Play.Wait (0.5f);
		Assert.Empty (Popups ());
	}

	[Fact]
	public void Every_tenth_level_moves_to_the_next_car_and_past_level_30_the_game_is_completed ()
	{
		StartLevel (10, s => {
			s.currentArmor [0] = 2;
			s.world2Unlocked = true;
		});
		Drive (10f);
		Tap ("Continue_LevelCompletedPopup");
		Assert.Equal ("LevelSelect", Scene);
		// Finishing level 10 moves on to car 1, the second car.
		Assert.Equal (1, Saved.currentCar);
		// Level 11 is played with the second car and pays its coins.
		int coins = Saved.coins;
		Tap ("Level1");
		Tap ("Play_Garage");
		Play.Wait (3.5f);
		Drive (10f);
		// Level 11 pays 500 with the second car.
		Assert.Equal (coins + 500, Stored.coins);
		Assert.Equal (1, Stored.currentCar);

		StartLevel (30, s => {
			s.currentArmor [2] = 2;
			s.currentCar = 2;
			s.world3Unlocked = true;
		});
		Drive (10f);
		Tap ("Continue_LevelCompletedPopup");
		// Past level 30, Continue opens the game completed popup instead of level select.
		Assert.Contains ("GameCompleted_Popup", Popups ());
		Tap ("MenuButton_GameCompletedPopup");
		Assert.Equal ("TitleScreen", Scene);
	}

	[Fact]
	public void Without_carrier_billing_the_back_key_asks_before_quitting ()
	{
		Billing.CMCC = false;
		Start ();
		// With CMCC false, Back opens a confirmation instead of quitting.
		Back ();
		Assert.Contains ("ExitConfirmation_Popup", Popups ());
		Tap ("No_ExitPopup");
		Assert.Empty (Popups ());
		Assert.False (Host.quit);
		Back ();
		Tap ("Yes_ExitPopup");
		Assert.True (Host.quit);
	}

	[Fact]
	public void Title_packs_go_to_billing_and_the_ad_buttons_follow_flags_and_the_daily_allowance ()
	{
		Start (s => {
			// lastVideoCoins holds today as year·10000 + month·100 + day, so a count of 0 means
			// today's allowance is used up and gengduojinbi is hidden.
			s.lastVideoCoins = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
			s.countVideoCoins = 0;
		});
		Assert.True (Active ("zhuanpan"));
		Assert.False (Active ("gengduojinbi"));
		Tap ("TeHui");
		// TeHui starts billing with index 9 and pays nothing until a result comes back.
		Assert.Equal (9, Billing.billingInd);
		Assert.Equal (0, Stored.coins);

		Start (s => s.removeAd = true);
		Assert.False (Active ("zhuanpan"));
		// With removeAd set, zhuanpan is hidden and countVideoCoins reads 10 after start.
		Assert.Equal (10, Saved.countVideoCoins);

		// Without billing the title still hides the more-coins button once the allowance is used.
		Start ();
		// Billing is set to null after start; the title checks again within 0.1 s and still hides
		// the button.
		Billing.billing = null;
		Saved.countVideoCoins = 0;
		Play.Wait (0.1f);
		Assert.False (Active ("gengduojinbi"));
	}

	[Fact]
	public void Free_coins_wait_out_the_share_cooldown_pay_a_like_once_and_need_a_network ()
	{
		Start (s => {
			s.storyWasShowed = true;
			s.liked = true;
		});
		// 750 minutes ago is 12.5 hours, past the cooldown, so the message never reads 0 hours.
		PlayerPrefs.SetString ("facebookShareGunRider", DateTime.Now.AddMinutes (-750).ToBinary ().ToString ());
		Tap ("PlayButton_TitleScreen");
		Tap ("ShopBtn_Banner");
		Tap ("Free0");
		Assert.DoesNotContain ("in 0 hours", Play.Show ());
		PlayerPrefs.SetString ("facebookShareGunRider", DateTime.Now.ToBinary ().ToString ());
		Tap ("Free0");
		// A share made just now must wait the full 12 hours.
		Assert.Equal ("You can share again in 12 hours.", Text ("waitingTime"));
		// liked is already true, so Free1 pays nothing.
		Tap ("Free1");
		Host.online = false;
		// Offline, Free3 shows the network message and pays nothing.
		Tap ("Free3");
		Assert.Equal ("No internet connection.", Text ("waitingTime"));
		Assert.Equal (0, Stored.coins);
		Assert.Empty (Popups ());
	}

	[Fact]
	public void The_prize_wheel_does_not_spin_when_the_day_s_spins_are_used ()
	{
		Start (s => {
			s.cjcs = 0;
			// With zero spins left today, zhizhen shows a message instead of spinning, and seven
			// seconds change neither spins nor coins.
			s.lastChouJiangTime = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
		});
		Tap ("zhuanpan");
		Tap ("zhizhen");
		Assert.Equal ("明天再来吧", Text ("text"));
		Play.Wait (7f);
		Assert.Equal (0, Stored.cjcs);
		Assert.Equal (0, Stored.coins);
	}
}
