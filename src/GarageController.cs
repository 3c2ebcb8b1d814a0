/*
 * Runs the garage screen: it sets the shield to the armour's maximum, decides whether to show and
 * push the one-key upgrade offer, and fills in buttons and labels after the first frame. Clicks
 * buy upgrades, start a level, refill gas or change scene. Purchases go through AddAnUpgrade,
 * which raises a level by reference, charges from a price table, submits achievements, saves, and
 * refreshes the buttons and the displayed car. When coins run short, CheckMoney either starts a
 * Billing payment or opens the no-money popup, depending on static Billing flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class GarageController : GenericInterfaceController
{
	public ThreeStateUpgradeButon[] upgradeButtons;
	public CarHandlerGarage car;
	
	public BannerController banner;
	public Text playLabel;
	public Button repairButton;
	
	public override void Start ()
	{
		base.Start();

		StartCoroutine(Initialize());
		// This runs before the Initialize coroutine, so the shield is refilled to the armour's
		// maximum every time the garage opens.
		savedProperties.shield = GetMaxAmountOfShield();

		int arm = savedProperties.currentArmor [savedProperties.currentCar];
		int wp = savedProperties.currentWeapon [savedProperties.currentCar];
		// The offer stays while either the armour or the weapon of the current car is below level
		// 2. The automatic prompt is guarded by Billing.pushedOneKey, which is set before the
		// prompt so later visits skip it.
		if ((arm < 2) || (wp < 2)) {
			GameObject btn = GameObject.Find("OneKey");
			btn.SetActive(true);
			if(Billing.YOUKU){	//push
				if(Billing.youKuPush && !Billing.pushedOneKey){
				Billing.pushedOneKey = true;
				GameObject holder = GameObject.Find("ScriptsHolder");
				Billing _script = holder.GetComponent<Billing>();
				_script.showBillC(Billing.MAN_JI);
				}
			}else if(Billing.CMCC || Billing.UNICOM){
				if(Billing.uopen && !Billing.pushedOneKey){
				Billing.pushedOneKey = true;
				GameObject holder = GameObject.Find("ScriptsHolder");
				Billing _script = holder.GetComponent<Billing>();
				_script.showBillC(Billing.MAN_JI);
				}
			}
		}else{
			GameObject btn = GameObject.Find("OneKey");
			if(btn)
			btn.SetActive(false);
		}
		//5000
		if(Billing.uopen && Billing.gameBackPush5000){
			Billing.gameBackPush5000 = false;
			GameObject holder = GameObject.Find("ScriptsHolder");
			if(holder){
				Billing _script = holder.GetComponent<Billing>();
				if(_script)
				{
					_script.pay(Billing.COIN5000_1);
				}
			}
		}
		Debug.Log(""+arm+" "+wp);
		if(Billing.billing!=null)
		Billing.billing.showAD(0,3);
		if(Billing.billing!=null)
		Billing.billing.showAD(4);
	}

	private IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();

		InitializeThreeStateButtons();
		InitializeLabels();
		Rate(ScreenNames.Garage);

		// Coins held and coins spent are added together, so spending does not lower the total
		// checked against 50000.
		if (savedProperties.coins + savedProperties.totalCoinsSpend > 50000)
		{
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.Earn50000Coins);
		}
	}

	private void Rate(ScreenNames s){
		Debug.Log("rated: " + GameManager.Instance.GetGameStatus().savedProperties.rated);
		if (!savedProperties.rated)
		{
			Debug.Log(savedProperties.levelsDone + " > " + savedProperties.levelToRate);
			// The test is strictly greater. With levelToRate 5, the popup first appears once 6
			// levels are done, and levelToRate then becomes 16, so it comes back every ten levels
			// while rated is false.
			if (savedProperties.levelsDone > savedProperties.levelToRate)
			{
				savedProperties.levelToRate = savedProperties.levelsDone + 10;
				loader.LoadPopup(PopupNames.Rate_Popup, gameObject);
			}
			
		}
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name.StartsWith("Armor"))
		{
			// The current car's armour entry is passed by reference so AddAnUpgrade can raise it
			// in place. The one-key button is hidden once both levels reach 2.
			AddAnUpgrade(Enums.armorPrices, ref savedProperties.currentArmor[savedProperties.currentCar]);
			if (savedProperties.currentArmor [savedProperties.currentCar] >= 2 && savedProperties.currentWeapon [savedProperties.currentCar] >= 2) {
				GameObject btn = GameObject.Find("OneKey");
				if(btn)
				btn.SetActive(false);
			}
		}
		if (button.name.StartsWith("Weapon"))
		{
			AddAnUpgrade(Enums.weaponPrices, ref savedProperties.currentWeapon[savedProperties.currentCar]);
			car.ActivateCurrentUpgrades();		
			if (savedProperties.currentArmor [savedProperties.currentCar] >= 2 && savedProperties.currentWeapon [savedProperties.currentCar] >= 2) {
				GameObject btn = GameObject.Find("OneKey");
				if(btn)
				btn.SetActive(false);
			}
		}
		if (button.name == AllButtons.Play_Garage.ToString())
		{
			if (savedProperties.gasPointsOwned <= 0)
			{
				// youBa is compared with today's date, built by joining year, month and day
				// without padding. When they match, play goes on with no gas.
				if (!GameManager.Instance.GetGameStatus().savedProperties.youBa.Equals(System.DateTime.Now.Year+""+System.DateTime.Now.Month+""+System.DateTime.Now.Day))
			{
				loader.LoadPopup(PopupNames.NoGas_Popup, gameObject);
				return;
			}
			}
			// On the first two levels, with Billing.uopen set, a coin payment is started, and the
			// scene load still goes ahead right after it.
			if(savedProperties.currentLevel<=2 && Billing.uopen){
			GameObject holder = GameObject.Find("ScriptsHolder");
			if(holder){
				Billing _script = holder.GetComponent<Billing>();
				if(_script)
				{
					_script.pay(Billing.COIN5000_1);
				}
			}
				
			}
			GameManager.Instance.GetSoundManager().FadeOutLoop(); 
			LoadNewScene(SceneNames.Game, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
			
		}
		if (button.name == AllButtons.ShopBtn_Banner.ToString())
		{
			LoadNewScene(SceneNames.Shop, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
		}
		// A click reported under the ScriptsHolder's name is handled like the back button.
		if (button.name == AllButtons.Back_Banner.ToString() || button.name == "ScriptsHolder")
		{
			LoadNewScene(SceneNames.LevelSelect, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
		}
		if (button.name == AllButtons.RefillBtn_Banner.ToString() || button.name == AllButtons.RefillPlus_Banner.ToString())
		{
			GasManager.Refill();
		}
		Debug.Log(button.name);
		// The one-key button only opens the offer; OneKey below performs the upgrade itself.
		if (button.name == "OneKey") {
						GameObject holder = GameObject.Find ("ScriptsHolder");
						Billing _script = holder.GetComponent<Billing> ();
						_script.showBillC (Billing.MAN_JI);
				}
	}
	/// <summary>
	/// Grants both armour and weapon upgrades for free. It resets both levels to 0, then runs
	/// AddAnUpgrade twice for each with all-zero price tables, taking each level from 0 to 1 to 2
	/// at price 0. Achievements and saving still happen, as long as coins are not negative.
	/// </summary>
	public	void OneKey(){
		GameObject btn = GameObject.Find("OneKey");
		if(btn)
			btn.SetActive(false);
		savedProperties.currentArmor [savedProperties.currentCar] = 0;
		savedProperties.currentWeapon [savedProperties.currentCar] = 0;
		int[,] tmpWeapon = new int[3,2] { { 0, 0 }, { 0, 0 }, { 0, 0 } };
		int[,] tmpArmor = new int[3,2] { { 0, 0 }, { 0, 0 }, { 0, 0 } };
		AddAnUpgrade(tmpArmor, ref savedProperties.currentArmor[savedProperties.currentCar]);
		AddAnUpgrade (tmpArmor, ref savedProperties.currentArmor [savedProperties.currentCar]);
		AddAnUpgrade(tmpWeapon, ref savedProperties.currentWeapon[savedProperties.currentCar]);
		car.ActivateCurrentUpgrades();
		AddAnUpgrade(tmpWeapon, ref savedProperties.currentWeapon[savedProperties.currentCar]);
		car.ActivateCurrentUpgrades();
	}
	
	private void InitializeThreeStateButtons()
	{
		// Buttons 0 and 1 are weapon levels 1 and 2, and buttons 2 and 3 are armour levels 1 and
		// 2. Each button gets its slot index and the car's current level.
		upgradeButtons[0].Initialize(0, gameStatus.currentWeapon);
		upgradeButtons[1].Initialize(1, gameStatus.currentWeapon);
		
		upgradeButtons[2].Initialize(0, gameStatus.currentArmor);
		upgradeButtons[3].Initialize(1, gameStatus.currentArmor);
	}

	private void InitializeLabels()
	{
				
		IMultilanguage translating = GameManager.Instance.GetTextmanager();
		string weaponText = translating.GetText("weapon");
		string armorText = translating.GetText("armor");
		upgradeButtons[0].transform.GetChild(0).GetComponent<Text>().text = weaponText + " 1 - " + Enums.weaponPrices[savedProperties.currentCar, 0];
		upgradeButtons[1].transform.GetChild(0).GetComponent<Text>().text = weaponText + " 2 - " + Enums.weaponPrices[savedProperties.currentCar, 1];
		upgradeButtons[2].transform.GetChild(0).GetComponent<Text>().text = armorText + " 1 - " + Enums.armorPrices[savedProperties.currentCar, 0];
		upgradeButtons[3].transform.GetChild(0).GetComponent<Text>().text = armorText + " 2 - " + Enums.armorPrices[savedProperties.currentCar, 1];
		playLabel.text = translating.GetText("play");
		repairButton.transform.GetChild(0).GetComponent<Text>().text = translating.GetText("repair");
		// Repair is offered only when something is missing. With armour 1 the maximum shield is
		// 50, so shield 49 or health 99 enables it. With no armour the maximum is 0, so only
		// health can enable it.
		repairButton.interactable = savedProperties.health <= 99 || savedProperties.shield <= (GetMaxAmountOfShield() - 1);
	}

	private void AddAnUpgrade(int[,] prices, ref int upgrade)
	{
		// The current level is the column, so a purchase from level 0 uses column 0 and then
		// raises the level to 1.
		int price = prices[savedProperties.currentCar, upgrade];
		if (!CheckMoney(price))
		{
			return;
		}
		int armorBefore = gameStatus.currentArmor;
		savedProperties.coins -= price;
		upgrade++;
		savedProperties.totalCoinsSpend += price;
		// totalCoinsSpend only grows here, so the achievement is submitted again on every purchase
		// past the threshold.
		if (savedProperties.totalCoinsSpend >= 14000){
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.Spend14000Coins);
		}

		// An armour purchase is told from a weapon purchase by the armour level having changed.
		if (gameStatus.currentArmor != armorBefore)
		{
			savedProperties.shield = GetMaxAmountOfShield();
			GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/ROBOTIC Mech Movement 02 Leg + Footstep (stereo)", false);
		}
		else
		{
			GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/ROBOTIC Mech Movement 03 Leg (stereo)", false);
		}
		// A sum of 4 means both upgrades are at level 2 on the current car; 12 below means the
		// same on all three cars.
		if(gameStatus.currentArmor + gameStatus.currentWeapon == 4){
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.AllUpgradesForOneCar);
		}
		int total = 0;
		for(int i = 0;i < 3;i++){
			total+=savedProperties.currentArmor[i];
			total+=savedProperties.currentWeapon[i];
		}
		if(total == 12){
			GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.AllUpgradesForAllCars);
		}

		gameStatus.SaveGameStatus();
		InitializeThreeStateButtons();
		car.ActivateCurrentUpgrades();
	}

	/// <summary>
	/// Returns false whenever coins are short, even when a payment is started, so the purchase is
	/// not completed by this call.
	/// </summary>
	private bool CheckMoney(int price)
	{
		if (savedProperties.coins < price)
		{
			if (Billing.YOUKU){
				if (Billing.youKuPush)
				{
					GameObject holder = GameObject.Find("ScriptsHolder");
					Billing _script = holder.GetComponent<Billing>();
				_script.pay(Billing.COIN5000_1);	
				}else{
			NoMoneyGaragePopup.price = price;
			LoadPopup(PopupNames.NoMoneyGarage_Popup);
				}
			}else if(Billing.CMCC || Billing.UNICOM){
			if (Billing.uopen)
				{
					GameObject holder = GameObject.Find("ScriptsHolder");
					Billing _script = holder.GetComponent<Billing>();
				_script.pay(Billing.COIN5000_1);	
				}else{
					NoMoneyGaragePopup.price = price;
					LoadPopup(PopupNames.NoMoneyGarage_Popup);
				}
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Armour level 0 gives no shield, level 1 gives 50 and level 2 gives 100.
	/// </summary>
	private int GetMaxAmountOfShield()
	{
		if (gameStatus.currentArmor == 1)
		{
			return 50;
		}
		else if (gameStatus.currentArmor == 2)
		{
			return 100;
		}
		return 0;
	}
}
