/*
 * Connects the game to a native Android payment and ad layer, and applies purchase and ad rewards
 * to the saved game status. Awake caches the current Android activity, and every native call goes
 * through its static methods. pay either opens PayCanvas or calls payAndroid, which stores the
 * pack index in billingInd before paying natively. The native reply then reaches JavaPayResult,
 * which reads that index to show a message, credit coins, unlock content and save. Ad completions
 * come back through adResult, which maps an ad id to a reward or a flag.
 */
using System;
using UnityEngine;


public class Billing : MonoBehaviour {
	public static Billing billing;
    private GameObject can;
	public bool yxjm = false; //是不是游戏计命
    public static bool CMCC = true; //运营商是移动
    public static bool YOUKU = false;
    public static bool YOUKU_ZHIFUBAO = false;
    public static bool UNICOM = false;
    public static bool uopen = false;
	public static bool youKuPush = false;
	public static bool v20160901 = false;
	public static bool onceShopPushed = false;
	public static bool moneyPushed = false;

	[HideInInspector]
	public AndroidJavaClass ajc;
	[HideInInspector]
	public AndroidJavaObject ajo;
	public GenericPopup tempPopup = null;
	public static bool[] adFlag=new bool[6];

	public bool addStar=false;
	public bool startZhuanPan = false;
	public bool giveTenCoins = false;

	public static bool tuhaoKaiGuan=true;
	public static bool yifenqian = true;
	public static bool gameCompletedPushXianShi = false;
	public static bool gameBackPush5000 = false;
	
	/// <summary>
	/// Pack indices handed to pay. When YOUKU is set, Awake remaps YOU_BA, MAN_JI and FU_HUO to 5,
	/// 6 and 7.
	/// </summary>
	public static int COIN500 = 0;
	public static int COIN1500 = 1;
	public static int COIN3000 = 2;
	public static int COIN5000 = 3;
	public static int COIN5000_1 = 30;
	public static int UNLOCK2 = 4;
	public static int UNLOCK3 = 5;
	public static int TE_HUI = 6;
	public static int XIAN_SHI = 7;
	public static int YOU_BA = 8;
	public static int MAN_JI = 9;
	public static int FU_HUO = 10;
	public static int TU_HAO = 11;

    public static int fenlibao = 12;

	public static int COIN_100 = 0;
	public static int COIN_300 = 1;
	public static int CHANGWAN_2 = 2;
	public static int CHANGWAN_3 = 3;
	public static int CHANGWAN_X = 4;

	/// <summary>
	/// Coins credited per billing index, in step with successTrip. Index 9 credits 2500 and index
	/// 14 credits 38888; zero entries give only the unlock or effect.
	/// </summary>
	private int[] packRewards = {0,500, 2000, 3800, 5800, 11800, 6800, 0, 0, 2500, 4500, 0, 0, 0, 38888,2800,2800,0,1};
	
	/// <summary>
	/// -1 means no purchase is in flight. payAndroid or JavaPayResult1 sets it, and JavaPayResult
	/// reads it to choose the message and the reward.
	/// </summary>
	public static int billingInd=-1;
	
	public static bool pushedOneKey=false;

	public static int providerCode = 0;

	public static string invokePayResultName = "ScriptsHolder";
	public static string invokePayResultMethod = "JavaPayResult";
	
	/// <summary>
	/// Success message per billing index. Its 19 entries match packRewards and bound the indices
	/// JavaPayResult accepts.
	/// </summary>
	public static string[] successTrip = {"","成功购买500金币",
		"成功购买2000金币",
		"成功购买3800金币",
		"成功购买5800金币",
		"成功购买11800金币",
		"成功购买6800金币，解锁地图2",
		"成功解锁地图2和二号战车",
		"成功解锁地图3和三号战车",
		"成功购买2500金币并解锁地图2和二号战车",
		"成功购买4500金币并解锁地图3和三号战车",
		"本日游戏时不再消耗汽油",
		"成功购买一键满级，解锁当前界面车辆的全部武器和装甲",
		"成功购买复活战车，已复活当前战车，请继续游戏",
		"成功购买38888金币，解锁地图2、3和二、三号战车",
		"成功购买2800金币，解锁二号战车",
		"成功购买2800金币",
		"已去除所有广告",
		"一个金币"};
	
	public static string debug = "null";

	// Use this for initialization
	void Awake () {
		debug = "Awake";
		Billing.billing = this;
		if (YOUKU) {
			YOU_BA = 5;
			MAN_JI = 6;
			FU_HUO = 7;
		}
		
		// Renames the GameObject to invokePayResultName, so messages addressed to that object name
		// reach this component.
		name = invokePayResultName;
		
		ajc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		Debug.Log("what the fuck?");
		debug = "Start1";
		// The activity is cached in ajo and every later native call is a static call through it,
		// so Awake must run before them.
		ajo = ajc.GetStatic<AndroidJavaObject> ("currentActivity");
		debug = "Start2";
		// Reads two switches from the native side once at startup and keeps them in static fields.
		tuhaoKaiGuan = ajo.CallStatic<bool>("tuhaoKG");
		yifenqian = ajo.CallStatic<bool>("yifenqian");
	}


	void Start(){
		// Ad flag 14 is above the range that removeAd suppresses in getAdFlag, so buying ad
		// removal leaves yxjm unchanged.
		yxjm = getAdFlag(14);
		Debug.Log(getAdFlag(14)+"............."+yxjm);
	}

	public void payAndroid (int ind)
	{
		// Stored before the native call so the later asynchronous result can tell which pack was
		// bought.
		billingInd = ind;
		Debug.Log ("pay index = " + ind);
		ajo.CallStatic ("Pay",billingInd);
	}


	public void pay(int ind){
		Debug.Log ("pay index = " + ind);
		// With yxjm set, every index goes straight to native payment. Otherwise indices 6 and 9 to
		// 17 open PayCanvas, and only when it exists; others such as 7 or 8 go native.
		if (yxjm){
			payAndroid (ind);
			Debug.Log("if yxjmtrue");
		}else if (ind == 6 || ind == 9 || ind == 10 || ind == 11||ind == 12||ind == 13 || ind == 14||ind == 15||ind == 16||ind == 17){	
                if (PayCanvas.payCanvas != null) {
                    PayCanvas.payCanvas.setPayCanvasShow(ind);
				
                }
			}else{
				payAndroid (ind);
			Debug.Log("if yxjmgflase");
			}


    }

	public void JavaPayResult1(string id) {
		// Takes the pack index from the native side, then runs the success path as if the reply
		// were "1". A non-numeric id makes int.Parse throw.
		billingInd = int.Parse(id);
		JavaPayResult("1");
	}
	
	public void JavaPayResult(string s)
	{
		// Rejects a result with no pack in flight, such as the initial -1, or with an index past
		// the tables.
		if (billingInd < 0 || billingInd >= successTrip.Length)
		{
			return;
		}
		Debug.Log("invoke JavaPayResult s=" + s);
		debug = "invoke JavaPayResult s=" + s;
		int pay = string.Compare(s,"1");
		
		GameObject go = GameObject.Find("TripCanvas");
		if (go == null)
		{
			go = transform.Find("TripCanvas").gameObject;
		}
		if (go != null)
		{
			Trip t = go.GetComponent<Trip>();
			if (t != null)
			{
				
				// When the Trip component is found, any reply other than exactly "1" shows nothing
				// and returns before coins or unlocks are granted.
				if (pay != 0 )
				{
					Debug.Log("购买失败");
					// A refused revive loses the car for good, unless a video revived it meanwhile.
					if (billingInd == 13 && LevelController.carDead)
					{
						GameObject.Find ("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar).GetComponent<GenericCar>().Dead();
					}
					return;
				}
				
				if (pay == 0)
				{
                    PayCanvas.payCanvas.guanbi();
					// 加钱
					Debug.Log("payindex == " + billingInd);
					t.show(successTrip[billingInd]);
				}
			}
		}
		{
			// Reached whenever the method did not return above. It credits
			// packRewards[billingInd], applies the per-index effect and saves once. For example,
			// index 14 adds 38888 coins and unlocks worlds 2 and 3.
			GameStatus gameStatus = GameManager.Instance.GetGameStatus();
			SavedProperties sp = gameStatus.savedProperties;
			
			sp.coins += packRewards[billingInd];
			
			switch (billingInd)
			{
			case 1:
				break;
			case 2:
				break;			
			case 3:
				break;			
			case 4:
				break;
			case 5:
				break;
			case 6:
				unLock2(sp);
				break;
			case 7:
				unLock2(sp);
				break;			
			case 8:
				unLock3(sp);
				break;
			case 9:
				unLock2 (sp);
				break;		
			case 10:
				unLock3 (sp);
				break;		
			case 11:
				// Stores the year, month and day concatenated as text, and hides the YouBa object
				// if it is active.
				gameStatus.savedProperties.youBa = "" + System.DateTime.Now.Year + "" + System.DateTime.Now.Month + "" + System.DateTime.Now.Day;
				GameObject my_cj = GameObject.Find ("YouBa");
				if(my_cj){
					my_cj.SetActive(false);
				}
				break;
			case 12:
				GameObject garage1 = GameObject.Find ("Garage");
				if (garage1 != null) {
					GarageController garageController = garage1.GetComponent<GarageController>();
					if(garageController != null){
						garageController.OneKey();
					}
				}
				break;
			case 13:
				GameObject mainCar = GameObject.Find ("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar);
				GenericCar cs = mainCar.GetComponent<GenericCar>();
				cs.Relive();
				break;
			case 14:
				unLock2(sp);
				unLock3(sp);
				break;
			case 15:
				unLock2(sp);
				break;
			case 16:
				gameStatus.savedProperties.isXinShou = false;
				break;
			case 17:
				sp.removeAd = true;
				break;
			case 18:
				break;
			}
			gameStatus.SaveGameStatus();
		}
	}
	

	/// <summary>
	/// Sets the saved world 3 flag and hides the active object gunrider.world6 if found. unLock2
	/// does the same for world 2 with gunrider.world5.
	/// </summary>
	private static void unLock3(SavedProperties savedProperties)
	{
		savedProperties.world3Unlocked = true;
		GameObject up3 = GameObject.Find ("gunrider.world6");
		if(up3){
			up3.SetActive(false);
		}
	}
	
	private static void unLock2(SavedProperties savedProperties)
	{
		savedProperties.world2Unlocked = true;
		GameObject up2 = GameObject.Find ("gunrider.world5");
		if(up2){
			up2.SetActive(false);
		}
	}
    
	public void removeADClick(string s){
    }


    public void showBillC(int ind){
        // Picks the canvas prefab from the carrier flags, checking CMCC or UNICOM before YOUKU,
        // then shows pack ind on it.
        if ( CMCC || UNICOM )
        {
            can = (GameObject)Instantiate(Resources.Load("BillingC/BillingCanvas"));
        }
        else if( YOUKU )
        {
            can = (GameObject)Instantiate(Resources.Load("BillingC/YouKuBillingCanvas"));;
        }
        BillingController bc = can.GetComponent<BillingController>();
        bc.show(ind);
	}
    
    public void moreGame(){
        if (YOUKU)
        {
            Application.OpenURL("http://wan.youku.com/");
        }
        else if (CMCC || UNICOM)
        {
            ajo.CallStatic("moreGame");
        }
    }

    public void exit()
    {
        ajo.CallStatic("exit");
    }

    public void setShowAD(bool b){
        GameStatus gameStatus = GameManager.Instance.GetGameStatus();
        SavedProperties sp = gameStatus.savedProperties;
		sp.showAD = false;
        if (b) { 
        } else {
            hideAD();
        }
    }

    public void showAD(int pos){
		if(!(GameManager.Instance.GetGameStatus().savedProperties.removeAd)){
			Debug.Log("显示广告  pos:"+pos);
			// Off Android, adResult runs at once with the same position, so the reward path works
			// without the native layer. Nothing happens while removeAd is set.
			if (Application.platform == RuntimePlatform.Android ){
				ajo.CallStatic ("showAD", pos);
			}else{
				adResult(pos+"");
			}
		}
    }

    public void closeAd(string s)
    {
        // When native flag 13 allows it, offers pack 17, the pack whose reward sets removeAd.
        if ( getAdFlag(13) ) {
            Debug.Log("提示去广告");
            PayCanvas.payCanvas.setPayCanvasShow(17);
        } 
    }

	public void adResult(string id)
	{
		Debug.Log("广告成功："+id);
		// Ids 7, 10 and 11 only raise public flags. Id 8 refills gas to 5, saves and closes
		// tempPopup, and id 9 revives the current car and closes PayCanvas.
		int adid = int.Parse(id);
		switch (adid) {
		case 7:
			addStar=true;
			break;
		case 8:
			SavedProperties gameStatus1 = GameManager.Instance.GetGameStatus().savedProperties;
			gameStatus1.gasPointsOwned = 5;
			GameManager.Instance.GetGameStatus().SaveGameStatus();
			if(tempPopup!=null){
				tempPopup.ClosePopup();
				tempPopup=null;
			}
			break;
		case 9:
			GameObject mainCar = GameObject.Find ("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar);
			GenericCar cs = mainCar.GetComponent<GenericCar>();
			cs.Relive();
			PayCanvas.payCanvas.guanbi();
			break;
		case 10:
			startZhuanPan=true;
			break;
		case 11:
			giveTenCoins=true;
			break;
		default:
			break;
		}

	}

    public void showAD(int type,int pos){
    }
    
    public void hideAD(){
        ajo.CallStatic ("hideAD");
    }

	public bool getAdFlag(int pos){
		SavedProperties gameStatus1 = GameManager.Instance.GetGameStatus().savedProperties;
		// Positions 13 and below report false once removeAd is bought, without asking native code.
		// Off Android every position reports true.
		if(pos<=13 && gameStatus1.removeAd){
			return false;
		}
		Debug.Log("getAdFlag:"+pos);
		if (Application.platform == RuntimePlatform.Android ){ 
			return ajo.CallStatic <bool>("getAdFlag", pos);
		}else{
			return true;
		}
	}

    public void JavaGoShop() {
        if ( YOUKU ) {
            GameObject can1 = (GameObject)Instantiate(Resources.Load("BillingC/QuShangDian"));
        }
    }

    void OnGUI () {
        if ( YOUKU && !YOUKU_ZHIFUBAO ) {
            bool buyflag = false;
            GameStatus gameStatus = GameManager.Instance.GetGameStatus();
            SavedProperties sp = gameStatus.savedProperties;
            // The remove-ads button shows only while no billBuyed entry is above zero. It sits in
            // a 60 by 30 rect at the bottom-right corner.
            for ( int i=0;i<gameStatus.savedProperties.billBuyed.Length;i++) {
                if ( gameStatus.savedProperties.billBuyed[i] > 0 ) { buyflag = true;break; }
            }
            if ( !buyflag ) {
                if (GUI.Button(new Rect(Screen.width-60, Screen.height-30, 60, 30),"去掉广告")) {
                    JavaGoShop();
                }
            }
        }
    }

    //返回当前的android Activity
    public static AndroidJavaObject Current()  
    {  
        if (Application.platform == RuntimePlatform.Android) {  
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
            return jo;  
        } else  
            return null;  
    }

    //获取Android的Activity  
    public static AndroidJavaObject GetActivity(string package_name,string activity_name)  
    {  
        AndroidJavaClass jc = new AndroidJavaClass(package_name);  
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(activity_name);  
        return jo;  
    }  
      
    //在Android主线程上运行Runable  
    public static void RunOnUIThread(AndroidJavaRunnable r)  
    {  
        // Passes the runnable to the activity's runOnUiThread, so it runs on the Android main
        // thread.
        Billing.Current().Call("runOnUiThread", r);  
    }  
      
    //返回当前游戏的包名  
    public static string getPackageName()  
    {  
        if (Billing.Current()== null ) return null;  
        else  
            return Billing.Current().Call<string>("getPackageName");  
    }  
      
    //取消屏幕关闭  
    public static void DisableScreenLock()  
    {  
        Billing.Current().Call<AndroidJavaObject>("getWindow").Call("addFlags",128);  
    }
    public static string GetStoragePath() {  
        // On Android this returns the external storage directory path; on other platforms it
        // returns a fixed local path.
        if ( Application.platform == RuntimePlatform.Android ) {
            AndroidJavaClass EnvironmentCls = new AndroidJavaClass("android.os.Environment");
            AndroidJavaObject EnvironmentObj = EnvironmentCls.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
            return  EnvironmentObj.Call<string>("getPath");  
        } else  
            return "d:/movie";
    }
}
