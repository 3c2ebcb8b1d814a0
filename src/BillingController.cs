/*
 * Shows a purchase prompt and passes the player's choice to the Billing component on the
 * ScriptsHolder object. show stores the index in the static Billing.billingInd and confirms at
 * once. sureClick pays for that index, and backClick reports the result "0" instead. Every handler
 * destroys the prompt when it is done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BillingController : GenericInterfaceController
{
	/// <summary>
	/// Nine button captions kept in step with the nine descriptions in ykDesc, so one index picks a
	/// matching caption and description.
	/// </summary>
	public static string[] ykSureText = new string[] {"获取","获取","马上解锁","马上解锁","马上解锁","使用","一键满级","复活","马上解锁"};
	public static string[] ykDesc = new string[] {"金币不足，是否立刻补充100金币？","金币不足，是否立刻补充300金币？","马上解锁新地图2，城市战场新型战车等你来！","马上解锁新地图3，冰原地形炫酷座驾马上拥有！","立刻解锁，全部地图和战车任意畅玩！","今天再也不用担心汽油用光啦！","一键即可获得强力装甲和武器，助你爽快通关！","复活当前战车继续游戏","马上解锁所有地图和战车"};


	public Texture2D[] texs;
	
	private int[,,] texInds = new int[,,]{{{1,12,5,6},{3,11,5,6},{2,9,5,6},{7,10,5,6},{7,14,5,6},{15,16,5,6}},{{1,12,5,7},{3,11,5,7},{2,9,5,7},{7,10,5,7},{7,14,5,7},{15,16,5,7}}};
	public string[] bName = new string[]{"BTitle","Desc","BtnSure","BtnBack"};
	
	public override void Start () 
	{
		base.Start();
	}
	
	
	
	public void show(int ind){
		Billing.billingInd = ind;
		sureClick ();
	}
	
	public override void PerformClickActions(GameObject button)
	{
		Debug.Log ("BillingController " + button.name);
	}
	
	public void sureClick(){
		// Billing.debug is overwritten at each step, so its last value shows how far the purchase
		// got. The prompt is hidden before the lookup and payment, so it takes no further clicks.
		Billing.debug = "sure";
			gameObject.SetActive(false);
			GameObject holder = GameObject.Find("ScriptsHolder");
			// The Billing instance is found by object name on every click rather than cached.
			Billing _script = holder.GetComponent<Billing>();
			Billing.debug ="Billing.billingInd="+ Billing.billingInd;
			_script.pay(Billing.billingInd);
			Billing.debug = "BillingController pay ind=" + Billing.billingInd;
		Destroy(gameObject);
	 
	}
	
	public void backClick(){
		Billing.debug = "back";
		gameObject.SetActive(false);
		GameObject holder = GameObject.Find("ScriptsHolder");
		Billing _script = holder.GetComponent<Billing>(); 
			// Reports "0" through the same result entry point the payment side uses, then closes
			// the prompt.
			_script.JavaPayResult("0");
		Destroy(gameObject);
	 
	}
	
	public void goShopClick(){
		Destroy(gameObject);
	}
	
	public void aboutBackCLick(){
		Destroy(gameObject);
	}
}
