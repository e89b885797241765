/*
 * Owns a two-child overlay that survives scene loads. Show sets timeScale to 0 and activates both
 * children, and Hide sets timeScale back to 1 and deactivates them. UnityConnectSDK shows it
 * before interstitials and hides it when the SDK reports an ad closed.
 */
using UnityEngine;

public class UtilityBlockAD : MonoBehaviour
{



    public static UtilityBlockAD instance;

    GameObject block;
    GameObject uguiBlock;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        block = transform.GetChild(0).gameObject;
        uguiBlock = transform.GetChild(1).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Q toggles each child against its own state and leaves timeScale unchanged.
            block.SetActive(!block.activeInHierarchy);
            uguiBlock.SetActive(!uguiBlock.activeInHierarchy);
        }
    }

    public void Show()
    {
        Time.timeScale = 0;
        block.SetActive(true);
        uguiBlock.SetActive(true);
    }

    public void Hide()
    {
        Time.timeScale = 1;
        block.SetActive(false);
        uguiBlock.SetActive(false);
    }
}
