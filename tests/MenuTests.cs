/*
 * Drives the main menu by button name and checks the panels it shows, the values it saves and the
 * scenes, links and purchases it asks for. SceneTest's constructor runs before each test's own and
 * wipes the engine and GlobalConstant's public fields, so every test starts as a new game. Tests
 * run one at a time because this state is static. MenuTests then saves 250 coins, builds the menu
 * and runs one frame before any click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and a fresh GlobalConstant, as a new run of the game.
/// </summary>
public abstract class SceneTest
{
    protected const float Frame = 1f / 60;

    protected SceneTest()
    {
        Host.Reset();
        // Each public field of GlobalConstant gets a new default of its type, which is zero or
        // false for value types, so a flag set by one test can't carry into the next.
        foreach (var field in typeof(GlobalConstant).GetFields())
            field.SetValue(null, System.Activator.CreateInstance(field.FieldType));
    }
}

public class MenuTests : SceneTest
{
    readonly MainMenu menu;

    public MenuTests()
    {
        // This is saved before the menu is built, so the menu starts from a known 250 that later
        // sums are checked against.
        PlayerPrefs.SetInt("Coins", 250);
        menu = Scenes.Menu();
        Host.Frame(Frame);
    }

    [Fact]
    public void ButtonsOpenAndClosePanels()
    {
        menu.BtnClick("btnSetting");
        Assert.True(menu.settingPannel.activeSelf);
        Assert.False(menu.menuStart.activeSelf);
        menu.BtnClick("btnBackSetting");
        Assert.False(menu.settingPannel.activeSelf);
        Assert.True(menu.menuStart.activeSelf && menu.mainMenu.activeSelf);

        menu.BtnClick("BtnAchivement");
        Assert.True(menu.achivement.activeSelf);
        Assert.False(menu.mainMenu.activeSelf);
        menu.BtnClick("btnPlay");
        Assert.False(menu.achivement.activeSelf || menu.mainMenu.activeSelf);

        // The lost-data panel is opened by hand. No must close it without opening selection or
        // touching the 250 saved coins, unlike btnYes.
        menu.lostDataPannel.SetActive(true);
        menu.BtnClick("btnNo");
        Assert.False(menu.lostDataPannel.activeSelf);
        Assert.False(menu.selectionPannel.activeSelf);
        Assert.Equal(250, Data.Instance.GetCoins());
    }

    [Fact]
    public void StoreBackReturnsToWhereItWasOpened()
    {
        menu.BtnClick("BtnStore");
        Assert.True(menu.storePannel.activeSelf);
        Assert.False(menu.mainMenu.activeSelf);
        menu.BtnClick("BtnStoreback");
        Assert.True(menu.mainMenu.activeSelf);
        Assert.False(menu.storePannel.activeSelf);

        // Once Play or Stunt mode has hidden the main menu, Store then Back must leave both hidden
        // rather than reopen the main menu.
        menu.BtnClick("btnPlay");
        menu.BtnClick("BtnStore");
        menu.BtnClick("BtnStoreback");
        Assert.False(menu.mainMenu.activeSelf || menu.storePannel.activeSelf);

        menu.BtnClick("BtnStuntMode");
        menu.BtnClick("BtnStore");
        menu.BtnClick("BtnStoreback");
        Assert.False(menu.mainMenu.activeSelf || menu.storePannel.activeSelf);
    }

    [Fact]
    public void UnknownButtonDoesNothing()
    {
        var panels = new[] { menu.mainMenu, menu.menuStart, menu.settingPannel, menu.storePannel, menu.achivement };
        var before = panels.Select(p => p.activeSelf).ToArray();
        // This differs from btnSetting only in case, so matching must be case-sensitive: no panel
        // changes and no scene is asked for.
        menu.BtnClick("btnsetting");
        Assert.Equal(before, panels.Select(p => p.activeSelf));
        Assert.Null(SceneManager.asked);
    }

    [Fact]
    public void QualityIsSetTickedSavedAndRestored()
    {
        string[] buttons = { "LowQuality", "MidQuality", "HighQuality" };
        for (int level = 0; level < 3; level++)
        {
            menu.BtnClick(buttons[level]);
            Assert.Equal(level, QualitySettings.GetQualityLevel());
            Assert.Equal(level, Data.Instance.GetQuailty());
            Assert.Equal(new[] { level }, Enumerable.Range(0, 3).Where(i => menu.checkBoxImage[i].activeSelf));
        }
        menu.BtnClick("MidQuality");
        // The engine level is forced to 0, so the new menu can only get 1 from the saved choice;
        // its first frame restores it and ticks box 1.
        QualitySettings.SetQualityLevel(0);
        var next = Scenes.Menu();
        Host.Frame(Frame);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { false, true, false }, next.checkBoxImage.Select(b => b.activeSelf));
    }

    [Fact]
    public void MoneyTextShowsSavedCoinsAndSavesChanges()
    {
        Assert.Equal("250", menu.moneyText.text);
        // No click is involved: the menu reads the money every frame into both its text and the
        // save, so 250 becomes 400.
        GlobalConstant.money = 400;
        Host.Frame(Frame);
        Assert.Equal("400", menu.moneyText.text);
        Assert.Equal(400, Data.Instance.GetCoins());
    }

    [Fact]
    public void SliderSetsVolumeEachFrame()
    {
        menu.soundBar.value = 0.3f;
        Host.Frame(Frame);
        Assert.Equal(0.3f, AudioListener.volume);
    }

    [Fact]
    public void ModeButtonsSetTheMode()
    {
        // Open World, mode 6, is kept out of this list because it also asks for scene build index
        // 2, while these six ask for none.
        var modes = new[] { ("BtnChaseMode", 1), ("BtnDriveMode", 2), ("BtnShootMode", 3), ("BtnRaceMode", 4), ("BtFightMode", 5), ("BtnStuntMode", 7) };
        foreach (var (button, mode) in modes)
        {
            menu.BtnClick(button);
            Assert.Equal(mode, GlobalConstant.Mode);
        }
        Assert.Null(SceneManager.asked);
        menu.BtnClick("BtOpenWorldMode");
        Assert.Equal(6, GlobalConstant.Mode);
        Assert.Equal(2, SceneManager.asked);
    }

    [Fact]
    public void LevelButtonsSetTheirValueAndLoad()
    {
        menu.BtnClick("PlayPrevious");
        Assert.Equal(2, SceneManager.asked);
        menu.LevelBtnClick(4);
        Assert.Equal((4, "LoadingScene"), (GlobalConstant.currentLevel, SceneManager.asked));
        menu.MegaRampBtnClick(3);
        Assert.Equal((3, 4), (GlobalConstant.vehicleType, GlobalConstant.currentLevel));
        menu.RaceingMode();
        Assert.Equal(4, GlobalConstant.Mode);
        menu.OpenWorldMode();
        Assert.Equal(6, GlobalConstant.Mode);
        // This is cleared because LevelBtnClick already asked for LoadingScene; without it, the
        // last check would pass even if StuntMode asked for nothing.
        SceneManager.asked = null;
        menu.StuntMode(9);
        Assert.Equal((9, 7, "LoadingScene"), (GlobalConstant.currentLevel, GlobalConstant.Mode, SceneManager.asked));
    }

    [Fact]
    public void YesWipesSaveAndOpensSelectionWithCameraReset()
    {
        var cam = menu.selection.selectionCamera;
        var start = cam.position;
        // The camera is moved away first, so the last check proves btnYes puts it back at its
        // start.
        cam.position = new Vector3(9, 9, 9);
        menu.lostDataPannel.SetActive(true);
        menu.BtnClick("btnYes");
        Assert.Equal(0, Data.Instance.GetCoins());
        Assert.True(menu.selectionPannel.activeSelf);
        Assert.False(menu.mainMenu.activeSelf || menu.lostDataPannel.activeSelf);
        Assert.Equal(start, cam.position);
    }

    [Fact]
    public void PurchasesGrantOnlyWhenPaid()
    {
        // Store.pays starts false, so these purchases are recorded in order but grant nothing:
        // each product id's saved value stays 0.
        menu.BtnClick("BtnUnlockAll");
        menu.BtnClick("RemoveAds");
        Assert.Equal(new[] { MyIAPManager_GT.purchaseIDController[6].purchaseID, "remove_ads" }, Store.asked);
        Assert.All(Store.asked, id => Assert.Equal(0, PlayerPrefs.GetInt(id)));

        // Once the store pays, the same two buttons set each id's value to 1. Assert.All also
        // covers the earlier entries, which share those ids.
        Store.pays = true;
        menu.BtnClick("BtnUnlockAll");
        menu.BtnClick("RemoveAds");
        Assert.All(Store.asked, id => Assert.Equal(1, PlayerPrefs.GetInt(id)));
    }

    [Fact]
    public void LinksOpenStorePagesAndExitQuits()
    {
        menu.BtnClick("btnRateUs");
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, Application.openedURL);
        menu.BtnClick("btnMore");
        Assert.Contains("store/apps/developer?id=", Application.openedURL);
        Assert.False(Application.quitAsked);
        menu.BtnClick("btnExit");
        Assert.True(Application.quitAsked);
        // This is reset so the next check proves Yes itself asks to quit, not the Exit click
        // before it.
        Application.quitAsked = false;
        menu.Yes();
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void RewardedAdPaysCoins()
    {
        // The reward, InAppsData.RewardCoins, is added to the saved 250; one frame later the text
        // and the save both show the sum.
        menu.GetCoins();
        Host.Frame(Frame);
        Assert.Equal((250 + InAppsData.RewardCoins).ToString(), menu.moneyText.text);
        Assert.Equal(250 + InAppsData.RewardCoins, Data.Instance.GetCoins());
    }
}
