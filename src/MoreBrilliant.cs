/*
 * Shows the button and wires it to send code 902 when the SDK's query reply for that code starts
 * with 1. A reply of 0 hides the button, and any other reply leaves it as placed in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreBrilliant : MonoBehaviour
{
    public Button morebrilliantBtn;
    void Awake()
    {
        if (UnityConnectSDK.U3dCallSDKReturnString("902")[0] == "0")
        {
            morebrilliantBtn.gameObject.SetActive(false);     
        }
        if (UnityConnectSDK.U3dCallSDKReturnString("902")[0] == "1")
        {
            morebrilliantBtn.gameObject.SetActive(true);
            morebrilliantBtn.onClick.AddListener(() =>
            {
                UnityConnectSDK.U3dCallSDK("902");
            });
        }
        
    }

    private static UnityEngine.Events.UnityAction cc;
}
