/*
 * Drives the level-select screen for three worlds of ten levels each. Initialize totals stars and
 * submits star achievements, labels every world and level button, opens levels up to saved
 * progress and may push a once-a-day purchase offer. The chosen world is kept in
 * savedProperties.currentCar, which SelectWorld uses to show that world's levels, the locker panel
 * and the highlighted world button, while clicks are routed by button name.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectController : GenericInterfaceController
{
	private int currentWorld = -1;
	public Sprite						worldNormalSprite;
	public Sprite						worldDisabledSprite;
	public Sprite						lvlDisabledSprite;
	public WorldLocker					locker;
	public Transform[]					levels;
	public Transform					worlds;
	private bool[]						worldsUnlocked = new bool[] { true, false, false };
	/// <summary>
	/// Static so WorldLocker can read the per-world totals; filled by CountingStars.
	/// </summary>
	public static int[]					starsOnEachWorld;
	private static int					totalWorlds = 3;
	private static int					levelsPerWorld = 10;

	public override void Start ()
	{
		base.Start();
		Initialize();

		Billing.billing.showAD (0, 2);

		if (Billing.billing!=null)
			Billing.billing.showAD(3);
	}

	private void Initialize ()
	{
		worldsUnlocked[1] = savedProperties.world2Unlocked;
		worldsUnlocked[2] = savedProperties.world3Unlocked;

		// currentCar serves as the selected world index here, so values past the last world are
		// pulled back to index 2.
		if (savedProperties.currentCar >= 3)
			savedProperties.currentCar = 2;
		
		// Must run before the loop, which reads starsOnEachWorld and calls CheckIfWorldIsLocked.
		CountingStars();

		// init levels
		IMultilanguage textManager = GameManager.Instance.GetTextmanager();
		Debug.Log("totalWorlds=" + totalWorlds);
		for (int w = 0; w < totalWorlds; w++)
		{
			// init world name
			worlds.GetChild(w).GetChild(0).GetComponent<Text>().text = textManager.GetText("world") + " " + (w + 1);
			worlds.GetChild(w).GetChild(1).GetComponent<Text>().text = starsOnEachWorld[w].ToString();

			levels[w].gameObject.SetActive(false);

			bool starLocked = CheckIfWorldIsLocked(w);
			Debug.Log("starLocked=" + starLocked + " " + w);
			
			// Counts the levels finished inside world w from the global count: levelsDone 13 gives
			// 3 for world 1 and -7 for world 2.
			int levelsDoneInThisWorld = savedProperties.levelsDone - w * levelsPerWorld;
			Debug.Log("levelsDoneInThisWorld=" + levelsDoneInThisWorld + " " + w);

			// An unlocked world gets at least w * 10 here, which for world 1 or 2 is ten or more,
			// so every level there counts as done.
			if (worldsUnlocked[w])
				levelsDoneInThisWorld = Mathf.Max(levelsDoneInThisWorld, w * levelsPerWorld);
				
			for (int i = 0; i < levelsPerWorld; i++)
			{
				levels[w].GetChild(i).GetChild(0).GetComponent<Text>().text = (i + 1).ToString();

				// Stars are stored flat, ten per world, so level i of world w is at index i + 10w;
				// star icons one to three are the button's children 1 to 3.
				byte stars = savedProperties.starsOnEachLevel[i + (levelsPerWorld * w)];

				levels[w].GetChild(i).GetChild(1).gameObject.SetActive(stars > 0);
				levels[w].GetChild(i).GetChild(2).gameObject.SetActive(stars > 1);
				levels[w].GetChild(i).GetChild(3).gameObject.SetActive(stars > 2);

				// Finished levels keep their scene setup; the first unfinished level gets the
				// highlighted sprite and is clickable unless the world is star-locked, and later
				// levels are disabled with lvlDisabledSprite.
				if (i < levelsDoneInThisWorld)
				{ }
				else 
				if (i == levelsDoneInThisWorld)
				{
					levels[w].GetChild(i).GetComponent<Button>().image.sprite = levels[w].GetChild(i).GetComponent<Button>().spriteState.highlightedSprite;
					levels[w].GetChild(i).GetComponent<Button>().interactable = !starLocked;
				}
				else
				{
					// SpriteState is a struct, so the copy is changed and assigned back for the
					// button to see it.
					SpriteState ss = levels[w].GetChild(i).GetComponent<Button>().spriteState;
					ss.disabledSprite = lvlDisabledSprite;
					levels[w].GetChild(i).GetComponent<Button>().spriteState = ss;

					levels[w].GetChild(i).GetComponent<Button>().interactable = false;
				}
			}
		}

		SelectWorld(savedProperties.currentCar);

		// The offer is pushed only while XIAN_SHI has not been bought, and only when the stored
		// day stamp differs from today's year, month and day or gameCompletedPushXianShi forces
		// it; the flag is cleared and the stamp rewritten before showing it.
		if (Billing.uopen)
		if (gameStatus.savedProperties.billBuyed[Billing.XIAN_SHI] <= 0) {


			if (Billing.gameCompletedPushXianShi ||
			    !gameStatus.savedProperties.pushXianShi.Equals(
				    "" + System.DateTime.Now.Year
				    + "" + System.DateTime.Now.Month
				    + "" + System.DateTime.Now.Day)) {

				if (Billing.gameCompletedPushXianShi)
					Billing.gameCompletedPushXianShi = false;

				gameStatus.savedProperties.pushXianShi =
					"" + System.DateTime.Now.Year
					+ "" + System.DateTime.Now.Month
					+ "" + System.DateTime.Now.Day;

				GameObject sh = GameObject.Find ("ScriptsHolder"); 
				Billing b = sh.GetComponent<Billing> ();
				
				b.showBillC (Billing.XIAN_SHI);
			}
		}
	}

	private void EnableButtons (GameObject go)
	{
		base.EnableButtons();
	}

	public override void PerformClickActions(GameObject button)
	{
		// select world
		if (button.name.StartsWith("World"))
		{
			// World buttons are named "World" plus a one-based number, so "World2" selects index
			// 1.
			int index = int.Parse(button.name.Substring(5)) - 1;
			SelectWorld(index);
		}
		
		//select level
		if (button.name.StartsWith("Level"))
		{
			// The number after "Level" is used as is, so "Level4" in world index 1 sets
			// currentLevel to 14 before the garage loads.
			int index		= int.Parse(button.name.Substring(5));
			savedProperties.currentLevel	= savedProperties.currentCar * levelsPerWorld + index;
			LoadNewScene(SceneNames.Garage, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
		}

		if (button.name == AllButtons.UnlockBtn_LevelSelect.ToString())
		{

		}

		if (button.name == AllButtons.Back_Banner.ToString() || button.name == "ScriptsHolder")
			LoadNewScene(SceneNames.TitleScreen, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());

		if (button.name == AllButtons.RefillBtn_Banner.ToString() || 
			button.name == AllButtons.RefillPlus_Banner.ToString())
			GasManager.Refill();
		
		if (button.name == AllButtons.ShopBtn_Banner.ToString())
			LoadNewScene(SceneNames.Shop, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
	}

	private void SelectWorld (int selectedWorld = 0)
	{
		currentWorld = selectedWorld;
		
		UpdateButtons();

		// Written before RefreshWorldButtons, which reads currentCar to choose the highlighted
		// button.
		savedProperties.currentCar	= currentWorld;

		// The locker panel shows only over a locked world.
		if (CheckIfWorldIsLocked(currentWorld))
			locker.Initialize(currentWorld);
		
		else
			locker.gameObject.SetActive(false);
		
		RefreshWorldButtons();
	}

	private void RefreshWorldButtons ()
	{
		// highlight the chosen world button
		for (int i = 0; i < totalWorlds; i++)
		{
			// disabled world
			if (savedProperties.currentCar != i)
			{
				worlds.GetChild(i).GetComponent<Button>().image.sprite = worldDisabledSprite;
				worlds.GetChild(i).GetChild(0).GetComponent<Text>().color = Color.white;
				worlds.GetChild(i).GetChild(1).GetComponent<Text>().color = Color.white;
			}
			// enabled world
			else
			{
				worlds.GetChild(i).GetComponent<Button>().image.sprite = worldNormalSprite;
				worlds.GetChild(i).GetChild(0).GetComponent<Text>().color = ThreeStateUpgradeButon.textColor;
				worlds.GetChild(i).GetChild(1).GetComponent<Text>().color = ThreeStateUpgradeButon.textColor;
			}
		}
	}

	private void UpdateButtons ()
	{
		// show/hide levels councered to chosen world
		for (int i = 0; i < totalWorlds; i++)
			levels[i].gameObject.SetActive(i == currentWorld);
	}

	private void CountingStars ()
	{
		// Totals are rebuilt on each call; 30 means ten levels at three stars.
		starsOnEachWorld = new int[totalWorlds];
		
		int numOfPerfectLevels = 0;
		int numOfPerfectWorlds = 0;
		
		// foreach world
		for (int i = 0; i < totalWorlds; i++)
		{
			// foreach level in world
			for (int j = 0; j < levelsPerWorld; j++)
			{
				starsOnEachWorld[i] += savedProperties.starsOnEachLevel[i * levelsPerWorld + j];
				if (savedProperties.starsOnEachLevel[i * levelsPerWorld + j] == 3)
				{
					numOfPerfectLevels++;
				}
			}
			
			if (starsOnEachWorld[i] == 30)
			{
				GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.FinishOneWorldWith30Stars);
				numOfPerfectWorlds++;
			}
			
		}


		// All three worlds at 30 stars earn CollectAllStars, and ten or more three-star levels
		// across all worlds earn the other achievement; these are submitted again on every call.
		if (numOfPerfectWorlds == 3)
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.CollectAllStars);
		
		
		if (numOfPerfectLevels >= 10)
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.Finish10LevelsWith3Stars);
		
	}

	private bool CheckIfWorldIsLocked (int currentWorld)
	{
		bool locked		= false;

		// World 0 is never locked; a later world is locked while the world before it has under 30
		// stars and its own unlock flag is clear, as with 27 stars in world 0 and no world2 flag.
		locked			= (currentWorld > 0 && starsOnEachWorld[currentWorld - 1] < levelsPerWorld * 3);
		locked			= locked && !worldsUnlocked[currentWorld];
		
		return locked;
	}
}
