/*
 * Sets up the title screen. The looping main sound starts once per session, with volume 0 when
 * music is off. Offer and ad buttons are shown or hidden from Billing flags and saved state, and
 * the daily video-coin count is reset when the date changes. Update polls flags every frame: a
 * pending wheel request opens its popup, and Billing's giveTenCoins flag grants 10 coins, lowers
 * the daily count and shows a message. Clicks route by button name to scene loads, popups or
 * Billing.pay product numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TitleScreenController : GenericInterfaceController
{	
	public Text[] labels;
	/// <summary>
	/// Any value other than -1 is passed once to bill.showBillC by Update and then reset to -1.
	/// </summary>
	int added=-1;
	/// <summary>
	/// Set to 1 by the zhuanpan button; Update opens the popup on the next frame and resets it to
	/// -1.
	/// </summary>
	int zhuanPan=-1;
	public GameObject zhuanPanBtn;
	public GameObject moreConisBtn;
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		
		if (!gameStatus.savedProperties.musicOn) {
			// mainSoundOnScene makes the loop get added only once across title visits. With music
			// off it is still added, then its volume is set to 0.
			if (!GameManager.mainSoundOnScene) {
				GameManager.mainSoundOnScene = true;
				GameManager.Instance.GetSoundManager().AddLoopSound (GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, false, true);
				GameManager.mainSoundHolder.audio.volume = 0;
			}
		} else if (!GameManager.mainSoundOnScene) {
			GameManager.mainSoundOnScene = true;
			GameManager.Instance.GetSoundManager().AddLoopSound (GameManager.mainSoundHolder, GameManager.Instance.GetMainSound().name, true, true);
		}
		// Same unpadded year, month and day check as in the shop; the null check covers YouBa not
		// being found.
		if (gameStatus.savedProperties.youBa.Equals (DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day)) {
			GameObject col = GameObject.Find ("YouBa");
			if (col != null) {
				col.SetActive (false);
			}
		}
		GameObject pnText = transform.Find ("PnText").gameObject;
		Transform moreGames = transform.Find("MoreGames_TitleScreen");
		// Under uopen, the COIN5000_1 offer is pushed only while moneyPushed is false and only if
		// COIN5000 was never bought.
		if(Billing.uopen && !Billing.moneyPushed && gameStatus.savedProperties.billBuyed[Billing.COIN5000] <=0){
			Billing.moneyPushed=true;
			GameObject bor = GameObject.Find ("ScriptsHolder");
			Billing bill = bor.GetComponent<Billing> ();
			bill.pay(Billing.COIN5000_1);
		}
		// GameObject.Find returns only active objects, so these must be active in the scene before
		// they can be switched here.
		GameObject tuhao = GameObject.Find ("TuHao");
		tuhao.SetActive (Billing.tuhaoKaiGuan);
		GameObject rm = GameObject.Find("AboutGames_TitleScreen");
		rm.SetActive (false);
		GameObject fenlibao = GameObject.Find ("fenlibao");
		fenlibao.SetActive (Billing.yifenqian);
		GameObject xinShouPack = GameObject.Find ("XinShouPack");
		xinShouPack.SetActive (gameStatus.savedProperties.isXinShou);
		if (Billing.billing != null) {
			Billing.billing.showAD (1);
			Billing.billing.showAD (12);
		}
		// Ad flags 10 and 11 decide whether the wheel button and the more-coins button are shown.
		if (Billing.billing != null && Billing.billing.getAdFlag(10)) {
			zhuanPanBtn.SetActive(true);
		}else{
			zhuanPanBtn.SetActive(false);
		}
		if (Billing.billing != null && Billing.billing.getAdFlag(11)) {
			moreConisBtn.SetActive(true);
		}else{
			moreConisBtn.SetActive(false);
		}
		// Packs the date as year*10000 + month*100 + day, the same form Update writes to
		// lastVideoCoins, so the two compare directly.
		int day = DateTime.Now.Year*10000+DateTime.Now.Month*100+DateTime.Now.Day;
		// Resets the video-coin allowance when the date, as year, month and day, changes.
		if(day!=savedProperties.lastVideoCoins){
			savedProperties.countVideoCoins=10;
		}
		GameManager.Instance.GetGameStatus().SaveGameStatus ();
		// When yxjm is set, popShouChong calls pay(15) 2 seconds later.
		if (Billing.billing != null && Billing.billing.yxjm) {
			Invoke("popShouChong",2f);
		}
	}
	private void popShouChong(){
		GameObject bor = GameObject.Find ("ScriptsHolder");
		Billing bill = bor.GetComponent<Billing> ();
		bill.pay(15);
		Debug.Log("Home pop  ShouChongPack");
	}
	/// <summary>
	/// Adds 50 coins, sets tenCoins to 5 and saves, but only when ScriptsHolder has a TripCanvas
	/// child carrying a Trip component.
	/// </summary>
	private void showCoins(){
		GameObject bor = GameObject.Find ("ScriptsHolder");
		if (bor != null) {
			Transform trans = bor.transform.FindChild("TripCanvas");
			if(trans !=null){
				Trip t = trans.gameObject.GetComponent<Trip>();
				if(t!=null){
					gameStatus.savedProperties.tenCoins = 5;
					gameStatus.savedProperties.coins += 50;
					gameStatus.SaveGameStatus ();
					t.show("恭喜获得50金币",5f);
				}
			}
		}
	}
	void Update(){
		// Does nothing until textManager exists; after that the play label is rewritten every
		// frame.
		if (textManager == null) {
			return;	
		}
		GameObject bor = GameObject.Find ("ScriptsHolder");
		Billing bill = bor.GetComponent<Billing>();
		labels [0].text = textManager.GetText ("play");
		if (added != -1) {
			bill.showBillC(added);
			added=-1;
		}
		if (zhuanPan == 1) {
			zhuanPan=-1;
			LoadPopup (PopupNames.ZhuanPan_Popup);
		}
		// The flag is cleared so each reward is granted once. Writing today into lastVideoCoins
		// stops Start from refilling the count until the date changes.
		if (Billing.billing != null && Billing.billing.giveTenCoins) {
			Billing.billing.giveTenCoins=false;
			savedProperties.countVideoCoins--;
			savedProperties.lastVideoCoins=DateTime.Now.Year*10000+DateTime.Now.Month*100+DateTime.Now.Day;
			GameObject bor2 = GameObject.Find("TripCanvas");
			// Falls back to a TripCanvas child of this object when no active one is found by name.
			if(bor2 == null){
				bor2 = this.transform.Find("TripCanvas").gameObject;
			}
			Trip t = bor2.GetComponent<Trip>();
			t.show("获得10金币");
			savedProperties.coins +=10;
			GameManager.Instance.GetGameStatus().SaveGameStatus ();
		}
		// Hides the more-coins button once the daily count reaches zero, overriding the flag-based
		// choice made in Start.
		if (savedProperties.countVideoCoins <= 0) {
			moreConisBtn.SetActive(false);
		}
	}

	public override void PerformClickActions (GameObject button)
	{
		Debug.Log (button.name);
		GameObject bor = GameObject.Find ("ScriptsHolder");
		Billing bill = bor.GetComponent<Billing> ();
		print (button.name);
		if (button.name == AllButtons.PlayButton_TitleScreen.ToString ()) {
			// The story scene plays only on the first Play; the flag is saved before the scene
			// loads.
			if (!gameStatus.savedProperties.storyWasShowed) {
				gameStatus.savedProperties.storyWasShowed = true;
				gameStatus.SaveGameStatus ();
				LoadNewScene (SceneNames.Story, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString ());
			} else {
				LoadNewScene (SceneNames.LevelSelect, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString ());
			}
		}
		
		if (button.name == AllButtons.BackButton_TitleScreen.ToString () || button.name == "ScriptsHolder") {
			// Under CMCC or UNICOM, back calls bill.exit instead of opening the exit popup.
			if (Billing.CMCC || Billing.UNICOM) {
				bill.exit ();
			} else {
				LoadPopup (PopupNames.ExitConfirmation_Popup);
			}
		}
		
		if (button.name == AllButtons.SettingsButton_TitleScreen.ToString ()) {
			LoadPopup (PopupNames.Settings_Popup);
		}
		
		if (button.name == AllButtons.MoreGames_TitleScreen.ToString ()) {			
			bill.moreGame();
		}
		
		if (button.name.Equals ("TeHui")) {
			bill.pay(9);
		}
		
		if (button.name.Equals ("XianShi")) {
			bill.pay(10);
		}

		if (button.name.Equals ("ManJi")) {
			bill.pay(12);
		}

		if (button.name.Equals ("YouBa")) {
			bill.pay(11);
		}
		if (button.name.Equals ("TuHao")) {
			bill.pay(14);
		}
		if (button.name.Equals ("fenlibao")) {
			bill.pay(18);
		}
		if (button.name.Equals ("JinBiPack")) {
			bill.pay(6);
			Debug.Log("JinBiPack");
		}
		if (button.name.Equals ("XinShouPack")) {
			bill.pay(16);
			Debug.Log("XinShouPack");
		}
		if (button.name.Equals ("ShouChongPack")) {
			bill.pay(15);
			Debug.Log("ShouChongPack");
		}
		if (button.name.Equals ("zhuanpan")) {
			Debug.Log ("点击转盘");
			zhuanPan = 1;
		}
		if (button.name.Equals ("gengduojinbi")) {
			Billing.billing.showAD (11);
		}
		if (button.name.Equals ("AboutGames_TitleScreen")) {
			// The prefab must sit at BillingC/AboutCanvas under a Resources folder for
			// Resources.Load to find it.
			GameObject pi = (GameObject)Instantiate(Resources.Load("BillingC/AboutCanvas"));
		}
	}
}
