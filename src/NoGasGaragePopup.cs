/*
 * Tells the player they have run out of gas in the garage. Initialize waits for the end of the
 * first frame before it sets the texts. OK or a "ScriptsHolder" click closes the popup. Refill
 * calls GasManager.Refill and leaves the popup open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NoGasGaragePopup : GenericPopup 
{
	public Text infoText, okLabel,refill;
	
	public override void Start()
	{
		base.Start();
		StartCoroutine(Initialize());
	}

	
	private IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();
		infoText.text = textManager.GetText("noGas");
		okLabel.text = textManager.GetText("ok");
		refill.text = textManager.GetText("refill");
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.OkButton_NoGasGarage_Popup.ToString() || button.name == "ScriptsHolder")
		{
			ClosePopup();
		}


		if(button.name == AllButtons.Refill_NoGasGarage_Popup.ToString() )
		{
			GasManager.Refill();
		}
	}


}
