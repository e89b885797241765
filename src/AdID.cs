/// <summary>
/// Holds the string codes passed to UnityConnectSDK, one per named purpose. The water, fuel and
/// money video codes also arrive back in SDKCallU3D replies, so they must match the cases handled
/// there.
/// </summary>
public class AdID
{
    public static readonly string initAndroid = "800";
    public static readonly string kefu = "100";
    public static readonly string QuitGame = "111";
    public static readonly string OpenBannerTop = "104";
    public static readonly string OpenBannerBottom = "126";
    public static readonly string OpenOriginateBannerTop = "128";
    public static readonly string OpenOriginateBannerBottom = "129";
    public static readonly string CloseBanner = "112";
    public static readonly string GetSth = "101";
    public static readonly string InsertAD_01 = "106";
    public static readonly string StartGame = "107";
    public static readonly string ADForWater = "50";
    public static readonly string ADForFuel = "51";
    public static readonly string ADForMoney = "52";
}
