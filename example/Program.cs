// The start: does Unity's part for the boot scene. It creates the objects that scene holds, with the game's
// own classes, then steps frames for the seconds of game time given as the argument (default 130) and exits.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        BootScene();
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 130;
        float timeScale = Time.timeScale;
        for (int n = (int)(seconds / Engine.DeltaTime); n > 0; n--)
        {
            Engine.Frame();
            if (Time.timeScale != timeScale)
            {
                timeScale = Time.timeScale;
                Debug.Log(timeScale == 0 ? "Overlay shown, time stopped" : "Overlay hidden, time runs");
            }
        }
    }

    /// <summary>The boot scene's objects; AdManager is disabled, as the scene holds it.</summary>
    public static void BootScene()
    {
        GameObject sdk = new GameObject(com.xstargame.sdk.U3dPlugin.GameObjectName);
        sdk.AddComponent<AdManager>().enabled = false;
        sdk.AddComponent<UnityConnectSDK>();

        Overlay(new GameObject("UtilityBlock"), "Block").AddComponent<UtilityBlock>();
        Overlay(Overlay(new GameObject("UtilityBlockAD"), "Block"), "UGUIBlock").AddComponent<UtilityBlockAD>();
        new GameObject("LocalizationManager").AddComponent<LocalizationManager>();

        GameObject splash = new GameObject("Splash");
        DisplayWelcom welcome = splash.AddComponent<DisplayWelcom>();
        welcome.inf = splash.AddComponent<Text>();
        welcome.healthNoticePanel = new GameObject("HealthNotice");
        welcome.releaseInf = ScriptableObject.CreateInstance<ReleaseInf>();
        welcome.releaseInf.totalInf = "Release information";
    }

    /// <summary>Adds a hidden overlay child to the object.</summary>
    static GameObject Overlay(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.SetActive(false);
        child.transform.SetParent(parent.transform);
        return parent;
    }
}
