using UnityEngine;

/// <summary>
/// The local player's owned items, saved with PlayerPrefs so they outlast the run.
/// </summary>
public class LocalPlayer
{
    private static LocalPlayer _instance;

    public static LocalPlayer Instance()
    {
        if (_instance == null)
        {
            _instance = new LocalPlayer();
        }
        return _instance;
    }

    public bool IsItem(int id)
    {
        return PlayerPrefs.GetInt("Item" + id, 0) == 1;
    }

    public void AddItem(int id)
    {
        PlayerPrefs.SetInt("Item" + id, 1);
    }

    public void RemoveItem(int id)
    {
        PlayerPrefs.SetInt("Item" + id, 0);
    }
}
