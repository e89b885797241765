/*
 * Bridges Unity to an Android Java plugin class through static JNI calls. U3dCallSDK sends a code
 * with up to two string arguments, and U3dCallSDKReturnString queries a code and splits the
 * comma-separated reply. SDKCallU3D receives the SDK's replies by code and runs the callback
 * stored by the matching request method. Start waits briefly and sends the init code; once the SDK
 * reports success, it enables AdManager and runs OpenGameAd. Most request methods send only when
 * the first reply field is 1, yet they store their callback even when nothing is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity与Android联动使用单例模式，直接使用此类即可
/// </summary>
public class UnityConnectSDK : MonoBehaviour
{
    /// <summary>
    /// Created on first use by any of the call methods, then shared by all of them.
    /// </summary>
    private static AndroidJavaClass U3dPlugin;
    private const string SDK_JAVA_CLASS = "com.xstargame.sdk.U3dPlugin";

    /// <summary>
    /// 广告联动instance
    /// </summary>
    /// 
    public static UnityConnectSDK instance;

    /// <summary>
    /// The callback is stored right after the init code is sent, and SDKCallU3D runs it when the
    /// success reply, 801, arrives.
    /// </summary>
    public void InitAndroid(System.Action _initsdkcallback)
    {
        U3dCallSDK(AdID.initAndroid);
        InitSdkCallBack = _initsdkcallback;
    }


    /// <summary>
    /// Each callback field holds only the latest request's action, so a new request of the same
    /// kind replaces an earlier one that has not been answered yet.
    /// </summary>
    private System.Action InitSdkCallBack;

    private System.Action onTriggerLoadingCompleted;

    private System.Action waterforVideoCallback;
    private System.Action fuelforVideoCallback;
    private System.Action moneyforVideoCallback;


    public System.Action<string> buyMoneyCallback;


    //Android内部广告类型和Unity商定的广告代号
    private static Dictionary<string, int> cb;


    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.2f);//如果初始化有问题延迟一下

        InitAndroid(() =>
        {
            // Runs only after the init success reply. Enabling AdManager here is what starts the
            // ad timers, because AdManager's Start, which takes the first Time.time stamps, waits
            // until the component is enabled.
            U3dCallSDK("500");
            Debug.Log("初始化android成功");
            GetComponent<AdManager>().enabled = true;
            OpenGameAd();
        });


    }

    /// <summary>
    /// Waits half a second of scaled time, then opens the top banner only if its query reply starts
    /// with 1.
    /// </summary>
    IEnumerator HuaWeiBanner() 
    {
        yield return new WaitForSeconds(0.5f);
        if (U3dCallSDKReturnString(AdID.OpenBannerTop)[0] == "1")
        {
            U3dCallSDK(AdID.OpenBannerTop);
        }
    }



    //********调用java广告联动
    //参数 funcName  java方法
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        // Blocks the special ad IDs until the first ad delay has passed; specialAds is filled in
        // AdManager.Awake, which runs even while AdManager is disabled.
        if (AdManager.firstAd == 1 && AdManager.specialAds.Contains(funcName))
        {
            return;
        }

        try
        {
            string str1 = string.Empty;
            // The joined arguments are used only for the log; the plugin receives at most the
            // first two.
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    str1 += obj[i].ToString() + ",";
                }
            }
            Debug.Log(funcName + ":" + str1);

            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);

            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.xstargame.sdk.U3dPlugin");
                return;
            }
            //java方法没实现报错处理
            string arg1 = "strNull";//放置 金币消费类型,
            string arg2 = "strNull"; //自定义参数 如果有其他内容 例如金额 只能填String
            // Arguments are sent as strings. With no arguments, or with three or more, both stay
            // "strNull".
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallIOS", funcName, arg1, arg2);
        }
        catch (System.Exception e)
        {
            // Any exception from creating the class or making the call lands here and is only
            // logged, so callers never see a failure.
            Debug.Log("not find func" + e);
        }

    }

    //带返回值的SDK调用
    public static string[] U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        try
        {
            Debug.Log("查询广告ID： " + funcName);
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            //java方法没实现报错处理
            string arg1 = "strNull";
            string arg2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            // Callers read element 0 as the on/off switch, so a reply of "1,x" counts as on.
            return U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, arg1, arg2).Split(',');
        }
        catch (System.Exception e)
        {
            Debug.Log("没有发现方法");
            // Any failure returns a single "0". Callers that test for 1 treat this as switched
            // off, but BuyMoney, which tests for 0, goes on to send.
            return "0".Split(',');
        }
    }


    /// <summary>
    /// 开关控制
    /// </summary>
    public void OpenGameAd()
    {
        if (U3dCallSDKReturnString("103")[0] == "1")
        {
            U3dCallSDK("103");

            U3dCallSDKGameProgress("OpenGame");
            U3dCallSDKGameProgress("HealthNotice");
        }
    }

    //打点代码
    /// <summary>
    /// funcName：事件名称
    /// arg1:Key
    /// arg2:Value
    /// </summary>
    public static void U3dCallSDKGameProgress(string funcName,
        string arg1 = null, string arg2 = null, string arg3 = null, string arg4 = null)
    {
        // The event name is logged before the try, so it appears even when the call then fails.
        Debug.Log("打点:" + funcName);
        try
        {
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);

            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.xstargame.sdk.U3dPlugin");
                return;
            }

            U3dPlugin.CallStatic("getGameProgress", funcName, arg1, arg2, arg3, arg4);
        }
        catch (System.Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }



    /// <summary>
    /// 调用插屏广告的方式-->需要传入正确的方法名
    /// </summary>
    #region
    public void InsertAD(string funName)
    {
        // The blocking overlay, which also pauses time, is shown only after the first ad has been
        // shown. SDKCallU3D hides it again on the close codes 105 and 106.
        if (U3dCallSDKReturnString(funName)[0] == "1") //第一个参数代表是否是开关打开
        {
            if (AdManager.firstAd == 0)
                UtilityBlockAD.instance.Show();
            U3dCallSDK(funName);
        }

    }

    /// <summary>
    /// 调用菜单过租片头广告
    /// </summary>
    public void InsertLoading(System.Action action)
    {
        // The callback is kept even when the switch is off and nothing is sent; it runs only when
        // a 113 reply arrives.
        if (U3dCallSDKReturnString("113")[0] == "1")
        {
            U3dCallSDK("113");
        }
        onTriggerLoadingCompleted = action;
    }

    #endregion

    /// <summary>
    /// 调用视频广告的方式-->用户点击才能弹出
    /// </summary>
    #region
    //在看完广告的时候事件
    public void WaterForVideo(System.Action callback)
    {
        // In this method and the fuel and money ones, the reward callback runs only when the
        // matching 50, 51 or 52 reply reaches SDKCallU3D, not here.
        if (U3dCallSDKReturnString(AdID.ADForWater)[0] == "1")
        {
            U3dCallSDK(AdID.ADForWater);
        }

        waterforVideoCallback = callback;
    }

    public void FuelForVideo(System.Action action)
    {
        if (U3dCallSDKReturnString(AdID.ADForFuel)[0] == "1")
        {
            U3dCallSDK(AdID.ADForFuel);
        }
        fuelforVideoCallback = action;
    }

    public void MoneyForVideo(System.Action action)
    {
        if (U3dCallSDKReturnString(AdID.ADForMoney)[0] == "1")
        {
            U3dCallSDK(AdID.ADForMoney);
        }
        moneyforVideoCallback = action;
    }
    #endregion

    /// <summary>
    /// 购买金币
    /// </summary>
    public void BuyMoney(string str, System.Action<string> action)
    {
        // Maps the three product IDs to purchase codes 1 to 3; an unknown ID is logged and carries
        // on with code 0.
        string adKey = "0";
        switch (str)
        {
            case "com.jallerel.fes.12k":
                adKey = "1";
                break;
            case "com.jallerel.fes.30k":
                adKey = "2";
                break;
            case "com.jallerel.fes.100k":
                adKey = "3";
                break;
            default:
                Debug.LogError("不存在的购买形式");
                break;
        }



        if (U3dCallSDKReturnString(adKey)[0] == "0")
        {
            U3dCallSDK(adKey);
        }
        buyMoneyCallback = action;
    }

    /// <summary>
    /// SDK回调Unity
    /// </summary>
    public void SDKCallU3D(string s)
    {
        Debug.Log("sdk call u3d：" + s);
        if (!string.IsNullOrEmpty(s))
        {
            // Replies are either a code or code|param, and only the part before the bar selects
            // the action.
            string[] strs = s.Split('|');
            string param = string.Empty;
            if (strs.Length == 2)
            {
                param = strs[1];
            }
            else
            {
                param = string.Empty;
            }
            Debug.Log("SDKCallU3D.strs[0]:" + strs[0]);
            // Purchase codes 1 to 3 report the product ID back, reversing BuyMoney's mapping. Each
            // case invokes the callback stored by its matching request, so that request must have
            // been made first.
            switch (strs[0])
            {
                case "1":
                    buyMoneyCallback.Invoke("com.jallerel.fes.12k");
                    break;
                case "2":
                    buyMoneyCallback.Invoke("com.jallerel.fes.30k");
                    break;
                case "3":
                    buyMoneyCallback.Invoke("com.jallerel.fes.100k");
                    break;
                case "50":
                    waterforVideoCallback.Invoke();
                    break;
                case "51":
                    fuelforVideoCallback.Invoke();
                    break;
                case "52":
                    moneyforVideoCallback.Invoke();
                    break;
                case "113":// 广告播放完毕通知
                    onTriggerLoadingCompleted.Invoke();
                    break;
                case "105":// 横幅广告关闭
                case "106":// 插屏广告关闭
                    UtilityBlockAD.instance.Hide();
                    break;
                case "801": // SDK 初始化成功
                    InitSdkCallBack.Invoke();
                    break;
                case "802": // SDK 初始化失败
                    Debug.Log("广告sdk初始化失败");
                    break;
                case "115":
                    break;
                case "150":
                    // Code 150 makes the next banner wait twice as long through
                    // AdManager.SelfCloseBanner.
                    FindObjectOfType<AdManager>().SelfCloseBanner();
                    break;
                case "151":
                    // Code 151 opens ad 132 only if its switch is on. Because 132 is in
                    // AdManager.specialAds, U3dCallSDK holds it back until the first ad has shown.
                    if (U3dCallSDKReturnString("132")[0] == "1")
                    {
                        U3dCallSDK("132");
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 移除SDK的使用
    /// </summary>
    #region
    //测试报告
    [System.Obsolete("不再使用")]
    public static string U3dCallSDKReturnTestStatus(string funcName, params object[] obj)
    {
        try
        {
            // Returns the reply string unsplit, or "0" on any failure.
            Debug.Log("abc + 查询 " + funcName);
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            //java方法没实现报错处理
            string arg1 = "strNull";
            string arg2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            return U3dPlugin.CallStatic<string>("U3dCallSDKBackStatus", funcName, arg1, arg2);
        }
        catch (System.Exception e)
        {
            Debug.Log("not find func");
            return "0";
        }
    }
    //使用的方法
    [System.Obsolete("不再使用")]
    public static void U3dTestReport(string funcName, params object[] obj)
    {
        if (funcName == "113")
        {

        }
        Debug.Log(funcName + "         检查");
        try
        {
            string str1 = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    str1 += obj[i].ToString() + ",";
                }
            }
            Debug.Log(funcName + ":" + str1);

            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);

            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.xstargame.sdk.U3dPlugin");
                return;
            }
            //java方法没实现报错处理
            string arg1 = "strNull";
            string arg2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            // Handles arguments the same way as U3dCallSDK but without the specialAds check, and
            // calls the plugin's TestReport method.
            U3dPlugin.CallStatic("TestReport", funcName, arg1, arg2);
        }
        catch (System.Exception e)
        {
            Debug.Log("not find func" + e);
        }

    }

    #endregion
}
