/*
 * Stands in for the engine's scenes and prefabs: Register hands Host a builder for each scene name
 * and resource path, and each builder makes bare GameObjects carrying the components, names and
 * public fields the game's scripts look for. Screen and Popup create a root, and Own makes it
 * current and restarts its slot count, so the Find, Label and Texts calls that follow search and
 * place inside that root. Ui gives each new element the next cell of its owning root's grid. Fill
 * then gives every still-empty public field a placeholder, so hand-wired fields must be set before
 * it. The counters sit in a static dictionary that outlives scene loads, and Play.Boot calls
 * Register only once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part that the project's scenes and prefabs played: each scene and prefab is built
/// here as blank placeholders holding the objects, names and Inspector fields that the scripts look
/// up. Every UI element gets its own place on its screen, so a tap finds it.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Next free grid cell for each owning root, keyed by its Transform. Own sets an entry to 0 and
	/// Ui takes and increments it for each placed element; entries are never removed.
	/// </summary>
	private static readonly Dictionary<Transform, int> slots = new Dictionary<Transform, int> ();

	/// <summary>
	/// Each lambda and method passed here is stored by Host and runs when its scene or resource
	/// path is asked for, not now.
	/// </summary>
	public static void Register ()
	{
		Host.Scene ("Splash", Splash);
		// The preloader sends GoToNextScene to its own scripts one second after it starts, as its
		// animation's event would.
		Host.Scene ("Preloader", () => Screen<Preloader> ("Preloader").gameObject.AddComponent<AnimationPlayer> ().Set (1f, null, "GoToNextScene"));
		Host.Scene ("TitleScreen", TitleScreen);
		Host.Scene ("Story", () => Buttons (Fill (Screen<StoryController> ("Story")).transform, "ContinueButton_StoryScreen"));
		Host.Scene ("LevelSelect", LevelSelect);
		Host.Scene ("Garage", Garage);
		Host.Scene ("Shop", Shop);
		Host.Scene ("Game", Game);

		// The counter plays its Done state three seconds after it appears.
		Host.Asset ("Interfaces/Counter", () => Ui ("Counter", null, typeof(Animator), typeof(AnimationPlayer)).GetComponent<AnimationPlayer> ().Set (3f, "Done", null).gameObject);
		Host.Asset ("Interfaces/LoadingPrefab", () => Ui ("LoadingPrefab", null));
		// The billing canvas has no parent and no owned root above it, so the placeholders Fill
		// makes under it get no grid places.
		Host.Asset ("BillingC/BillingCanvas", () => Fill (Ui ("BillingCanvas", null, typeof(CanvasGroup), typeof(BillingController)).GetComponent<BillingController> ()).gameObject);
		Host.Asset ("Pooling/PoolingObject", PoolingObject);
		Host.Asset ("Bullet/Bullet", () => new GameObject ("Bullet", typeof(Bullet)));
		Host.Asset ("Bullet/Shootgun", () => Projectile ("Shootgun", typeof(MoverBulletShootgun), typeof(Damage)));
		Host.Asset ("Bullet/MortarAuto", () => Projectile ("MortarAuto", typeof(MoverBulletShootgun), typeof(DamageMortarAuto)));
		// The laser's Explosion object is a separate root made with each build, not a child of the
		// laser.
		Host.Asset ("Bullet/LaserAuto", () => {
			DamageLaserAuto laser = new GameObject ("LaserAuto", typeof(LineRenderer), typeof(DamageLaserAuto)).GetComponent<DamageLaserAuto> ();
			laser.Explosion = new GameObject ("LaserHit");
			return laser.gameObject;
		});
		Host.Asset ("Explosions/Explosion_Fire", () => new GameObject ("Explosion_Fire", typeof(ParticleSystem)));

		// Popups runs through BuildPrefab now and returns null; what it leaves behind are the
		// popup roots and the Popups/ assets it registers.
		Host.BuildPrefab<object> (Popups);
	}

	/// <summary>
	/// Each Popup call makes its root current, so the Find, Label, Texts and Ui calls right after
	/// it work inside that popup. They must stay after their own Popup call and before the next
	/// one.
	/// </summary>
	private static object Popups ()
	{
		Popup<ExitConfirmationPopup> (PopupNames.ExitConfirmation_Popup, "_ExitPopup");
		Popup<SettingsPopup> (PopupNames.Settings_Popup, "_SettingsPopup").labels = Texts (6);
		Popup<ResetConfirmationPopup> (PopupNames.ResetConfirmation_Popup, "_ResetPopup");
		Popup<BuyConfirmationPopup> (PopupNames.BuyConfirmationPopup, "_BuyConfirmation");
		Popup<RatePopup> (PopupNames.Rate_Popup, "_Rate_Popup");
		Popup<NoGasGaragePopup> (PopupNames.NoGas_Popup, "_NoGasGarage_Popup");
		Popup<NoMoneyGaragePopup> (PopupNames.NoMoneyGarage_Popup, "_NoMoneyGarage_Popup", "Video_Popup").videoBtn = Find ("Video_Popup");
		Popup<RefillPopup> (PopupNames.Refill_Popup, "_RefillPopup", "VideoPopup", "No_RefillPopup").videoBtn = Find ("VideoPopup");
		Popup<InGameMenuPopup> (PopupNames.Pause_Popup, "_PausePopUp").restartButton = Find ("Restart_PausePopUp").GetComponent<Button> ();
		Popup<InGameGameCompletedPopUp> (PopupNames.GameCompleted_Popup, "_GameCompletedPopup");
		Popup<TutorialFirePopup> (PopupNames.TutorialFire_Popup, "CloseTutorialFire_Popup");
		Popup<TutorialTiltPopup> (PopupNames.TutorialTilt_Popup, "CloseTutorialTilt_Popup");
		Popup<TutorialStarsPopup> (PopupNames.TutorialStars_Popup, "CloseTutorialStars_Popup", "VideoStars_Popup").gameobject = Find ("VideoStars_Popup");
		// csText and the toast that Trip makes both go under the ZhuanPan popup, which is still
		// current here.
		Popup<ZhuanPanPopup> (PopupNames.ZhuanPan_Popup, "zhizhen", "CloseButton_SettingsPopup").csText = Ui ("csText", current, typeof(Text));
		Trip (current);

		// nextLevelButton and nextLevelLabel come from the LevelSelect_ button and menuLabel from
		// the Garage_ button; Label reads each button's first child, the label that Button made.
		InGameLevelCompletedPopUp completed = Popup<InGameLevelCompletedPopUp> (PopupNames.LevelCompleted_Popup, "LevelSelect_LevelCompletedPopup", "Garage_LevelCompletedPopup");
		completed.nextLevelButton = Find ("LevelSelect_LevelCompletedPopup").GetComponent<Button> ();
		completed.nextLevelLabel = Label ("LevelSelect_LevelCompletedPopup");
		completed.menuLabel = Label ("Garage_LevelCompletedPopup");
		completed.starsGo = new[] { Ui ("Star1", current, typeof(Image)), Ui ("Star2", current, typeof(Image)), Ui ("Star3", current, typeof(Image)) };

		InGameLevelFailedPopup failed = Popup<InGameLevelFailedPopup> (PopupNames.LevelFailed_Popup, "_LevelFailed");
		// buttons and buttonsLabels share their order: index 0 is retry, index 1 the main menu.
		failed.buttons = new[] { Find ("RetryButton_LevelFailed").GetComponent<Button> (), Find ("MainMenuButton_LevelFailed").GetComponent<Button> () };
		failed.buttonsLabels = new[] { Label ("RetryButton_LevelFailed"), Label ("MainMenuButton_LevelFailed") };
		return null;
	}

	/// <summary>
	/// The first scene: the persistent ScriptsHolder with GameManager, Billing, the device check and
	/// the TripCanvas toast, the pay dialog, and the splash screen. The pay dialog has as many slots
	/// as its script declares, as a newly added component has, and its buttons answer through their
	/// click events.
	/// </summary>
	private static void Splash ()
	{
		// The holder is a plain root that no one owns, so the toast under it gets no grid place;
		// Trip hides it at once.
		GameObject holder = new GameObject ("ScriptsHolder", typeof(GameManager), typeof(Billing), typeof(DeviceChecking));
		Trip (holder.transform);

		PayCanvas pay = Ui ("PayCanvas", null, typeof(Canvas), typeof(CanvasGroup), typeof(PayCanvas)).GetComponent<PayCanvas> ();
		// Sorting order 1 draws this canvas above canvases left at the default 0.
		pay.GetComponent<Canvas> ().sortingOrder = 1;
		pay.transform.position = new Vector3 (UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
		Own (pay.transform);
		// The dialog draws over every screen; it takes the bottom rows, where no screen has places.
		slots [pay.transform] = 200;
		// With the count at 200, canvasObj takes column 0 of row 20: 576 left of and 255 below the
		// dialog's centre (345 − 20 × 30). canvasObj_mohu takes slot 201, at 448 left of it.
		pay.canvasObj = Ui ("canvasObj", pay.transform, typeof(Image));
		pay.canvasObj_mohu = Ui ("canvasObj_mohu", pay.transform, typeof(Image));
		// These buttons sit under canvasObj but still use the dialog's counter, since Ui walks up
		// past canvasObj to the owned dialog root.
		pay.buyBtn = Button ("buy", pay.canvasObj.transform).GetComponent<Image> ();
		pay.buyBtn.GetComponent<Button> ().onClick.AddListener (pay.buy);
		Button ("quxiao", pay.canvasObj.transform).GetComponent<Button> ().onClick.AddListener (pay.quxiao);
		pay.videoFuHuoBtn = Button ("shiPinFuHuo", pay.canvasObj.transform);
		pay.videoFuHuoBtn.GetComponent<Button> ().onClick.AddListener (pay.shiPinFuHuo);
		pay.bg = Images (pay.bg.Length, pay.canvasObj.transform);
		pay.bg_mohu = Images (pay.bg_mohu.Length, pay.canvasObj_mohu.transform);
		// Fill comes after the hand-wiring so those fields stay; it skips any field that already
		// holds a live object.
		Fill (pay);
		pay.canvasObj.SetActive (false);
		pay.canvasObj_mohu.SetActive (false);

		// The splash plays its Done state after 1.5 seconds of unscaled time.
		Screen<SplashScreen> ("SplashScreen", typeof(Animator), typeof(AnimationPlayer)).GetComponent<AnimationPlayer> ().Set (1.5f, "Done", null);
	}

	private static void TitleScreen ()
	{
		TitleScreenController title = Screen<TitleScreenController> ("TitleScreen");
		// The "_" name makes a button for every AllButtons name ending in _TitleScreen;
		// PlayButton_TitleScreen must be one of them, as its label is read below.
		Buttons (title.transform, "_TitleScreen");
		Buttons (title.transform, "TeHui", "XianShi", "ManJi", "YouBa", "TuHao", "fenlibao", "JinBiPack", "XinShouPack", "ShouChongPack", "zhuanpan", "gengduojinbi", "AboutGames_TitleScreen");
		Ui ("PnText", title.transform, typeof(Text));
		Trip (title.transform);
		title.labels = new[] { Label ("PlayButton_TitleScreen") };
		title.zhuanPanBtn = Find ("zhuanpan");
		title.moreConisBtn = Find ("gengduojinbi");
	}

	private static void LevelSelect ()
	{
		LevelSelectController select = Screen<LevelSelectController> ("LevelSelect");
		Buttons (select.transform, "_LevelSelect");
		Banner (select.transform);
		select.locker = Ui ("Locker", select.transform, typeof(WorldLocker)).GetComponent<WorldLocker> ();
		Fill (select.locker);
		select.worlds = Ui ("Worlds", select.transform).transform;
		select.levels = new Transform[3];
		// Three worlds: each gets a World button in Worlds and a LevelsN container of ten level
		// buttons, each holding three star images that cover it because their parent is a Button.
		for (int w = 0; w < 3; w++) {
			GameObject world = Button ("World" + (w + 1), select.worlds);
			Ui ("WorldStars" + (w + 1), world.transform, typeof(Text));
			// The containers sit directly under the screen, so they and all thirty level buttons
			// draw cells from the screen's one counter.
			select.levels [w] = Ui ("Levels" + (w + 1), select.transform).transform;
			for (int i = 1; i <= 10; i++) {
				GameObject level = Button ("Level" + i, select.levels [w]);
				for (int s = 1; s <= 3; s++)
					Ui ("Star" + s, level.transform, typeof(Image));
			}
		}
		// Fill runs last, so locker, worlds and levels, already set, are left alone.
		Fill (select);
	}

	private static void Garage ()
	{
		GarageController garage = Screen<GarageController> ("Garage");
		Buttons (garage.transform, "_Garage", "OneKey");
		garage.upgradeButtons = new ThreeStateUpgradeButon[4];
		string[] upgrades = { "Weapon1_Garage", "Weapon2_Garage", "Armor1_Garage", "Armor2_Garage" };
		// Find searches the Garage screen, current since Screen made it; each of the four names
		// must be among the AllButtons names ending in _Garage, or AddComponent is called on null.
		for (int i = 0; i < 4; i++)
			garage.upgradeButtons [i] = Find (upgrades [i]).AddComponent<ThreeStateUpgradeButon> ();
		garage.repairButton = Find ("Repair_Garage").GetComponent<Button> ();
		garage.banner = Banner (garage.transform);
		garage.playLabel = Label ("Play_Garage");
		Fill (garage);

		GameObject platform = new GameObject ("Platform", typeof(GaragePlatform), typeof(CarHandlerGarage));
		// The showroom car's five children are bare objects named after parts.
		GameObject car = Host.BuildPrefab (() => {
			GameObject c = new GameObject ("ShowroomCar", typeof(Rigidbody), typeof(UpgradeCar));
			foreach (string part in new[] { "rider", "Weapon1", "Weapon2", "Armor1", "Armor2" })
				new GameObject (part).transform.SetParent (c.transform, false);
			return c;
		});
		garage.car = platform.GetComponent<CarHandlerGarage> ();
		// All three entries are the same object.
		garage.car.cars = new[] { car, car, car };

		GarageBars bars = garage.gameObject.AddComponent<GarageBars> ();
		bars.healthBar = Ui ("HealthBar", Ui ("Health", garage.transform).transform, typeof(Image)).GetComponent<Image> ();
		bars.shieldBar = Ui ("ShieldBar", Ui ("Shield", garage.transform).transform, typeof(Image)).GetComponent<Image> ();
	}

	private static void Shop ()
	{
		ShopController shop = Screen<ShopController> ("Shop", typeof(InApps), typeof(OtherFreeStuff));
		Buttons (shop.transform, "_Shop", "gunrider.coins1", "gunrider.coins2", "gunrider.coins3", "gunrider.coins4", "gunrider.coins5", "gunrider.world5", "gunrider.world6", "YouBa", "JinBiPack", "ShouChongPack", "TuHaoPack", "XinShouPack", "Free0", "Free1", "Free2", "Free3", "Free4");
		Banner (shop.transform);
		Ui ("Connecting Label", shop.transform, typeof(Text));
		Ui ("Packs", shop.transform);
		Ui ("Waiting Time", Ui ("FacebookPost", shop.transform, typeof(FacebookPost)).transform, typeof(Text));
		shop.xinShouLiBao = Find ("XinShouPack");
		// One ad object per entry of Billing.adFlag, named Ad0, Ad1 and on.
		shop.adButton = new GameObject[Billing.adFlag.Length];
		for (int i = 0; i < shop.adButton.Length; i++)
			shop.adButton [i] = Ui ("Ad" + i, shop.transform);
		Fill (shop);
		Fill (shop.GetComponent<OtherFreeStuff> ());
	}

	/// <summary>
	/// A level along the z axis: a death trigger behind the start, the car of the saved world at 0,
	/// the fire tutorial, one obstacle, the tilt tutorial, a rocket launcher, a mortar and a laser,
	/// and the finish.
	/// </summary>
	private static void Game ()
	{
		InGameInterfaceController ui = Screen<InGameInterfaceController> ("InGameInterface");
		Buttons (ui.transform, "_InGameInterface");
		ui.secondFireButton = Find ("SecondFireButton_InGameInterface");
		Label ("SecondFireButton_InGameInterface").gameObject.AddComponent<Image> ();
		// Setting anchoredPosition replaces the grid cell Ui gave; ShieldIndicator, LifeIndicator
		// and TimeIndicator all end at this one spot.
		Ui ("ShieldIndicator", ui.transform, typeof(Image)).GetComponent<RectTransform> ().anchoredPosition = new Vector2 (300, 0);
		ui.lifeIndicator = Ui ("LifeIndicator", ui.transform, typeof(Image)).GetComponent<RectTransform> ();
		ui.lifeIndicator.anchoredPosition = new Vector2 (300, 0);
		// lifeIndicator and secondFireButton are set before Fill, so it keeps them.
		Fill (ui);
		Ui ("TimeIndicator", ui.transform, typeof(Image)).GetComponent<RectTransform> ().anchoredPosition = new Vector2 (300, 0);
		GameObject stars = Ui ("StarContainer", ui.transform);
		for (int i = 0; i < 6; i++)
			Ui ("Star" + i, stars.transform, typeof(Image));

		new GameObject ("LevelController", typeof(LevelController));
		new GameObject ("Main Camera", typeof(Camera), typeof(CameraManagerFollow));

		Body ("Death", new Vector3 (0, 0, -15), new Vector3 (20, 20, 1), true).tag = "Death";
		// MainCar plus the saved car number is the name CameraManagerFollow searches for. A solid
		// Body, it gets a Rigidbody, whose gravity is turned off below.
		GameObject car = Body ("MainCar" + GameManager.Instance.GetGameStatus ().savedProperties.currentCar, Vector3.zero, new Vector3 (2, 1.5f, 4), false, typeof(WheelCar));
		car.tag = "Player";
		car.layer = LayerMask.NameToLayer ("Player");
		car.rigidbody.useGravity = false;
		foreach (string part in new[] { "CenterOfMass", "RayCastDamageOrigin", "RayCastDamageDestination", "WheelColliders", "Wheels", "BodyCollider" })
			new GameObject (part).transform.SetParent (car.transform, false);
		new GameObject ("Front").transform.SetParent (car.transform.Find ("RayCastDamageDestination"), false);
		// The local 0.6 is scaled by the car's length of 4, so Front sits 2.4 ahead of the centre,
		// just past the box's front face at 2.
		car.transform.Find ("RayCastDamageDestination/Front").localPosition = new Vector3 (0, 0, 0.6f);
		for (int i = 0; i < 2; i++)
			new GameObject ("Wheel" + i).transform.SetParent (car.transform.Find ("Wheels"), false);
		WheelCar wheelCar = car.GetComponent<WheelCar> ();
		wheelCar.gunMuzzle = new GameObject ("GunMuzzle").transform;
		wheelCar.gunMuzzle.SetParent (car.transform, false);
		wheelCar.gunMuzzle.localPosition = new Vector3 (0, 0, 0.6f);
		// Turning 90° about x points the muzzle's up axis along the car's forward z.
		wheelCar.gunMuzzle.localRotation = Quaternion.Euler (90, 0, 0);

		// The two tutorial triggers exist only in level 1, at z 10 and z 60.
		if (GameManager.Instance.GetGameStatus ().savedProperties.currentLevel == 1) {
			Body ("TutorialFire", new Vector3 (0, 0, 10), new Vector3 (20, 20, 1), true).tag = "Tutorial";
			Body ("TutorialTilt", new Vector3 (0, 0, 60), new Vector3 (20, 20, 1), true).tag = "Tutorial";
		}

		GameObject obstacle = new GameObject ("Obstacle", typeof(TriggerData));
		GameObject target = Body ("Trigger", new Vector3 (0, 0, 20), new Vector3 (3, 2, 1), true, typeof(TriggerEvent));
		// This replaces the Ignore Raycast layer that Body gave the trigger; SetParent with true
		// then keeps its world place at z 20.
		target.layer = LayerMask.NameToLayer ("DynamicObjects");
		target.transform.SetParent (obstacle.transform, true);
		GameObject pieces = new GameObject ("ExplosionPieces");
		pieces.transform.SetParent (obstacle.transform, false);
		pieces.transform.position = new Vector3 (0, 4, 20);
		for (int i = 0; i < 2; i++)
			Body ("Piece" + i, new Vector3 (i * 2 - 1, 4, 20), Vector3.one, false).transform.SetParent (pieces.transform, true);
		TriggerData data = obstacle.GetComponent<TriggerData> ();
		// The explosion entry acts on the pieces with radius 5 and force 500; the particle entry
		// acts on the obstacle with delay 0.1 and destroy time 2.
		data.listOfSettings.Add (new TriggerStruct { Container = pieces, Type = TriggerStruct.TriggerType.Explosion, RadiusExplosion = 5, ForceExplosion = 500 });
		data.listOfSettings.Add (new TriggerStruct { Container = obstacle, Type = TriggerStruct.TriggerType.SystemParticle, DelayTime = 0.1f, DestroyTime = 2 });

		Launcher ("RocketLauncher", typeof(RocketAuto), new Vector3 (0, 0, 40), 90);
		Launcher ("MortarLauncher", typeof(MortarAuto), new Vector3 (0, 0, 80), 90);
		Launcher ("LaserLauncher", typeof(LaserAuto), new Vector3 (1.5f, 0, 100), 180);
		Body ("Finish", new Vector3 (0, 0, 150), new Vector3 (20, 20, 1), true).tag = "Finish";
	}

	/// <summary>
	/// An enemy launcher; it fires along its right axis, turned here toward the road or the car.
	/// </summary>
	private static void Launcher (string name, Type type, Vector3 position, float turn)
	{
		GameObject launcher = new GameObject (name, type);
		launcher.transform.position = position;
		// Euler(0, 90, 0) turns the right axis from +x to −z, back toward the start the car comes
		// from; 180 turns it to −x, so the laser at x 1.5 faces the road at x 0.
		launcher.transform.rotation = Quaternion.Euler (0, turn, 0);
	}

	private static GameObject PoolingObject ()
	{
		PoolingScript pooling = new GameObject ("PoolingObject", typeof(PoolingScript)).GetComponent<PoolingScript> ();
		pooling.sparkleObject = new GameObject ("Sparkle");
		pooling.explosionRocketObject = new GameObject ("ExplosionRocket", typeof(AudioSource), typeof(ExplosionObject));
		pooling.explosionObject = new GameObject ("Explosion", typeof(ParticleScale));
		// The particle system is a child of the explosion object, not on the object itself.
		new GameObject ("Particles", typeof(ParticleSystem)).transform.SetParent (pooling.explosionObject.transform, false);
		// The pooled rocket is a solid Body with gravity off, on DynamicObjects rather than Ignore
		// Raycast.
		GameObject rocket = Body ("RocketAuto", Vector3.zero, new Vector3 (0.5f, 0.5f, 0.5f), false, typeof(MoverMissileAuto), typeof(DamageRocketAuto));
		rocket.layer = LayerMask.NameToLayer ("DynamicObjects");
		rocket.rigidbody.useGravity = false;
		pooling.rocketAutoObject = rocket;
		pooling.explosionHolder = new GameObject ("ExplosionHolder").transform;
		pooling.explosionHolder.SetParent (pooling.transform, false);
		return pooling.gameObject;
	}

	private static GameObject Projectile (string name, params Type[] components)
	{
		GameObject shot = Body (name, Vector3.zero, new Vector3 (0.5f, 0.5f, 0.5f), false, components);
		shot.rigidbody.useGravity = false;
		// Off the car's damage rays, which would take a shot leaving the car for a hit.
		shot.layer = LayerMask.NameToLayer ("Ignore Raycast");
		// Both callers pass MoverBulletShootgun; without it these lookups return null. Lifetime is
		// 5 and Speed and SpeedMax are both 30.
		shot.GetComponent<MoverBulletShootgun> ().Lifetime = 5;
		shot.GetComponent<MoverBulletShootgun> ().Speed = shot.GetComponent<MoverBulletShootgun> ().SpeedMax = 30;
		return shot;
	}

	/// <summary>
	/// A world object with a box collider; a trigger box sits on the Ignore Raycast layer, off the
	/// car's damage rays. A solid box gets a Rigidbody.
	/// </summary>
	private static GameObject Body (string name, Vector3 position, Vector3 size, bool trigger, params Type[] components)
	{
		// The caller's components come first, then the BoxCollider, whose default unit size makes
		// the collider match the scale.
		GameObject go = new GameObject (name, components);
		go.transform.position = position;
		go.transform.localScale = size;
		go.AddComponent<BoxCollider> ().isTrigger = trigger;
		if (trigger)
			go.layer = LayerMask.NameToLayer ("Ignore Raycast");
		else
			go.AddComponent<Rigidbody> ();
		return go;
	}

	/// <summary>
	/// The scene's UI camera, EventSystem and canvas, and the screen on it.
	/// </summary>
	private static T Screen<T> (string name, params Type[] components) where T : Component
	{
		// Every screen scene makes its own UI camera and EventSystem next to the canvas.
		new GameObject ("UICamera", typeof(Camera), typeof(CameraManager));
		new GameObject ("EventSystem", typeof(EventSystem));
		GameObject canvas = Ui ("Canvas", null);
		// The canvas is centred on the screen and sized to it, and the screen root copies that
		// size at local zero; Ui's grid offsets are measured from this centre.
		canvas.transform.position = new Vector3 (UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
		canvas.GetComponent<RectTransform> ().sizeDelta = new Vector2 (UnityEngine.Screen.width, UnityEngine.Screen.height);
		List<Type> types = new List<Type> (components);
		types.Add (typeof(T));
		GameObject screen = Ui (name, canvas.transform, types.ToArray ());
		screen.transform.localPosition = Vector3.zero;
		screen.GetComponent<RectTransform> ().sizeDelta = canvas.GetComponent<RectTransform> ().sizeDelta;
		// Own runs after the root is placed, so the root itself takes no cell and its children
		// start at 0.
		Own (screen.transform);
		return screen.GetComponent<T> ();
	}

	/// <summary>
	/// A popup prefab: a full-screen panel that blocks what lies under it, and its buttons. Its other
	/// fields are filled with placeholders when it is first loaded, after the caller wired its own.
	/// </summary>
	private static T Popup<T> (PopupNames name, params string[] buttons) where T : GenericPopup
	{
		// The root has no parent, so it takes no cell, and Own then gives its children their own
		// grid.
		T popup = Ui (name.ToString (), null, typeof(Image), typeof(CanvasGroup), typeof(T)).GetComponent<T> ();
		Own (popup.transform);
		foreach (string button in buttons)
			Buttons (popup.transform, button);
		Host.Asset ("Popups/" + name, () => Fill (popup).gameObject);
		return popup;
	}

	/// <summary>
	/// Buttons, each with its label as first child: by name, or every AllButtons name that ends in
	/// the given suffix.
	/// </summary>
	private static void Buttons (Transform parent, params string[] names)
	{
		foreach (string name in names) {
			// Names without a leading underscore make exactly one button of that name.
			if (!name.StartsWith ("_")) {
				Button (name, parent);
				continue;
			}
			// With "_Banner", every AllButtons name ending in _Banner becomes a button; if none
			// matches, nothing is made.
			foreach (string button in Enum.GetNames (typeof(AllButtons)))
				if (button.EndsWith (name))
					Button (button, parent);
		}
	}

	private static GameObject Button (string name, Transform parent)
	{
		GameObject button = Ui (name, parent, typeof(Image), typeof(Button));
		// The label's text is the button's own name, so Play.Show lists each button by its name.
		// Label depends on this being the first child.
		Ui (name + "Label", button.transform, typeof(Text)).GetComponent<Text> ().text = name;
		return button;
	}

	/// <summary>
	/// The toast, hidden until it shows a message.
	/// </summary>
	private static void Trip (Transform parent)
	{
		GameObject trip = Ui ("TripCanvas", parent, typeof(Trip));
		Fill (trip.GetComponent<Trip> ());
		trip.SetActive (false);
	}

	private static BannerController Banner (Transform screen)
	{
		BannerController banner = Ui ("Banner", screen, typeof(BannerController)).GetComponent<BannerController> ();
		Buttons (banner.transform, "_Banner");
		banner.shopButton = Find ("ShopBtn_Banner");
		banner.refillButton = Find ("RefillBtn_Banner");
		return Fill (banner);
	}

	private static Text[] Texts (int count)
	{
		Text[] texts = new Text[count];
		for (int i = 0; i < count; i++)
			texts [i] = Ui ("Text" + i, current, typeof(Text)).GetComponent<Text> ();
		return texts;
	}

	private static Image[] Images (int count, Transform parent)
	{
		Image[] images = new Image[count];
		for (int i = 0; i < count; i++)
			images [i] = Ui ("Image" + i, parent, typeof(Image)).GetComponent<Image> ();
		return images;
	}

	/// <summary>
	/// Sets every unset Inspector field of an engine type to a blank placeholder named after it.
	/// </summary>
	private static T Fill<T> (T component) where T : Component
	{
		foreach (FieldInfo field in component.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			// The engine's bool test on the cast skips a field holding a live object; null,
			// destroyed or non-engine values fall through.
			if (field.GetValue (component) as UnityEngine.Object)
				continue;
			Type type = field.FieldType;
			object value = null;
			// Only these field types get placeholders; a field of any other type, arrays included,
			// stays as it was.
			if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip))
				value = Activator.CreateInstance (type);
			else if (type == typeof(Button))
				value = Button (field.Name, component.transform).GetComponent<Button> ();
			else if (type == typeof(GameObject))
				value = Ui (field.Name, component.transform, typeof(Image));
			else if (type == typeof(Transform) || type == typeof(RectTransform))
				value = Ui (field.Name, component.transform).transform;
			else if (type == typeof(Text) || type == typeof(Image))
				value = Ui (field.Name, component.transform, type).GetComponent (type);
			if (value != null)
				field.SetValue (component, value);
		}
		return component;
	}

	private static GameObject Find (string name)
	{
		// Inactive children are searched too, and the first match in hierarchy order wins; no
		// match gives null, which Label does not check.
		foreach (Transform t in current.GetComponentsInChildren<Transform> (true))
			if (t.name == name)
				return t.gameObject;
		return null;
	}

	private static Text Label (string button)
	{
		return Find (button).transform.GetChild (0).GetComponent<Text> ();
	}

	/// <summary>
	/// The root of a screen or popup: the UI elements under it get places of their own on it.
	/// </summary>
	private static void Own (Transform root)
	{
		// Everything until the next Own works inside this root: Find, Texts and the popup wiring
		// read current.
		current = root;
		slots [root] = 0;
	}

	private static Transform current;

	/// <summary>
	/// A UI object. Under a button it covers the button; elsewhere under a screen or popup it takes
	/// the next free place in a grid of 10 columns by 24 rows.
	/// </summary>
	private static GameObject Ui (string name, Transform parent, params Type[] components)
	{
		List<Type> types = new List<Type> { typeof(RectTransform) };
		types.AddRange (components);
		GameObject go = new GameObject (name, types.ToArray ());
		// 120 × 26 fits a 128 × 30 cell with 8 and 4 to spare, so neighbours never overlap.
		go.GetComponent<RectTransform> ().sizeDelta = new Vector2 (120, 26);
		if (parent == null)
			return go;
		go.transform.SetParent (parent, false);
		Transform owner = parent;
		// The nearest ancestor with a counter owns the element; under a root that no one owns,
		// owner ends as null and the element keeps local zero.
		while (owner != null && !slots.ContainsKey (owner))
			owner = owner.parent;
		// Only the direct parent is checked for a Button, so a label or star put straight under a
		// button stays at local zero, over it.
		if (owner != null && parent.GetComponent<Button> () == null) {
			int slot = slots [owner]++;
			// Slot 13 gives column 3 and row 1: x = −576 + 3 × 128 = −192 and y = 345 − 30 = 315
			// from the owner's centre. Ten columns span x −576 to 576, and 24 rows span y 345 to
			// −345.
			go.transform.position = owner.position + new Vector3 (-576 + slot % 10 * 128, 345 - slot / 10 * 30, 0);
		}
		return go;
	}
}

/// <summary>
/// What the scenes' animations did: after its length it puts its Animator in a state, or sends an
/// animation event to the object's scripts. Like UI animations, it runs on unscaled time.
/// </summary>
public class AnimationPlayer : MonoBehaviour
{
	public float length;
	public string state;
	public string animationEvent;
	public float played;

	/// <summary>
	/// Returns itself so the builders can chain it after AddComponent.
	/// </summary>
	public AnimationPlayer Set (float length, string state, string animationEvent)
	{
		this.length = length;
		this.state = state;
		this.animationEvent = animationEvent;
		return this;
	}

	private void Update ()
	{
		// Once played reaches length the player is spent. A length of 0 fires nothing, since
		// played starts at 0.
		if (played >= length)
			return;
		played += Time.unscaledDeltaTime;
		// With length 1.5 and frames of 0.5 seconds, played reads 0.5, 1.0, then 1.5, and the
		// state or event fires on the third frame only.
		if (played < length)
			return;
		// A state needs an Animator on the object; the Counter and SplashScreen builders add one.
		if (state != null)
			GetComponent<Animator> ().Play (state);
		if (animationEvent != null)
			gameObject.SendMessage (animationEvent);
	}
}
