/*
 * Tells the player they have too few coins, offering back, shop and, in some cases, a video. The
 * static price must be set before the popup starts, because Initialize reads it into the message
 * one frame later. The video button is shown only when Billing exists, ad flag 8 is on and the gas
 * point count is zero or below. Choosing the video hands this popup to Billing and shows ad 8
 * without closing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NoMoneyGaragePopup : GenericPopup 
{
	public static int price;
	public Text labelText, backBtnLabel, shopBtnLabel;
	public GameObject videoBtn;
	public override void Start()
	{
		base.Start();
		
		StartCoroutine(Initialize());
		if(Billing.billing!=null && Billing.billing.getAdFlag(8)&& GameManager.Instance.GetGameStatus().savedProperties.gasPointsOwned <=0 )
		{
			videoBtn.SetActive(true);
		}else{
			videoBtn.SetActive(false);
		}
		// The pay canvas is asked for view 6 on every start, whatever the video button state.
		PayCanvas.payCanvas.setPayCanvasShow (6);
	}

	
	private IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();

		string noMoneytext = textManager.GetText("noMoney");
		// %X% becomes the price in red and %Y% the current coins in yellow; with price 500, for
		// example, %X% shows "500" plus the localized word for coins.
		string priceString = GeneralFunctions.ColoredText(price + " " + textManager.GetText("coins"), "red");
		noMoneytext = noMoneytext.Replace("%X%", priceString);

		string moneyString = GameManager.Instance.GetGameStatus().savedProperties.coins + " " + textManager.GetText("coins");
		moneyString = GeneralFunctions.ColoredText(moneyString, "yellow");
		noMoneytext = noMoneytext.Replace("%Y%", moneyString);
		
		labelText.text = noMoneytext;
		backBtnLabel.text = textManager.GetText("back");
		shopBtnLabel.text = textManager.GetText("shop");
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.Back_NoMoneyGarage_Popup.ToString() || button.name == "ScriptsHolder")
		{
			ClosePopup();
		}
		
		if(button.name == AllButtons.Shop_NoMoneyGarage_Popup.ToString() )
		{
			// The shop scene loads while the popup itself stays open.
			loader.LoadNewScene(SceneNames.Shop, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
		}
		if(button.name == AllButtons.Video_Popup.ToString()){
			Billing.billing.tempPopup = this;
			Billing.billing.showAD(8);
		}
	}
}
