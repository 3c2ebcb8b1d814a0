/*
 * Drives the in-game HUD. It finds the player's car, records each indicator's starting x position
 * as the full value, and subscribes to car and GenericCar events. The life, shield and cooldown
 * indicators then slide in proportion to values on a 0 to 100 scale. It also opens the pause popup
 * from the pause button or when the app is paused, disables player input until EnableButtons
 * restores it, and removes its event handlers in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class InGameInterfaceController : GenericInterfaceController
{
	public RectTransform cooldownIndicator;
	public RectTransform secondCooldownIndicator;
	public GameObject secondCooldownObject;

	public RectTransform lifeIndicator;
	private RectTransform shieldIndicator;
	public GameObject secondFireButton;

	private bool viewInterface = false;

	private GenericCar playerController;
	
	private float tempLifePosX;
	private float tempShieldPosX;
	private float tempCooldownPosX;
	private float tempSecondCooldownPosX;

	public override void Start()
	{
		base.Start();
		Billing.billing.showAD(0,4);
		StartCoroutine(InitializeInGameInterfaceController());
	}

	private IEnumerator InitializeInGameInterfaceController()
	{
		// Looks first for the car named after the saved car index, then for the first of MainCar0
		// to MainCar2 that exists.
		GameObject playerGo = GameObject.Find("MainCar" + savedProperties.currentCar);
		if (playerGo == null){
			for(int i = 0;i < 3;i ++){
				playerGo = GameObject.Find( "MainCar"+i);
				if(playerGo)break;
			}
		}
		if (playerGo == null)
		{
			Debug.Log("acuma sigur nu-i nici o masina in scena");
			Debug.Break();
		}
		shieldIndicator = GameObject.Find("ShieldIndicator").GetComponent<RectTransform>();

		// These positions are read before any update, so each indicator's scene placement stands
		// for a value of 100.
		tempLifePosX = lifeIndicator.anchoredPosition.x;
		tempShieldPosX = shieldIndicator.anchoredPosition.x;
		tempCooldownPosX = cooldownIndicator.anchoredPosition.x;
		tempSecondCooldownPosX = secondCooldownIndicator.anchoredPosition.x;
		playerController = playerGo.GetComponent<GenericCar>();
		// Polls once per frame until the car's GenericCar component can be found.
		while (playerController == null)
		{
			playerController = playerGo.GetComponent<GenericCar>();
			yield return null;
		}
		// Without armour the shield indicator is hidden and never subscribed. Below weapon level
		// 2, the second fire button is greyed out and made non-interactive, and its cooldown parts
		// are hidden.
		if (gameStatus.currentArmor == 0)
		{
			shieldIndicator.gameObject.SetActive(false);
		}
		else
		{
			ChangeShieldIndicator(savedProperties.shield);
			GenericCar.onShieldChanged += ChangeShieldIndicator;
		}
	
		if (gameStatus.currentWeapon < 2)
		{
			secondFireButton.GetComponent<Button>().interactable = false;
			secondFireButton.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
			secondFireButton.transform.GetChild(0).GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
			secondCooldownObject.SetActive(false);
			secondCooldownIndicator.gameObject.SetActive(false);
		}
		else
		{
			playerController.onSecondCooldownChanged += ChangeSecondCooldownIndicator;
		}
		ChangeLifeIndicator(savedProperties.health);

		playerController.onCooldownChanged += ChangeCooldownIndicator;
		GenericCar.onLifeChanged += ChangeLifeIndicator;
	}

	private void ChangeCooldownIndicator(float cooldown)
	{
		
		// Only the main cooldown is capped at 100. With a stored x of 200, a cooldown of 50 places
		// the bar at 100.
		if(cooldown > 100.0f){
			cooldown = 100;
		}
		float pos = tempCooldownPosX* cooldown / 100;
		cooldownIndicator.anchoredPosition = new Vector2(pos, cooldownIndicator.anchoredPosition.y);
	}

	private void ChangeSecondCooldownIndicator(float cooldown)
	{
		float pos = tempSecondCooldownPosX* cooldown / 100;
		secondCooldownIndicator.anchoredPosition = new Vector2(pos, secondCooldownIndicator.anchoredPosition.y);
	}

	private void ChangeLifeIndicator(float currentLife)
	{
		// Scales the stored full position: 200 times life 25 over 100 gives 50.
		float pos = tempLifePosX* currentLife / 100;
		lifeIndicator.anchoredPosition = new Vector2(pos, lifeIndicator.anchoredPosition.y);
	}

	private void ChangeShieldIndicator(float currentShield)
	{
		float pos = tempShieldPosX* currentShield / 100;
		shieldIndicator.anchoredPosition = new Vector2(pos, shieldIndicator.anchoredPosition.y);
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.PauseButton_InGameInterface.ToString())
		{
			Debug.Log(button);
			PausedGame();
		}

	}


	private void OnApplicationPause(bool pauseStatus)
	{
		if (AssetsLoaderManager.isLoading)
		{
			return;
		}

		// Going to the background while not already paused opens the pause popup. Any other
		// change, including returning, sets timeScale to 0 again if the level is paused.
		if (pauseStatus && !LevelController.paused)
		{
			PausedGame();
		}
		else
		{
			StartCoroutine(Freeze());
		}
	}

	private IEnumerator Freeze()
	{
		if (LevelController.paused)
		{
			Time.timeScale = 0;
		}
		yield return new WaitForEndOfFrame();
	}

	private void PausedGame()
	{
		LoadPopup(PopupNames.Pause_Popup);
		LevelController.Instance.PauseGame();
		// Records that this controller disabled input, so EnableButtons knows to give it back.
		viewInterface = true;
		LevelController.Instance.GetPlayerInputController().DisableInterface();

	}
	
	public override void EnableButtons()
	{
		if (viewInterface)
		{
			LevelController.Instance.GetPlayerInputController().EnableInterface();
			viewInterface = false;
		}
		base.EnableButtons();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Removing a handler that was never added is allowed for C# events, so unsubscribing all
		// four is harmless when some subscriptions were skipped.
		GenericCar.onLifeChanged -= ChangeLifeIndicator;
		playerController.onCooldownChanged -= ChangeCooldownIndicator;
		GenericCar.onShieldChanged -= ChangeShieldIndicator;
		playerController.onSecondCooldownChanged -= ChangeSecondCooldownIndicator;
	}
}
