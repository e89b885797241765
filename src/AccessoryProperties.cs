/*
 * Describes one purchasable accessory and keeps its ownership in LocalPlayer's item list, fetching
 * the LocalPlayer instance lazily on first use.
 */
using UnityEngine;

public class AccessoryProperties : MonoBehaviour
{
    public int ID = -1;
    public AccessoryType Type;
    public string Name;
    public string IAPId;
    public int Price;

    public int UnlockValue
    {
        get
        {
            return 0;
        }
    }

    private LocalPlayer _local;
    public bool Owned
    {
        get
        {
            if (_local == null)
            {
                _local = LocalPlayer.Instance();
            }
            // ID 0 counts as owned without a lookup, while the default ID of -1 is looked up like
            // any other.
            return ID == 0 || _local.IsItem(ID);
        }
        set
        {
            if (_local == null)
            {
                _local = LocalPlayer.Instance();
            }

            // Only positive IDs are written, so setting Owned on ID 0 or -1 changes nothing.
            if (ID > 0)
            {
                if (value)
                {
                    _local.AddItem(ID);
                }
                else
                {
                    _local.RemoveItem(ID);
                }
            }
        }
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }
}
