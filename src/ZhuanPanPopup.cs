/*
 * Runs a prize wheel with a daily number of spins stored in cjcs. Start resets cjcs to 6 on a new
 * day and saves. A click on "zhizhen" with spins left asks Billing for ad 10. When Billing then
 * sets startZhuanPan, Update uses up one spin, picks the result and turns the wheel 12 degrees per
 * frame. After the wheel stops, giveJinBi runs one second later to add the coins.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ZhuanPanPopup : GenericPopup {
	public GameObject bg;
	public GameObject csText;

	private bool start;
	/// <summary>
	/// last holds the wheel offset from the previous spin, so each new spin is measured from where
	/// the wheel stopped.
	/// </summary>
	private int last;
	/// <summary>
	/// isRunning stays true from the zhizhen click until the wheel stops, so clicks during a spin
	/// are ignored.
	/// </summary>
	private bool isRunning;
	public bool isShowing;
	private int speed = 12;
	private int result = 3;
	private int _endAn;
	private Trip _trip;
	private int _nowDay;
	public override void Start()
	{
		base.Start();
		GameObject go = GameObject.Find ("TripCanvas");
		if (go==null) {
			go = transform.Find ("TripCanvas").gameObject;
		}
		// The date as year, month and day, so the same day of another month counts as a new day.
		_nowDay=DateTime.Now.Year*10000+DateTime.Now.Month*100+DateTime.Now.Day;
		_trip = go.GetComponent<Trip> ();
		if (_nowDay!=savedProperties.lastChouJiangTime) {
			savedProperties.cjcs=6;
		}
		// Negative counts are raised to zero before they are shown.
		if (savedProperties.cjcs<0) {
			savedProperties.cjcs=0;
		}
		csText.GetComponent<Text> ().text = ""+savedProperties.cjcs;
		GameManager.Instance.GetGameStatus().SaveGameStatus();
		UpdateLabels();
	}

	void Update(){
		if (start) {
			_endAn -= speed;
			if (_endAn <= 0) {
				isRunning=false;
				start = false;
				Invoke ("giveJinBi", 1);
			}
			bg.transform.Rotate (new Vector3 (0, 0, -1) * speed, Space.Self);
		}
		// Billing.billing is read on every frame, so it must exist while the popup is open.
		if (Billing.billing.startZhuanPan) {
			Billing.billing.startZhuanPan=false;
			savedProperties.cjcs--;
			savedProperties.lastChouJiangTime=_nowDay;
			GameManager.Instance.GetGameStatus().SaveGameStatus();
			csText.GetComponent<Text> ().text = ""+savedProperties.cjcs;
			startChouJiang ();
		}
	}

	private void giveJinBi(){
		// Result 3 gives no coins, 2 adds 5, 4 adds 20 and 6 adds 50.
		switch (result) {
		case 3:
			_trip.show ("谢谢参与");
			break;
		case 2:
			_trip.show ("获得5金币");
			savedProperties.coins+=5;
			break;
		case 4:
			_trip.show ("获得20金币");
			savedProperties.coins+=20;
			break;
		case 6:
			_trip.show ("获得50金币");
			savedProperties.coins+=50;
			break;
		default:
			_trip.show ("谢谢参与");
			break;
		}
		GameManager.Instance.GetGameStatus ().SaveGameStatus ();
	}

	private void startChouJiang(){
		// Range(0,100) returns 0 to 99, which gives result 3 with 40% probability, 2 with 30%, 4
		// with 20% and 6 with 10%.
		int per = UnityEngine.Random.Range (0, 100);
		if (per>=0 && per<40) {
			result = 3;
		}
		if (per>=40 && per<70) {
			result = 2;
		}
		if (per>=70 && per<90) {
			result = 4;
		}
		if (per>=90 && per<=100) {
			result = 6;
		}
		if (result==1 || result==5) {
			result = 3;
		}

		// Four full turns plus the sector angle, minus the last offset. For example, a first spin
		// with result 4 gives 360 - 180 = 180 and 1440 + 180 - 0 = 1620 degrees. A second spin
		// with result 2 then gives 1440 + 300 - 180 = 1560.
		int yl =360*4;
		int andu =360-(result-1)*60;
		_endAn = yl+andu-last;
		Debug.Log ("结果："+result);
		last=andu;
		start = true;
	}

	public override void PerformClickActions(GameObject button)
	{
		if (isRunning) {
			return;
		}
		isRunning = true;
		if (button.name == "zhizhen") {
			if (savedProperties.cjcs<=0) {
				_trip.show ("明天再来吧");
				isRunning = false;
			} else {
				// isRunning stays set here; Update clears it once the spin ends.
				Billing.billing.showAD (10);
			}
		}
		if (button.name == AllButtons.CloseButton_SettingsPopup.ToString() || button.name == "ScriptsHolder") 
		{
			ClosePopup();
			isRunning = false;
		}
	}
	private void ResetButtons(GameObject go)
	{
		loader.onPopupWasClosed -= ResetButtons;
		UpdateLabels();
	}

	private void UpdateLabels()
	{
		int hourTime = System.DateTime.Now.Millisecond;
		int haoM = 24*3600*1000;


	}
}
