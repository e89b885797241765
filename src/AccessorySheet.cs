using System.Collections.Generic;

/// <summary>
/// Sheet that lists the accessories of one type, handed over by AccessoriesSheet with the camera path that
/// led to it.
/// </summary>
public class AccessorySheet : SSMenuSheet
{
    public List<AccessoryProperties> Accessories;
    public AccessoryType AccessoryType;
    public CameraPathAnimator PrevAnim;
}
