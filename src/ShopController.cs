/*
 * Drives the shop screen. Start sets the ad buttons from Billing.adFlag, localizes labels, finds
 * the Billing component on the ScriptsHolder object, and hides or relabels offers according to
 * static Billing flags and the saved unlock and purchase state. Clicks are routed by GameObject
 * name: offer buttons call Billing.pay with a fixed product number, buttons named Free plus a
 * number run social actions, and back returns to the static lastScreen. The static
 * FreeActionReward adds coins, saves and opens the buy confirmation popup through the static
 * instance set in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopController : GenericInterfaceController
{

	public Text restore;
	public Text ads;
	/// <summary>
	/// Assigned during Start; the static FreeActionReward reaches the screen through it.
	/// </summary>
	public static ShopController instance;
	public GameObject xinShouLiBao;
	private InApps inApps;
	private OtherFreeStuff otherFreeStuff;
	private Billing bill;
	public GameObject[] adButton;

	/// <summary>
	/// The integer values 0 to 4 serve both as the number after Free in button names and as the
	/// index into freeRewards.
	/// </summary>
	public enum FreeStuff
	{
		fbShare,
		like,
		tweet,
		follow,
		videoAd
	}

	/// <summary>
	/// Scene loaded by the back button; it starts as the title screen.
	/// </summary>
	public static SceneNames lastScreen = SceneNames.TitleScreen;

	/// <summary>
	/// Coins per FreeStuff value, indexed by the enum's integer, so it needs an entry for each of
	/// the five values.
	/// </summary>
	private static int[] freeRewards = { 300, 300, 300, 300, 300 };

	public override void Start ()
	{
		base.Start ();
		Initialize ();
		this.inApps = gameObject.GetComponent<InApps> ();
		if (!inApps) {
			Debug.LogError ("inapps");
		}
		otherFreeStuff = gameObject.GetComponent<OtherFreeStuff> ();
		RefreshFreeButtons ();
		instance = this;
		restore.text = textManager.GetText ("restore");
		ads.text = textManager.GetText ("removeAds");
		// Every click handler calls bill.pay, so this lookup must find ScriptsHolder with a
		// Billing component.
		GameObject bor = GameObject.Find ("ScriptsHolder");
		bill = bor.GetComponent<Billing> ();
		// Under Billing.YOUKU, offer labels and prices are rewritten and offers for worlds already
		// unlocked are hidden. The push offer is shown only while onceShopPushed is false, and
		// only when neither world is unlocked.
		if (Billing.YOUKU) {
			GameObject.Find ("YouBa").SetActive (false);
			GameObject.Find ("Icon3").SetActive (false);
			GameObject.Find ("Coins3").GetComponent<Text> ().text="油霸礼包";
			GameObject.Find ("Price3").GetComponent<Text>().text="6元";

			GameObject.Find ("Icon4").SetActive (false);
			GameObject.Find ("Coins4").GetComponent<Text> ().text = "解锁所有地图\n和\n战车";
			GameObject.Find ("Price4").GetComponent<Text> ().text = "398元";

			GameObject.Find ("Coins1").GetComponent<Text> ().text = "100金币";
			GameObject.Find ("Coins2").GetComponent<Text> ().text = "300金币";
						GameObject.Find ("Price5").GetComponent<Text> ().text = "198元";
			GameObject.Find ("Price6").GetComponent<Text>().text="98元";
			if (Billing.youKuPush && !Billing.onceShopPushed) {
				Billing.onceShopPushed=true;
				if(!gameStatus.savedProperties.world2Unlocked && !gameStatus.savedProperties.world3Unlocked)
				{
					bill.showBillC(Billing.CHANGWAN_X);
				}
			}
			// When both worlds are unlocked, the coins4 offer is hidden as well.
			if (gameStatus.savedProperties.world2Unlocked && gameStatus.savedProperties.world3Unlocked) {
				GameObject.Find ("gunrider.coins4").SetActive (false);
				GameObject.Find ("gunrider.world5").SetActive (false);
				GameObject.Find ("gunrider.world6").SetActive (false);
			} else {
				if(gameStatus.savedProperties.world2Unlocked){
					GameObject.Find ("gunrider.world5").SetActive (false);
				}
				if(gameStatus.savedProperties.world3Unlocked){
					GameObject.Find ("gunrider.world6").SetActive (false);
				}
			}
		}else if(Billing.CMCC || Billing.UNICOM){
			
			// Under CMCC or UNICOM, a world offer is hidden once its billBuyed count is above 0 or
			// the world is unlocked.
			if(gameStatus.savedProperties.billBuyed[Billing.TE_HUI]>0 || gameStatus.savedProperties.world2Unlocked){
				GameObject.Find ("gunrider.world5").SetActive (false);
			}
			if(gameStatus.savedProperties.billBuyed[Billing.XIAN_SHI]>0 || gameStatus.savedProperties.world3Unlocked){
				GameObject.Find ("gunrider.world6").SetActive (false);
			}
			
		}
		// youBa is compared with today's year, month and day joined without padding; a match hides
		// the YouBa offer for the rest of that day.
		if (gameStatus.savedProperties.youBa.Equals (DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day)) {
			GameObject.Find("YouBa").SetActive(false);
		}
		if (Billing.v20160901) {
			GameObject.Find ("YouBa").SetActive (false);
			GameObject.Find ("Price5").GetComponent<Text> ().text = "0.1元";
		}
		xinShouLiBao.SetActive (gameStatus.savedProperties.isXinShou);
		if (Billing.billing != null) {
			Billing.billing.showAD (5);
		}
	}
	private void Initialize(){
		// The loop runs over adFlag's length, so adButton needs at least as many entries.
		for (int i=0; i<Billing.adFlag.Length; i++) {
			adButton[i].SetActive(Billing.adFlag[i]);
		}
	}
	public void ShowAd(int index){
		Billing.billing.showAD (1, index);
	}
	private void EnableButtons (GameObject go)
	{
		EnableButtons ();
	}

	public override void PerformClickActions (GameObject button)
	{
		// Names are matched exactly, and each offer button maps to a fixed number passed to pay.
		if (button.name.Equals ("gunrider.coins1")) {
			bill.pay(1);
			Debug.Log("gunrider.coins1");
		}
		if (button.name.Equals ("gunrider.coins2")) {
			bill.pay(2);
			Debug.Log("gunrider.coins2");
		}
		if (button.name.Equals ("gunrider.coins3")) {
			bill.pay(3);
			Debug.Log("gunrider.coins3");
		}
		if (button.name.Equals ("gunrider.coins4")) {
			bill.pay(4);
			Debug.Log("gunrider.coins4");
		}
		if (button.name.Equals ("gunrider.coins5")) {
			bill.pay(5);
			Debug.Log("gunrider.coins5");
		}
		if (button.name.Equals ("gunrider.world5")) {
			bill.pay(7);
			Debug.Log("gunrider.world5");
		}
		if (button.name.Equals ("gunrider.world6")) {
			bill.pay(8);
			Debug.Log("gunrider.world6");
		}
		if(button.name.Equals("YouBa")){
			bill.pay(11);
		}
		if (button.name.Equals ("JinBiPack")) {
			bill.pay(6);
			Debug.Log("JinBiPack");
		}
		if (button.name.Equals ("ShouChongPack")) {
			bill.pay(15);
			Debug.Log("ShouChongPack");
		}
		if (button.name.Equals ("TuHaoPack")) {
			bill.pay(14);
			Debug.Log("TuHaoPack");
		}
		if (button.name.Equals ("XinShouPack")) {
			bill.pay(16);
			Debug.Log("XinShouPack");
		}
		if (button.name.StartsWith ("Free")) {
			// The text after the four-letter Free prefix is parsed as a FreeStuff index, so Free3
			// runs follow; a suffix that isn't a number makes int.Parse throw.
			DoFreeAction (int.Parse (button.name.Substring (4)));
		}
		if (button.name == AllButtons.RestorePurchases_Shop.ToString ()) {
			Debug.Log ("restore buy");
		}

		// Back, or a click reported as ScriptsHolder, returns to lastScreen with a bottom-to-top
		// transition.
		if (button.name == AllButtons.Back_Banner.ToString () || button.name == "ScriptsHolder") {
			LoadNewScene (lastScreen, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString ());
		}

		if (button.name == AllButtons.RefillBtn_Banner.ToString () || button.name == AllButtons.RefillPlus_Banner.ToString ()) {
			GasManager.Refill ();
		}
        }

        private void DoFreeAction(int currentFreeAction)
        {
		// fbShare copies OtherFreeStuff's waiting time into FacebookPost before posting; unknown
		// numbers are only logged.
		if (currentFreeAction == (int)FreeStuff.fbShare) {
			FacebookPost.waitingTime = otherFreeStuff.waitingTime;
			FacebookPost.PostIt ();
		} else if (currentFreeAction == (int)FreeStuff.follow) {
			otherFreeStuff.FollowUs ();

		} else if (currentFreeAction == (int)FreeStuff.like) {
			otherFreeStuff.LikeUs ();	
		} else if (currentFreeAction == (int)FreeStuff.tweet) {
			otherFreeStuff.TweetIt ();
		} else if (currentFreeAction == (int)FreeStuff.videoAd) {
			Debug.Log ("video ad");
		} else {
			Debug.Log ("something else!!!!!!!!!!!!!" + currentFreeAction);
		}
        }

        /// <summary>
        /// Static entry point that grants the fbShare reward.
        /// </summary>
        public static void UserHasShared()
        {
		Debug.Log ("complete");
		FreeActionReward (FreeStuff.fbShare); 
        }

	public static void FreeActionReward (FreeStuff action)
	{		
		GameStatus gameStatus = GameManager.Instance.GetGameStatus ();
		// Every action currently pays 300 coins. The save happens before the popup, and prize is
		// set before the load so the popup text shows the amount.
		gameStatus.savedProperties.coins += freeRewards [(int)action];	
		gameStatus.SaveGameStatus ();
		instance.RefreshFreeButtons ();
		BuyConfirmationPopup.prize = freeRewards[(int)action].ToString();
		GameManager.Instance.GetAssetLoader().LoadPopup(PopupNames.BuyConfirmationPopup, instance.gameObject);
	}
	
	private void RefreshFreeButtons ()
	{
	}
	
}
