/*
 * Loads two comma-separated translation files from Resources into lookup maps, one for label text
 * and one for Tag strings. The manager exposes itself through a static instance that survives
 * scene loads, and Localization_CN and TagLocaliztion read its maps.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 提供查找翻译功能
/// </summary>
/// 
public class LocalizationManager : MonoBehaviour
{
    public static bool muchMoney = false;
    public static LocalizationManager instance;
    public Dictionary<string, string> localizationMap = new Dictionary<string, string>();

    public Dictionary<string, string> tagLocalizationMap = new Dictionary<string, string>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        TextAsset m_FileInfo = Resources.Load("Localization_cn") as TextAsset;
        TextAsset TagFileInfo = Resources.Load("LocalizationTag_cn") as TextAsset;
        string[] lineArray = m_FileInfo.text.Split('\n');
        string[] tagLineArray = TagFileInfo.text.Split('\n');

        for (int i = 0; i < lineArray.Length; i++)
        {
            // Each line must be exactly key,value. A line with fewer than two fields, such as a
            // blank line, is skipped silently. A line whose text contains a comma splits into more
            // fields and is logged instead of loaded. A repeated key makes Add throw, which stops
            // loading the rest.
            string[] splitText = lineArray[i].Split(',');
            if (splitText.Length < 2)
                continue;
            if (splitText.Length == 2)
            {
                localizationMap.Add(splitText[0], splitText[1]);
            }
            else
            {
                Debug.LogError(string.Format("请检查 Localization_cn.txt 中的第{0}行文本", i + 1));
                continue;
            }

        }
        for (int i = 0; i < tagLineArray.Length; i++)
        {
            string[] splitText = tagLineArray[i].Split(',');
            if (splitText.Length < 2)
                continue;
            if (splitText.Length == 2)
            {
                tagLocalizationMap.Add(splitText[0], splitText[1]);
            }
            else
            {
                Debug.LogError(string.Format("请检查 LocalizationTag_cn.txt 中的第{0}行文本", i + 1));
                continue;
            }

        }
    }
}
