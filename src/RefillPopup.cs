/*
 * Asks the player to confirm buying a gas refill. The static amount must be set before Start runs.
 * The shown price is amount times 100, so an amount of 3 shows 300. Yes calls GasManager.BuyAmount
 * and closes. The video button appears only when ad flag 8 is on; clicking it shows ad 8 and keeps
 * the popup open. Any other click closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefillPopup : GenericPopup 
{
	public Text infoText, yesLabel, noLabel;

	public static int amount;
	public GameObject videoBtn;
	public override void Start()
	{
		base.Start();

		string info = textManager.GetText("confirmRfill");
		// This price is only shown in the text; BuyAmount receives just the amount.
		int price = amount*100;

		info = info.Replace("%X%", GeneralFunctions.ColoredText(amount, "green"));
		info = info.Replace("%Y%", GeneralFunctions.ColoredText(price, "yellow"));

		infoText.text = info;

		yesLabel.text = textManager.GetText("yes");
		noLabel.text = textManager.GetText("no");

		if(Billing.billing!=null && Billing.billing.getAdFlag(8))
		{
			videoBtn.SetActive(true);
		}else{
			videoBtn.SetActive(false);
		}
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.Yes_RefillPopup.ToString())
		{
			GasManager.BuyAmount(amount);
			ClosePopup();
		}
		else if(button.name == AllButtons.VideoPopup.ToString()){
			Billing.billing.tempPopup = this;
			Billing.billing.showAD(8);
		}
		else
		{
			ClosePopup();
		}
	}
}
