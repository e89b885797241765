/*
 * Builds scenes out of the game's classes and the stub engine, then steps frames and checks what
 * changes. It covers the splash and scene load, the about panel and the time-stopping overlays,
 * and the accessories menu with its camera paths and saved ownership. The vision layout and a WWW
 * reader are checked too. The fields menu, sheet and the three buttons are filled by
 * AccessoriesMenu and used by Click and the accessory tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The splash, the about panel, the overlays, the accessories menu and the vision layout.</summary>
public class GameTests : SceneTest
{
    [Fact]
    public void SplashShowsReleaseTextAndLoadsLevelloaderAfterTwoSeconds()
    {
        Program.BootScene();
        DisplayWelcom welcome = Object.FindObjectOfType<DisplayWelcom>();
        // At 1/64 s a frame, 1.95 s rounds to 125 frames (about 1.953 s) and the extra 0.1 s to 6
        // more (about 2.047 s), which places the load between the two checks.
        Engine.Run(1.95f);
        Assert.Equal("Release information", welcome.inf.text);
        Assert.False(welcome.healthNoticePanel.activeSelf);
        Assert.Null(Engine.LoadedScene);

        Engine.Run(0.1f);
        Assert.Equal("Levelloader", Engine.LoadedScene);
        // The implicit bool is false for a destroyed object, so the splash went with the old
        // scene, while UtilityBlock survived the load.
        Assert.False(welcome);
        Assert.True(UtilityBlock.instance);
    }

    [Fact]
    public void AboutPanelOpensClosesAndSwitchesToItsSubPanels()
    {
        Program.BootScene();
        AboutPanel about = Add<AboutPanel>("About");
        // The open button sits under a child named GameObject and is never assigned to about, so
        // AboutPanel can only reach it through the hierarchy.
        Transform holder = new GameObject("GameObject").transform;
        holder.SetParent(about.transform);
        Button open = Add<Button>("AboutButton", holder);
        about.panel = new GameObject("Panel");
        about.privacyPanel = new GameObject("Privacy");
        about.userAgreementPanel = new GameObject("UserAgreement");
        about.closeButton = Add<Button>("Close");
        about.privacyBtn = Add<Button>("PrivacyButton");
        about.userAgreementBtn = Add<Button>("UserAgreementButton");
        // Child 0 is the hidden "Block" overlay that Program.Overlay added to UtilityBlock.
        GameObject overlay = UtilityBlock.instance.transform.GetChild(0).gameObject;
        // One frame runs Start on the new behaviours before any click is simulated.
        Engine.Frame();

        open.onClick.Invoke();
        Assert.True(about.panel.activeSelf);
        Assert.True(overlay.activeSelf);
        Assert.Equal(0, Time.timeScale);

        about.privacyBtn.onClick.Invoke();
        Assert.True(about.privacyPanel.activeSelf);
        Assert.False(about.panel.activeSelf);
        // The privacy button hid the main panel, so the panel is opened again before the next
        // sub-panel; time stays stopped while either sub-panel is shown.
        open.onClick.Invoke();
        about.userAgreementBtn.onClick.Invoke();
        Assert.True(about.userAgreementPanel.activeSelf);
        Assert.False(about.panel.activeSelf);
        Assert.Equal(0, Time.timeScale);

        open.onClick.Invoke();
        about.closeButton.onClick.Invoke();
        Assert.False(about.panel.activeSelf);
        Assert.False(overlay.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OverlaysStopTimeWhileShownAndKeyQFlipsThem()
    {
        Program.BootScene();
        Engine.Frame();
        // Program.Overlay was called twice on UtilityBlockAD, so child 0 is "Block" and child 1 is
        // "UGUIBlock".
        GameObject block = UtilityBlock.instance.transform.GetChild(0).gameObject;
        GameObject[] adBlocks = { UtilityBlockAD.instance.transform.GetChild(0).gameObject,
            UtilityBlockAD.instance.transform.GetChild(1).gameObject };

        UtilityBlock.instance.Show();
        Assert.True(block.activeSelf);
        Assert.Equal(0, Time.timeScale);
        UtilityBlock.instance.Hide();
        Assert.False(block.activeSelf);
        Assert.Equal(1, Time.timeScale);

        UtilityBlockAD.instance.Show();
        Assert.All(adBlocks, b => Assert.True(b.activeSelf));
        Assert.Equal(0, Time.timeScale);
        UtilityBlockAD.instance.Hide();
        Assert.All(adBlocks, b => Assert.False(b.activeSelf));
        Assert.Equal(1, Time.timeScale);

        // PressKey holds Q for the next frame only; that frame shows the overlays, yet time keeps
        // running, unlike Show, and the following keyless frame leaves them shown.
        Engine.PressKey(KeyCode.Q);
        Engine.Frame();
        Assert.True(block.activeSelf);
        Assert.All(adBlocks, b => Assert.True(b.activeSelf));
        Assert.Equal(1, Time.timeScale);
        Engine.Frame();
        Assert.True(block.activeSelf);
    }

    AccessoriesSheet menu;
    AccessorySheet sheet;
    UIButton beacons, exhaust, unlisted;

    /// <summary>The accessories menu, open, for a vehicle with two beacons and an exhaust; beacons and exhaust
    /// have camera paths.</summary>
    void AccessoriesMenu()
    {
        SSMenuManager manager = Add<SSMenuManager>("Menu");
        menu = Add<AccessoriesSheet>("Accessories", manager.transform);
        manager.CurrentSheet = menu;
        // The sheet is created inactive, so it only becomes active when the manager's transition
        // shows it.
        sheet = Add<AccessorySheet>("Accessory", manager.transform, false);
        menu.Accessory = sheet;
        menu.ToBeacons = Add<CameraPathAnimator>("ToBeacons");
        menu.ToBeacons.animationDuration = 1.5f;
        menu.ToExhaust = Add<CameraPathAnimator>("ToExhaust");
        menu.VIM = Add<VehicleInputManager>("Vehicle");
        // The order gives beacons at index 0 and 2 and exhaust at index 1, which the beacons test
        // checks.
        foreach (AccessoryType type in new[] { AccessoryType.eBeacons, AccessoryType.eExhaust, AccessoryType.eBeacons })
        {
            AccessoryProperties acc = Add<AccessoryProperties>(type.ToString(), menu.VIM.transform);
            acc.Type = type;
            menu.VIM.Accessories.Add(acc);
        }
        beacons = Button((int)AccessoryType.eBeacons);
        exhaust = Button((int)AccessoryType.eExhaust);
        // 9 is outside AccessoryType, whose values run from 0 to 4.
        unlisted = Button(9);
        Engine.Frame();
    }

    UIButton Button(int type)
    {
        UIButton button = Add<UIButton>("Button" + type);
        button.gameObject.AddComponent<Tag>().IntValue = type;
        return button;
    }

    /// <summary>
    /// Mirrors NGUI, which sets UIButton.current around each click handler.
    /// </summary>
    void Click(UIButton button)
    {
        UIButton.current = button;
        menu.OnAccessory();
        UIButton.current = null;
    }

    [Fact]
    public void AccessoryButtonOpensTheSheetOfItsTypeAfterTheCameraPath()
    {
        AccessoriesMenu();
        Click(beacons);
        Assert.Equal(AccessoryType.eBeacons, sheet.AccessoryType);
        Assert.Equal(new[] { menu.VIM.Accessories[0], menu.VIM.Accessories[2] }, sheet.Accessories);
        Assert.Same(menu.ToBeacons, sheet.PrevAnim);
        Assert.True(menu.ToBeacons.isPlaying);
        Assert.False(menu.gameObject.activeSelf);

        // The manager refuses while the transition is under way: no path plays.
        Click(exhaust);
        Assert.False(menu.ToExhaust.isPlaying);

        // ToBeacons lasts 1.5 s; 1.4 s is 90 frames (about 1.406 s) and 0.2 s adds 13 (about 1.609
        // s), so the sheet appears between the checks.
        Engine.Run(1.4f);
        Assert.False(sheet.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.True(sheet.gameObject.activeSelf);
    }

    [Fact]
    public void AccessoryTypeWithoutPathOpensAfterTransitionTime()
    {
        AccessoriesMenu();
        Click(unlisted);
        Assert.Empty(sheet.Accessories);
        Assert.Null(sheet.PrevAnim);
        Assert.False(menu.ToBeacons.isPlaying || menu.ToExhaust.isPlaying);
        // With the default TransitionTime of 0.5 s, waiting 0.55 s passes the manager's wait.
        Engine.Run(menu.TransitionTime + 0.05f);
        Assert.True(sheet.gameObject.activeSelf);
    }

    [Fact]
    public void AccessoryOwnershipIsSavedForPositiveIdsOnly()
    {
        AccessoryProperties acc = Add<AccessoryProperties>("Acc");
        // ID 0 reads as owned without anything saved.
        acc.ID = 0;
        Assert.True(acc.Owned);

        acc.ID = 5;
        Assert.False(acc.Owned);
        acc.Owned = true;
        // Reset drops the objects but not the PlayerPrefs file, so a new object with the same ID
        // reads the ownership saved before.
        Engine.Reset();
        AccessoryProperties nextLaunch = Add<AccessoryProperties>("Acc");
        nextLaunch.ID = 5;
        Assert.True(nextLaunch.Owned);
        nextLaunch.Owned = false;
        Assert.False(nextLaunch.Owned);

        // For a negative ID setting Owned has no effect, and it stays false.
        nextLaunch.ID = -2;
        nextLaunch.Owned = true;
        Assert.False(nextLaunch.Owned);

        nextLaunch.Show(false);
        Assert.False(nextLaunch.gameObject.activeSelf);
        nextLaunch.Show(true);
        Assert.True(nextLaunch.gameObject.activeSelf);
    }

    [Fact]
    public void VisionTriggerScalesThenPlacesOneFrameLater()
    {
        // Only ui gets a RectTransform; with activeInVisionA false, its scale is set to zero in
        // the first frame, while plain keeps scale 1.
        VisionTrigger ui = new GameObject("UI", typeof(RectTransform)).AddComponent<VisionTrigger>();
        ui.pos = new Vector3(3, 4, 5);
        ui.activeInVisionA = false;
        VisionTrigger plain = Add<VisionTrigger>("Plain");
        plain.pos = new Vector3(6, 7, 8);
        RectTransform rect = ui.GetComponent<RectTransform>();

        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, 0), ui.transform.localScale);
        Assert.Equal(new Vector3(1, 1, 1), plain.transform.localScale);
        Assert.Equal(new Vector2(0, 0), rect.anchoredPosition);
        Assert.Equal(new Vector3(0, 0, 0), plain.transform.localPosition);

        // The second frame places pos: on the RectTransform it goes to anchoredPosition as x and y
        // only, leaving localPosition at zero, while plain gets it as localPosition.
        Engine.Frame();
        Assert.Equal(new Vector2(3, 4), rect.anchoredPosition);
        Assert.Equal(new Vector3(0, 0, 0), rect.localPosition);
        Assert.Equal(new Vector3(6, 7, 8), plain.transform.localPosition);

        // The context menu "t" applies pos to the RectTransform.
        ui.pos = new Vector3(9, 9, 9);
        // The test looks for the single non-public instance method that carries
        // ContextMenuAttribute.
        typeof(VisionTrigger).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
            .Single(m => m.GetCustomAttribute<ContextMenuAttribute>() != null).Invoke(ui, null);
        Assert.Equal(new Vector2(9, 9), rect.anchoredPosition);
    }

    [Fact]
    public void TestScriptReadsThroughWwwWithoutThrowing()
    {
        Add<TestScript>("Test");
        // 0.1 s is 6 frames; the engine logs any exception thrown by a lifecycle method or
        // coroutine with the "Error:" prefix, so none may appear.
        Engine.Run(0.1f);
        Assert.DoesNotContain("Error:", Log);
    }
}
