/*
 * Schedules banner and interstitial ads from Update using two Time.time stopwatches. Until the
 * first ad has been shown, both wait adDelay; after that, banners repeat every bannerInterval,
 * doubled for one round after SelfCloseBanner, and interstitials repeat every insertInterval. The
 * first-ad flag is a static field saved to PlayerPrefs, and UnityConnectSDK also reads it to hold
 * back the specialAds codes.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static int firstAd = 1; // 判断是否是第一次需要展示广告

    public static List<string> specialAds;

    /// <summary>
    /// Banner广告展示的间隔
    /// </summary>
    float bannerInterval = 30;
    float bannerStartT;

    /// <summary>
    /// 插屏广告的间隔
    /// </summary>

    float insertInterval = 50;
    float insertStartT;

    /// <summary>
    /// 第一次广告展示的间隔
    /// </summary>

    float adDelay = 120;

    /// <summary>
    /// 是否是第一次展示广告
    /// </summary>

    bool firstOpen = true;

    private int closeMul = 1; // 是否是自己关闭banner广告

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        specialAds = new List<string>(new string[] {
            AdID.OpenBannerTop,
            "105",
            AdID.InsertAD_01,
            "113",
            "132",
        });
    }

    // Start is called before the first frame update
    void Start()
    {
        bannerStartT = Time.time;
        insertStartT = Time.time;
        Debug.Log("Banner开始计时:" + Time.time);
        // Because the flag is read from PlayerPrefs, only a launch before any ad has shown waits
        // adDelay, and later launches use the normal intervals from the start.
        firstAd = PlayerPrefs.GetInt("firstAd", 1);

        Debug.Log("FxxxxxxxxxxxxxxxA" + firstAd);
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with firstAd 0 and closeMul 2, the banner fires once more than 60 seconds have
        // passed since bannerStartT.
        if ((Time.time - bannerStartT) > (firstAd == 1 ? adDelay : bannerInterval * closeMul) )
        {
            if (firstAd == 1)
            {
                firstAd = 0;
                PlayerPrefs.SetInt("firstAd", 0);
            }
            Debug.Log("Banner第一次正式展示:" + Time.time);
            if (UnityConnectSDK.U3dCallSDKReturnString(AdID.OpenBannerTop)[0] == "1")
            {
                UnityConnectSDK.U3dCallSDK(AdID.OpenBannerTop);
            }
            bannerStartT = Time.time;
            closeMul = 1;
        }

        if ((Time.time - insertStartT) > (firstAd == 1 ? adDelay : insertInterval))
        {
            if (firstAd == 1)
            {
                firstAd = 0;
                PlayerPrefs.SetInt("firstAd", 0);
            }
            UnityConnectSDK.instance.InsertAD(AdID.InsertAD_01);
            insertStartT = Time.time;
        }
    }

    public void SelfCloseBanner()
    {
        bannerStartT = Time.time;
        // This affects only the next banner wait, because showing a banner resets closeMul to 1.
        closeMul = 2;
    }
}
