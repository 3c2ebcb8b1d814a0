using System;
using UnityEngine;

/// <summary>
/// The gas tank holds 5 units, and a unit costs 100 coins.
/// </summary>
public class GasManager
{
	private const int tankSize = 5;
	private const int pricePerUnit = 100;

	/// <summary>
	/// Offers to fill what the tank lacks.
	/// </summary>
	public static void Refill ()
	{
		RefillPopup.amount = tankSize - GameManager.Instance.GetGameStatus ().savedProperties.gasPointsOwned;
		GameManager.Instance.GetAssetLoader ().LoadPopup (PopupNames.Refill_Popup, TopInterface ());
	}

	/// <summary>
	/// Pays for the gas, or opens the no-money popup when the coins are short.
	/// </summary>
	public static void BuyAmount (int amount)
	{
		GameStatus gameStatus = GameManager.Instance.GetGameStatus ();
		int price = amount * pricePerUnit;
		if (gameStatus.savedProperties.coins < price) {
			NoMoneyGaragePopup.price = price;
			GameManager.Instance.GetAssetLoader ().LoadPopup (PopupNames.NoMoneyGarage_Popup, TopInterface ());
			return;
		}
		gameStatus.savedProperties.coins -= price;
		gameStatus.savedProperties.gasPointsOwned += amount;
		gameStatus.SaveGameStatus ();
	}

	/// <summary>
	/// A level start uses one unit, none while the YouBa pack covers today.
	/// </summary>
	public static void Spend ()
	{
		GameStatus gameStatus = GameManager.Instance.GetGameStatus ();
		if (gameStatus.savedProperties.youBa.Equals (DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day)) {
			return;
		}
		gameStatus.savedProperties.gasPointsOwned--;
		gameStatus.SaveGameStatus ();
	}

	/// <summary>
	/// The interface the player sees: popups are added on top of the canvas, so the last one.
	/// </summary>
	private static GameObject TopInterface ()
	{
		Interactable[] interfaces = GameManager.Instance.GetCanvas ().GetComponentsInChildren<Interactable> ();
		return interfaces [interfaces.Length - 1].gameObject;
	}
}
