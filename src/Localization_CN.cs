/*
 * Replaces a UILabel's text in Awake with the entry for ID in LocalizationManager's label map.
 */
using UnityEngine;
//功能:统一管理文本内容翻译
//用法:仅适用于UILabel,挂至UILabel,ID字段填写翻译文本中定义的ID。
public class Localization_CN : MonoBehaviour
{
    public string ID;
    bool localized = false;
    private void Awake()
    {
        if (localized)
            return;
        try
        {
            // An ID missing from the map throws; the ID is logged and the exception rethrown, so
            // the map must already be filled when this Awake runs.
            if (GetComponent<UILabel>().text != LocalizationManager.instance.localizationMap[ID])
            {
                GetComponent<UILabel>().text = LocalizationManager.instance.localizationMap[ID];
                localized = true;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("ERROR:" + ID);
            throw;
        }

    }
}
