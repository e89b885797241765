/*
 * Fills an about screen: it shows the company and game names from a ReleaseInf asset, maps that
 * asset's download name to a CompanyName, then downloads two text files from a folder named after
 * that enum value into the yh and ys labels. Both downloads run at once as coroutines and may
 * finish in any order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public enum CompanyName
{
    lyt,
    jfh,
    sns,
    hs,
    cchl,
    ccsk,
    szlh,
    yly,
    zyhl,
    zytd,
    zjld,
    None
}
public class About : MonoBehaviour
{
    public ReleaseInf releaseInf;
    CompanyName companyName;

    public Text yh;
    public Text ys;
    public Text company;
    public Text game;
    private void Start()
    {
        company.text ="公司名称:"+ releaseInf.baseInf_CompanyName;
        game.text = "游戏名称:" + releaseInf.gameName;
        // A download name that matches no company gives None, so the requests go to a folder named
        // None.
        companyName = GYManager.GetName(releaseInf.yyDownloadName);
        Debug.Log("companyName========" + companyName.ToString());
        Load("https://downloads.example/apk/raw/", companyName.ToString());
    }
    public void Load(string path, string companyName)
    {
        string folder = path + companyName;
        StartCoroutine(GetText(folder, "yhxy"));
        StartCoroutine(GetText(folder, "yszc"));
    }

    public IEnumerator GetText(string path,string fileName)
    {
        string info = path + "/"+ fileName + ".txt";
        Debug.Log("info==" + info);
        WWW w = new WWW(info);
        yield return w;
        Debug.Log("w==" + w.text);
        // The file name picks the target label, and any other name downloads the text and then
        // discards it.
        switch (fileName)
        {
            case "yhxy":
                yh.text = w.text;
                break;
            case "yszc":
                ys.text = w.text;
                break;
            default:
                break;
        }
        w.Dispose();
    }
}
