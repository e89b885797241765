/*
 * Handles a click on an accessory category button. The clicked button's Tag value names an
 * AccessoryType, the vehicle's accessories of that type go to the Accessory sheet, and the
 * matching camera path animation, if there is one, plays as that sheet opens. VIM must be set
 * before OnAccessory runs, because the filter reads its Accessories.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AccessoriesSheet : SSMenuSheet
{
    public AccessorySheet Accessory;
	
	public CameraPathAnimator ToMisc;
    public CameraPathAnimator ToBeacons;
    public CameraPathAnimator ToExhaust;
    public CameraPathAnimator ToBullbar;
    public CameraPathAnimator ToSunshade;

    private VehicleInputManager _vim;

    public VehicleInputManager VIM
    {
        get { return _vim; }
        set { _vim = value; }
    }

    public void OnAccessory()
    {
        Tag tag = UIButton.current.GetComponent<Tag>();

        List<AccessoryProperties> accs = new List<AccessoryProperties>();
        foreach (AccessoryProperties acc in _vim.Accessories)
        {
            if ((int)acc.Type == tag.IntValue)
            {
                accs.Add(acc);
            }
        }

        // A type with no case here leaves anim null, so the sheet opens with the default
        // TransitionTime and the camera does not move.
        CameraPathAnimator anim = null;
        AccessoryType type = (AccessoryType) tag.IntValue;
        switch (type)
        {
            case AccessoryType.eBeacons:
                anim = ToBeacons;
                break;
            case AccessoryType.eBullbar:
                anim = ToBullbar;
                break;
            case AccessoryType.eExhaust:
                anim = ToExhaust;
                break;
            case AccessoryType.eMisc:
                anim = ToMisc;
                break;
            case AccessoryType.eSunshade:
                anim = ToSunshade;
                break;
        }

        Accessory.Accessories = accs;
        Accessory.AccessoryType = type;
        Accessory.PrevAnim = anim;

        // The animation plays only when ActivateSheet reports success, and its duration is used as
        // the transition time.
        if (_manager.ActivateSheet(Accessory, false, anim == null ? TransitionTime : anim.animationDuration) &&
            anim != null)
        {
            anim.PlayForward();
        }
    }
}
