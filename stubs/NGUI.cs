// Stand-in for NGUI's UILabel and UIButton: the members the game's scripts call. It draws nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UIButton : MonoBehaviour
{
    /// <summary>The button whose click is being handled, set by NGUI around each click.</summary>
    public static UIButton current;
}
