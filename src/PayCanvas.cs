/*
 * Persistent purchase dialog reached through the static payCanvas. setPayCanvasShow stores the
 * item id and opens that item's panel on the plain or alternate canvas, depending on
 * Billing.uopen. It also sets the confirm sprite and decides whether the video-revive button
 * shows. buy sends the stored id to Billing.payAndroid, quxiao closes the dialog and reports "0"
 * to Billing, and guanbi hides every canvas and panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayCanvas : MonoBehaviour {
    //上下文画布
	public GameObject canvasObj;
	public GameObject canvasObj_mohu;

    public Image buyBtn;

    public Sprite houQuSprite;
    public Sprite gouMaiSprite;

    private int payID;

    public GameObject videoFuHuoBtn;

    /// <summary>
    /// Set in Awake; a later instance's Awake would overwrite it.
    /// </summary>
    public static PayCanvas payCanvas = null;

	//解锁canvas
	public UnityEngine.UI.Image[] bg = new UnityEngine.UI.Image[13];
	public UnityEngine.UI.Image[] bg_mohu = new UnityEngine.UI.Image[13];

    //各种商品的标题
    public static string[] title = new string[13]{
        "500金币", "1500金币", "3000金币", "5000金币", "解锁地图2", "解锁地图3",
        "特惠礼包", "限时礼包", "油霸礼包", "一键满级", "复活战车", "土豪礼包","1分钱礼包"
    };

    //描述
    public static string[] des = new string[13]{ "立即获得500金币", "立即获得1500金币", "立即获得3000金币", "立即获得5000金币", "解锁地图2和二号战车", "解锁地图3和三号战车"
        , "特惠礼包：获得2500金币并解锁地图2和二号战车", "限时礼包：获得4500金币并解锁地图3和三号战车", "油霸礼包：本日游戏时不再消耗汽油", "一键满级：解锁当前界面车辆的全部武器和装甲"
        , "复活战车：复活当前战车继续游戏", "土豪礼包：解锁所有地图和战车","立即获得1金币"
    };

    //确定按钮提示
    public static string[] uSureText = new string[14]{"获取","获取","获取","获取","马上解锁","马上解锁","领取","领取","领取","使用","一键满级","复活","马上解锁","领取"};
    //相关描述的字符串
    public static string[] uDesc = new string[13]{"是否立刻补充500金币？", "是否立刻补充1500金币？", "是否立刻补充3000金币？", "是否立刻补充5000金币？", "马上解锁新地图2，城市战场新型战车等你来！", "马上解锁新地图3，冰原地形炫酷座驾马上拥有！"
        ,"特惠礼包：获得2500金币并解锁地图2和二号战车","限时礼包：获得4500金币并解锁地图3和三号战车","油霸礼包：本日游戏时不再消耗汽油","一键满级：解锁当前界面车辆的全部武器和装甲","复活战车：复活当前战车继续游戏"
        ,"土豪礼包：解锁所有地图和战车","是否立刻补充1金币？"};
    //各种价格
    public static float[] prices = new float[13]{4,10,15,20,14,19,15,20,6,20,4,29,0.01f};





    void Awake()
    {
        //将本脚本的实例赋给静态的payCanvas
        payCanvas = this;
        // Keeps the dialog across scene loads so payCanvas stays valid.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
        GetComponent<CanvasGroup>().interactable = true;

        // When this Billing flag is set, prices[4] goes from 14 to 0.1 and prices[5] from 19 to
        // 20; because the array is static, the change lasts for the run.
        if (Billing.v20160901){
            prices[4]=0.1f;
            prices[5]=20;
        }
    }

    void Update() 
    {
    }

    public void setPayCanvasShow(int _id)
    {
        Debug.Log (_id + ">>>>>>>>>>>>>>>");
        // The id is stored here so that buy() can charge this same item later, and in billingInd
        // so that a cancel reports this item.
        payID = _id;
        Billing.billingInd = _id;

        if (Billing.uopen){
            // The slot index is _id-5, so ids 5 to 17 map to slots 0 to 12.
            bg_mohu [_id-5].gameObject.SetActive (true);
            canvasObj_mohu.SetActive (true);
        }else{
            bg [_id-5].gameObject.SetActive (true);
            canvasObj.SetActive (true);
        }

        
        

        if (Billing.billing.yxjm) 
        {
            buyBtn.sprite = houQuSprite;
        } 
        else 
        {
            buyBtn.sprite = gouMaiSprite;
        }

        // Only id 13 (panel slot 8) can show the video-revive button, and only if Billing exists
        // and getAdFlag(9) is true.
        if (_id == 13)
        {
            if (Billing.billing != null && Billing.billing.getAdFlag(9))
            {
                videoFuHuoBtn.SetActive(true);
            } 
            else 
            {
                videoFuHuoBtn.SetActive(false);
            }
        }
        else
        {
            videoFuHuoBtn.SetActive(false);
        }

        GetComponent<CanvasGroup>().interactable = true;
    }


    public void shiPinFuHuo()
    {
        // Ad 9 is the same id whose flag controls this button's visibility in setPayCanvasShow.
        Billing.billing.showAD(9);
    }

	//退回
	public void quxiao()
	{
		guanbi();
        // Uses the Billing found on ScriptsHolder, not the static Billing.billing.
        GameObject ScriptsHolder = GameObject.Find("ScriptsHolder");
        Billing billing = ScriptsHolder.GetComponent<Billing>();
        //关闭监听状态
        billing.JavaPayResult ("0");
		
	}

	//确定按钮回调
	public void buy()
	{
        GameObject ScriptsHolder = GameObject.Find("ScriptsHolder");
        Billing billing = ScriptsHolder.GetComponent<Billing>();
        // payID stays 0 if buy runs before any show.
        billing.payAndroid (payID);

        videoFuHuoBtn.SetActive(false);
	}

	//关闭UI
	public void guanbi()
	{
		canvasObj.SetActive (false);
		canvasObj_mohu.SetActive (false);
		
		// Iterates by bg's length over both arrays, so bg_mohu needs at least as many panels;
		// every panel is hidden, not only the one opened.
		for (int i = 0; i < bg.Length; i++) 
		{
			bg[i].gameObject.SetActive(false);
			bg_mohu[i].gameObject.SetActive(false);
		}
		
	}
	
}
