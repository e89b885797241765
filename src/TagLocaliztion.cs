/*
 * Replaces the sibling Tag's StringValue in Awake with its entry in LocalizationManager's tag map,
 * and skips empty values.
 */
using System;
using UnityEngine;
/// <summary>
/// 提供查找翻译功能
/// </summary>
/// 
public class TagLocaliztion : MonoBehaviour
{

    bool localized = false;

    void Awake()
    {
        if (localized)
            return;
        if (string.IsNullOrEmpty(GetComponent<Tag>().StringValue))
            return;
        try
        {
            // A value missing from the map throws; the object's name is logged and the exception
            // rethrown.
            if (GetComponent<Tag>().StringValue != LocalizationManager.instance.tagLocalizationMap[GetComponent<Tag>().StringValue])
            {
                GetComponent<Tag>().StringValue = LocalizationManager.instance.tagLocalizationMap[GetComponent<Tag>().StringValue];
                localized = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("ERROR Tag:" + gameObject.name);
            throw;
        }
    }
}
