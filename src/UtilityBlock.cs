using UnityEngine;

public class UtilityBlock : MonoBehaviour
{
    public static UtilityBlock instance;

    GameObject block;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The overlay is the first child, taken in Start, so Show or Hide called before Start
        // would fail.
        block = transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Debug toggle: Q flips the overlay without changing timeScale.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            block.SetActive(!block.activeInHierarchy);
        }
    }

    public void Show()
    {
        // Freezes time-scaled gameplay while the overlay is shown; Hide always sets timeScale back
        // to 1, whatever it was before.
        Time.timeScale = 0;
        block.SetActive(true);
    }

    public void Hide()
    {
        Time.timeScale = 1;
        block.SetActive(false);
    }
}
