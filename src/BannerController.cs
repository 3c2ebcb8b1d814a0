/*
 * Fills a top banner's labels with localized shop and refill text and a scene title, then keeps
 * the coin count current. Setup waits one frame in a coroutine, and the instantiated flag holds
 * back the per-step coin refresh until the saved-data reference is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BannerController : MonoBehaviour
{
	public GameObject			shopButton;
	public GameObject			refillButton;
	public Text 				moneyLabel;
	public Text 				screenTitle;
	public Text					shopLabel;
	public Text					refillLabel;
	private IMultilanguage		textManager;
	private SavedProperties		savedProperties;
	private bool				instantiated;

	private void Start ()
	{
		StartCoroutine(Instantiate());
	}

	IEnumerator Instantiate()
	{
		yield return new WaitForEndOfFrame();

		textManager			= GameManager.Instance.GetTextmanager();
		savedProperties		= GameManager.Instance.GetGameStatus().savedProperties;

		shopLabel.text		= textManager.GetText("shop");
		refillLabel.text	= textManager.GetText("refill");
		
		if (Application.loadedLevelName == SceneNames.Shop.ToString()) // if shop scene, disable shop button
			shopButton.SetActive(false);

		// The title key is the loaded scene name with "_Scene" appended.
		screenTitle.text	= textManager.GetText(Application.loadedLevelName + "_Scene");

		instantiated		= true;
	}
	
	public void FixedUpdate ()
	{
		if (!instantiated)
			return;

		moneyLabel.text		= savedProperties.coins.ToString();
	}
}
