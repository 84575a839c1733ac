/*
 * Drives the main menu UI. Buttons call BtnClick with a string name, and that call shows or hides
 * panels, changes graphics quality, starts purchases or picks a game mode. Mode buttons set one of
 * the private is* flags and GlobalConstant.Mode, and BtnStoreback later reads those flags to
 * decide what to show when the store closes. The level and mode entry methods store their choice
 * in GlobalConstant and load LoadingScene. Coins are kept in Data.Instance and
 * GlobalConstant.money: Update saves any change to GlobalConstant.money and refreshes the coin
 * text every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class MainMenu : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject menuStart;
    public GameObject settingPannel;
    public GameObject storePannel;
    public Slider soundBar;
    public GameObject loadingScreen;
    public GameObject selectionPannel;
    public GameObject lostDataPannel;
    public SoundManger soundManager;
    public GameObject Envo;
    /// <summary>
    /// Used both as an index into checkBoxImage and as the QualitySettings level; the quality
    /// buttons use 0, 1 and 2, so checkBoxImage needs at least three entries.
    /// </summary>
    int qualityLevel = 0;
    public Image loadingbar;
    public ObjectSelection selection;
    /// <summary>
    /// Found by GameObject name in Start, so the RemoveAds and BtnUnlockAll buttons need an object
    /// named MyIAPManager carrying this component in the scene.
    /// </summary>
    MyIAPManager_GT inAppScript;
    public Text systemMemory;
    public GameObject achivement;
    public Text moneyText;
    /// <summary>
    /// Last GlobalConstant.money value seen by Update; a difference means other code changed the
    /// money since the previous frame and it must be saved.
    /// </summary>
    int tempMoney;

    [Header("Settings")]
    public GameObject[] checkBoxImage;

    /// <summary>
    /// Menu position flags used by BtnStoreback, which tests them in order starting with
    /// ismainMenu, so ismainMenu wins when more than one is set.
    /// </summary>
    bool isModeSelection = false;
    bool isChaseMode = false;
    bool isShootingMode = false;
    bool isMegaRamp = false;
    bool isRacing = false;
    bool isStunt = false;
    bool ismainMenu = true;
    /// <summary>
    /// Runs again each time this object is re-enabled, so the environment object and coin text are
    /// refreshed without going through Start.
    /// </summary>
    void OnEnable()
    {
        Envo.SetActive(true);
        moneyText.text = Data.Instance.GetCoins() + "";
    }
    // Start is called before the first frame update
    void Start()
    {
        ismainMenu = true;
        isModeSelection = false;
        isChaseMode = false;
        isShootingMode = false;
        isMegaRamp = false;
        isRacing = false;
        isStunt = false;
        moneyText.text = Data.Instance.GetCoins()+"";
        GlobalConstant.money = Data.Instance.GetCoins();
        tempMoney = GlobalConstant.money;
        qualityLevel = Data.Instance.GetQuailty();
        QualitySettings.SetQualityLevel(qualityLevel);
        // The saved quality level is used directly as an index into checkBoxImage, so the stored
        // value must fall within that array.
        UnCheckAllBox();
        checkBoxImage[qualityLevel].SetActive(true);
        soundManager.MainMenuSound();
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager_GT>();
        // Keeps the device screen from dimming while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        soundManager.MainMenuSound();
    }
    void UnCheckAllBox()
    {
        for (int i = 0; i < checkBoxImage.Length; i++)
        {
            checkBoxImage[i].SetActive(false);
        }
    }
    /// <summary>
    /// Application.Quit has no effect inside the editor.
    /// </summary>
    public void Yes()
    {
        Application.Quit();
    }
    private void Update()
    {
        // Example: if other code raises GlobalConstant.money from 100 to 600, the next frame saves
        // 600 through Data.SetCoins and sets tempMoney to 600, so the save happens once per
        // change.
        if(tempMoney != GlobalConstant.money)
        {
            tempMoney = GlobalConstant.money;
            moneyText.text = GlobalConstant.money + "";
            Data.Instance.SetCoins(GlobalConstant.money);

        }
        // The text is then rewritten from Data every frame, so the displayed count always follows
        // the saved value.
        moneyText.text = Data.Instance.GetCoins() + "";
        // Sets the global volume from the slider every frame; AudioListener.volume works on a 0 to
        // 1 scale, so the slider range should stay within it.
        AudioListener.volume = soundBar.value;
    }
    /// <summary>
    /// One handler for all menu buttons; the name must match a case string exactly, and any other
    /// string does nothing.
    /// </summary>
    public void BtnClick(string name)
    {
        switch (name)
        {
            // Hides the main menu and marks mode selection as current; no panel is activated here.
            case "btnPlay":
                achivement.SetActive(false);
                settingPannel.SetActive(false);
                mainMenu.SetActive(false);
                ismainMenu = false;
                isModeSelection = true;
                isChaseMode = false;
                isShootingMode = false;
                isMegaRamp = false;
                isRacing = false;
                isStunt = false;
                soundManager.BtnModeClickSound();
                break;
            case "btnSetting":
                achivement.SetActive(false);
                menuStart.SetActive(false);
                settingPannel.SetActive(true);
                soundManager.BtnModeClickSound();
                break;
            // The three quality cases share one pattern: clear every check box, mark the chosen
            // index, apply the level and save it so that Start restores it next time.
            case "LowQuality":
                UnCheckAllBox();
                checkBoxImage[0].SetActive(true);
                QualitySettings.SetQualityLevel(0);
                Data.Instance.SetQuailty(0);
                soundManager.BtnClickSound();
                break;
            case "MidQuality":
                UnCheckAllBox();
                checkBoxImage[1].SetActive(true);
                QualitySettings.SetQualityLevel(1);
                Data.Instance.SetQuailty(1);
                soundManager.BtnClickSound();
                break;
            case "HighQuality":
                UnCheckAllBox();
                checkBoxImage[2].SetActive(true);
                QualitySettings.SetQualityLevel(2);
                Data.Instance.SetQuailty(2);
                soundManager.BtnClickSound();
                break;
            // Loads build index 2 straight away, skipping LoadingScene; the sound call after it
            // still runs because LoadScene finishes on the next frame.
            case "PlayPrevious":
                SceneManager.LoadScene(2);
                soundManager.BtnClickSound();
                break;
            // Confirms the lost-data prompt: the saved data is deleted through Data, then the
            // selection panel opens with its camera reset.
            case "btnYes":
                Data.Instance.DeleteData();
                selectionPannel.SetActive(true);
                mainMenu.SetActive(false);
                selection.ResetCameraPos();
                lostDataPannel.SetActive(false);
                soundManager.BtnClickSound();
                break;
            case "btnNo":
                lostDataPannel.SetActive(false);
                soundManager.BtnClickSound();
                break;
            case "btnBackSetting":
                achivement.SetActive(false);
                settingPannel.SetActive(false);
                mainMenu.SetActive(true);
                menuStart.SetActive(true);
                soundManager.BtnModeClickSound();
                break;
            case "RemoveAds":
                achivement.SetActive(false);
                settingPannel.SetActive(false);
                inAppScript.RemoveAds();
                break;
            case "btnRateUs":
                achivement.SetActive(false);
                settingPannel.SetActive(false);
                // Opens the Google Play page built from this app's own package identifier.
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                break;
            case "btnMore":
                settingPannel.SetActive(false);
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                soundManager.BtnClickSound();
                break;
            case "btnExit":
                achivement.SetActive(false);
                settingPannel.SetActive(false);
                Application.Quit();
                soundManager.BtnClickSound();
                break;
            case "BtnUnlockAll":
                achivement.SetActive(false);
                settingPannel.SetActive(false);
                // Buys whatever product sits at index 6 of MyIAPManager_GT.purchaseIDController,
                // so the order of that array matters here.
                inAppScript.BuyProductID(MyIAPManager_GT.purchaseIDController[6].purchaseID,0);
                break;
            case "BtnAchivement":
                settingPannel.SetActive(false);
                achivement.SetActive(true);
                mainMenu.SetActive(false);
                soundManager.BtnClickSound();
                break;
            // Each mode case sets its own flag, clears the others and stores a number in
            // GlobalConstant.Mode: chase 1, drive 2 (tracked by isMegaRamp), shoot 3, race 4,
            // stunt 7; fight 5 and open world 6 leave the flags unchanged.
            case "BtnChaseMode":               
                ismainMenu = false;
                isModeSelection = false;
                isChaseMode = true;
                isShootingMode = false;
                isMegaRamp = false;
                isRacing = false;
                isStunt = false;
                GlobalConstant.Mode = 1;
                soundManager.BtnModeClickSound();
                break;
            case "BtnDriveMode":
                ismainMenu = false;
                isModeSelection = false;
                isChaseMode = false;
                isShootingMode = false;
                isMegaRamp = true;
                isRacing = false;
                isStunt = false;
                GlobalConstant.Mode = 2;
                soundManager.BtnModeClickSound();
                break;
            case "BtnShootMode":
                ismainMenu = false;
                isModeSelection = false;
                isChaseMode = false;
                isShootingMode = true;
                isMegaRamp = false;
                isRacing = false;
                isStunt = false;
                GlobalConstant.Mode = 3;
                soundManager.BtnModeClickSound();
                break;
            case "BtnRaceMode":
                ismainMenu = false;
                isModeSelection = false;
                isChaseMode = false;
                isShootingMode = false;
                isMegaRamp = false;
                isRacing = true;
                isStunt = false;
                GlobalConstant.Mode = 4;
                soundManager.BtnModeClickSound();
                break;
            case "BtnStuntMode":
                ismainMenu = false;
                isModeSelection = false;
                isChaseMode = false;
                isShootingMode = false;
                isMegaRamp = false;
                isRacing = false;
                isStunt = true;
                GlobalConstant.Mode = 7;
                soundManager.BtnModeClickSound();
                break;
            case "BtFightMode":
                GlobalConstant.Mode = 5;
                soundManager.BtnModeClickSound();
                break;
            case "BtOpenWorldMode":
                GlobalConstant.Mode = 6;
                // Loads build index 2 directly, as PlayPrevious does.
                SceneManager.LoadScene(2);
                soundManager.BtnModeClickSound();
                break;
            // Closes the store and puts the flags back to mode selection.
            case "BtnHome":
                storePannel.SetActive(false);

                ismainMenu = false;
                isModeSelection = true;
                isChaseMode = false;
                isShootingMode = false;
                isMegaRamp = false;
                isRacing = false;
                isStunt = false;
               
                soundManager.BtnClickSound();
                break;
            // Leaves isStunt as it was; because BtnStoreback tests ismainMenu first, the main menu
            // is still chosen there.
            case "BtnbackMode":
                mainMenu.SetActive(true);
                storePannel.SetActive(false);

                ismainMenu = true;
                isModeSelection = false;
                isChaseMode = false;
                isShootingMode = false;
                isMegaRamp = false;
                isRacing = false;

                soundManager.BtnClickSound();
                break;
            case "BtnStore":
                mainMenu.SetActive(false);
                storePannel.SetActive(true);
                soundManager.BtnClickSound();
                break;
            // Every branch that matches hides the store, and only the ismainMenu branch also
            // brings back the main menu; if no flag is set, nothing is hidden.
            case "BtnStoreback":
                if(ismainMenu)
                {
                    mainMenu.SetActive(true);
                    storePannel.SetActive(false);
                }
                else if (isModeSelection)
                {
                    mainMenu.SetActive(false);
                    storePannel.SetActive(false);
                }
                else if (isChaseMode)
                {
                    mainMenu.SetActive(false);
                    storePannel.SetActive(false);
                }
                else if (isMegaRamp)
                {
                    mainMenu.SetActive(false);
                    storePannel.SetActive(false);
                }
                else if (isShootingMode)
                {
                    mainMenu.SetActive(false);
                    storePannel.SetActive(false);
                }
                else if (isRacing)
                {
                    mainMenu.SetActive(false);
                    storePannel.SetActive(false);
                }
                else if (isStunt)
                {
                    mainMenu.SetActive(false);
                    storePannel.SetActive(false);
                }

                soundManager.BtnClickSound();
                break;
        }
    }

    /// <summary>
    /// Stores the level for the next scene and loads LoadingScene by name, so that scene must be
    /// included in the build.
    /// </summary>
    public void LevelBtnClick(int level)
    {
        GlobalConstant.currentLevel = level;
        SceneManager.LoadScene("LoadingScene");
    }

    /// <summary>
    /// The argument goes into vehicleType, not currentLevel.
    /// </summary>
    public void MegaRampBtnClick(int level)
    {
        GlobalConstant.vehicleType = level;
        SceneManager.LoadScene("LoadingScene");
    }

    public void RaceingMode()
    {
        GlobalConstant.Mode = 4;
        SceneManager.LoadScene("LoadingScene");
    }

    public void OpenWorldMode()
    {
        GlobalConstant.Mode = 6;
        SceneManager.LoadScene("LoadingScene");
    }

    /// <summary>
    /// Sets both the level and Mode 7 before loading, matching BtnStuntMode followed by
    /// LevelBtnClick.
    /// </summary>
    public void StuntMode(int level)
    {
        GlobalConstant.currentLevel = level;
        GlobalConstant.Mode = 7;
        SceneManager.LoadScene("LoadingScene");
    }


    public void GetCoins()
    {
        // This tags the reward as coins for whoever handles the AppLovin reward; the Unity Ads path
        // pays out through InAppsData instead.
        GlobalConstant.watchVideo = InAppsData.WatchVideoCoins;
        ShowRewardedAd();
    }

    /// <summary>
    /// Tries Unity Ads first and uses AppLovin only when the rewardedVideo placement is not ready;
    /// if neither is ready, nothing is shown. The method is static, so it works without a MainMenu
    /// instance.
    /// </summary>
    public static void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // Only this path registers HandleShowResult; the AppLovin call gets no callback here.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    /// <summary>
    /// Only a finished view pays out, through InAppsData.RewardedAdWatched; skipped or failed views
    /// give nothing.
    /// </summary>
    static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                InAppsData.RewardedAdWatched();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
