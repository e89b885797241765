using UnityEngine;

/// <summary>
/// Values attached to an object, such as a menu button's accessory type.
/// </summary>
public class Tag : MonoBehaviour
{
    public int IntValue;
    public string StringValue;
}
