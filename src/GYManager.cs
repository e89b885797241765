/*
 * Maps a release's download name to a CompanyName and loads per-company text resources. ReleaseInf
 * is the editor asset that supplies those names and the display strings read by About and
 * DisplayWelcom.
 */
using UnityEngine;

/// <summary>
/// 包含所有对公包
/// </summary>
public static class GYManager 
{
   public static CompanyName GetName(string companyName)
    {
        // The checks run in order and the first substring match wins, so a name containing several
        // company strings gets the earliest one. A name with no match gives None, and a null name
        // throws.
        if (companyName.Contains("璀璨互联"))
            return CompanyName.cchl;
        else if (companyName.Contains("璀璨时空"))
            return CompanyName.ccsk;
        else if (companyName.Contains("瀚索软件"))
            return CompanyName.hs;
        else if (companyName.Contains("金凤凰"))
            return CompanyName.jfh;
        else if (companyName.Contains("灵运通"))
            return CompanyName.lyt;
        else if (companyName.Contains("赛诺斯"))
            return CompanyName.sns;
        else if (companyName.Contains("塞卓联合"))
            return CompanyName.szlh;
        else if (companyName.Contains("跃乐游"))
            return CompanyName.yly;
        else if (companyName.Contains("指尖灵动"))
            return CompanyName.zjld;
        else if (companyName.Contains("掌娱互联"))
            return CompanyName.zyhl;
        else if (companyName.Contains("指娱天地"))
            return CompanyName.zytd;
        else
            return CompanyName.None;
    }


    /// <summary>
    /// companyName:raw文件夹下对应的子文件夹名称
    /// fileName：文件名称
    /// </summary>
   public static string LoadInfo(string companyName,string fileName)
    {
        // With companyName szlh and fileName yhxy this loads Resources/raw/szlh/yhxy, with no file
        // extension, and a missing asset makes Load return null so reading .text throws.
        string path = "raw/" + companyName+"/" + fileName;
        return Resources.Load<TextAsset>(path).text;
    }


}


[CreateAssetMenu(fileName = "ReleaseInf",menuName = "ReleaseInformation",order = 2)]
public class ReleaseInf:ScriptableObject
{
    [Space(10)]
    public string gameName;
    [Space(10)]
    public string yyDownloadName;
    [Space(10)]
    [TextArea(1,2)]
    public string baseInf_CompanyName;
    [TextArea(3,7)]
    public string totalInf;

    private void OnValidate()
    {
    }
}
