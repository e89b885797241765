/*
 * In Start, sets the object's scale to zero when activeInVisionA is false. One frame later it
 * moves the object to pos, using anchoredPosition on UI objects and localPosition otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Scale调节  位置调节
public class VisionTrigger : MonoBehaviour
{
    public Vector3 pos;
    public bool activeInVisionA = true;
    public bool activeInVisionB = true;
    public bool activeInVisionC = true;
    public bool affectPos = true;

    IEnumerator Start()
    {
        transform.localScale *= activeInVisionA ? 1 : 0;

        yield return null;

        if (affectPos)
        {
            if (GetComponent<RectTransform>())
            {
                GetComponent<RectTransform>().anchoredPosition = pos;
            }
            else
            {
                transform.localPosition = pos;
            }
        }
    }

    /// <summary>
    /// This context menu entry applies pos from the editor and needs a RectTransform on the object.
    /// </summary>
    [ContextMenu("t")]
    void ApplyPos()
    {
        GetComponent<RectTransform>().anchoredPosition = pos;
    }
}
