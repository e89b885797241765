using UnityEngine;

/// <summary>
/// A menu sheet; the SSMenuManager in the scene opens and closes it.
/// </summary>
public class SSMenuSheet : MonoBehaviour
{
    public float TransitionTime = 0.5f;

    protected SSMenuManager _manager;

    void Start()
    {
        _manager = FindObjectOfType<SSMenuManager>();
    }
}
