/*
 * Runs one word-puzzle level. It reads the level file into a fixed grid of 56 letter cells and
 * fills an on-screen keyboard with the letters the grid needs plus random decoys. Each typed
 * letter is checked against the cell's stored letter until every unmarked cell is correct. Static
 * fields carry the level number, banner counters and wrong-answer tallies across scene reloads,
 * while CenterManager.GameStore keeps progress, coins, discounts, saved hints and per-slot reward
 * codes. Hints empty cells through EmptyWord and drive keys with SetTypeFind, and StartType moves
 * the selection with SelectNextWord after every key. Sound and music toggles, a timed rewarded
 * video, free-coin links, rate prompts, Soomla purchases and editor tools that save grid files sit
 * alongside.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using System.IO;
using UnityEngine.UI;

using UnityEngine.EventSystems;
using System.Collections.Generic;

using Soomla;
using Soomla.Store;
using Soomla.Store.Example;

/// <summary>
/// Index-and-value pair; BuildPersianWordsOnKeboard and SetRandomClass fill one per key, with
/// number as the key's index and value as its random key.
/// </summary>
public struct valueAP
{
    public bool enabled;
    public int number;
    public int value;
}

/// <summary>
/// Comparer for ArrayList.Sort that orders entries by ascending value; SetRandomClass sorts random
/// values with it to shuffle key positions.
/// </summary>
public class valueAPx : IComparer
{
    public int id, value;

    int IComparer.Compare(object x, object y)
    {
        return ((valueAPx)x).value > ((valueAPx)y).value ? 1 : -1;
    }
}

/// <summary>
/// Pairs one grid cell's button object with its Text, so a cell's shown letter can be read or
/// cleared without a component lookup.
/// </summary>
public class wordClass
{
    public GameObject wordButtonTrans;
    public Text wordButtonText;
}

/// <summary>
/// _gManager is only set in Start, so code that reads it before this Start runs gets whatever
/// instance was stored last.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Level to open on the next scene load; being static it survives Application.LoadLevel, and
    /// NextLevelDelay, PreviousLevelDelay and LoadLevelByID change it before a reload. Zero or less
    /// means the inspector's levelNumber is used.
    /// </summary>
    public static int levelNumberSt = 0;
    /// <summary>
    /// Level shown in this scene; Start replaces it with levelNumberSt whenever that is positive.
    /// </summary>
    public int levelNumber = 1;
    /// <summary>
    /// Index into helpManager of the help popup waiting for StartShowEventByDelay; -1 when none is
    /// pending.
    /// </summary>
    private int helpStoreID = -1;
    public Text coinsStore;
    public bool wordEditor = false;
    public bool mainMenu = false;
    public GameObject editorTools;
    public GameObject gameShop;
    public GameObject gameMessages;

    public AudioSource gameSoundPlayer;
    public AudioSource gameMusicPlayer;
    /// <summary>
    /// Static so the Soomla store is initialized once per run, not once per scene.
    /// </summary>
    private static bool initializeSoomla = false;
    /// <summary>
    /// Static guard so StartupGame changes the resolution only once per run, even though every
    /// scene's Awake calls it.
    /// </summary>
    private static bool runOnceOnStartup = false;

    public GameObject wordButtonPrefab;
    public GameObject wordButtonTypePrefab;
    public Transform mainParent;

    /// <summary>
    /// Last key typed on a physical keyboard, kept by Update for TypeWords in the editor; a space
    /// clears it.
    /// </summary>
    private string storeType = string.Empty;
    /// <summary>
    /// Number of cells in the grid and of letter lines in a level file: 7 rows of 8 columns.
    /// </summary>
    private int totalLine = 56;

    public GameObject nextLevelFadeOut;
    public GameObject purchaseActive;
    public GameObject[] keyboardButton;
    public GameObject selectWords;
    /// <summary>
    /// All 56 cells in grid order, indexed by SetChild.id, blank ones included.
    /// </summary>
    private wordClass[] wordButtonClass;
    /// <summary>
    /// Only the cells that hold a letter, still in grid order; win checks and hints walk this
    /// array.
    /// </summary>
    public wordClass[] mainWordButtonClass;
    public Text getAWordText;
    public Text getAllWordsText;
    public GameObject nullClick;
    public GameObject trueWords;
    public GameObject winMenu;
    public GameObject coinsRewardRoot;
    public Text rewardOfLevels;
    public static int musicType = 0;
    public static int musicID = 0;
    public static bool musicLaunch = false;

    public GameObject messageNumberRoot;
    public Text messageNumber;
    public GameObject telegramPopup;
    public PersianTextRealTime answerText;
    /// <summary>
    /// Answer text from the level file's first line, with each | turned into a line break for the
    /// win screen.
    /// </summary>
    private string finalWords = string.Empty;
    /// <summary>
    /// The first line exactly as read, written back unchanged by SaveNewWords.
    /// </summary>
    public string mainFinalWords = string.Empty;
    public GameObject boosWordDestroy;

    /// <summary>
    /// Grid index of the cell the next key press fills; -1 when no selectable cell is left.
    /// </summary>
    public int selectNextWordID = -1;

    public Image bossBackgroundImage;
    public Sprite bossBackground;

    public Sprite[] characterLevelList;
    public Image mainCharacterImage;
    public Sprite[] mainCharactersSprite;

    public PersianTextRealTime levelNumberText;
    public Image[] characterImage;

    public GameObject musicSource;
    public Sprite[] musicImage;
    public GameObject soundSource;
    public Sprite[] soundImage;

    public static GameManager _gManager;

    public hManager[] helpManager;
    public hManager rateManager;
    public GameObject bannerDisplay;
    public GameObject videoButtonForGetAnyWords;

    public GameObject musicController;
    public GameObject alarmForLight;
    public RectTransform keyboardRect;

    /// <summary>
    /// Moment the free video becomes available again; read from reward slot 2 in MessageSetup or
    /// set ten hours ahead in VideoADSTime.
    /// </summary>
    private DateTime videoDateTime;

    private MainSoundManager mSoundManager;
    /// <summary>
    /// When true, the next SoundTurnOn call applies the saved value instead of toggling; Start sets
    /// it before its own call.
    /// </summary>
    private bool applySoundSetting = false;
    private bool soundGameActive = false;

    /// <summary>
    /// Same role as applySoundSetting, for MusicTurnOn; MusicPlaying sets it.
    /// </summary>
    private bool applyMusicSetting = false;
    private bool musicGameActive = false;
    public bool helpOnTheBanner = false;

    /// <summary>
    /// Stops Update's countdown once it reaches zero; MessageSetup clears it again whenever a
    /// future video time is stored.
    /// </summary>
    private bool restartTimer = false;
    public bool getAvilableVideoOnTime = false;
    /// <summary>
    /// Seconds until the video unlocks, computed once per run when MessageSetup decides on a
    /// notification.
    /// </summary>
    private int videoSecondsLeft;
    /// <summary>
    /// Set when MessageSetup finds the video available; together with videoSeenStepB it lets
    /// WrongManager offer the video hint button.
    /// </summary>
    private bool videoSeenStepA = false;
    public bool videoSeenStepB = false;
    /// <summary>
    /// Slot clicked in ClickFreeCoins, read 0.2 s later by ClickFreeCoinsDelay.
    /// </summary>
    private int idClick = 0;

    /// <summary>
    /// Copy of GameStore.rateGame taken in RateManager; RateGame only resets the stored value while
    /// this copy is zero or more.
    /// </summary>
    private int rateGameplay = 0;
    /// <summary>
    /// Time.time of the last reset; WrongManager measures its 25, 65 and 100 second waits from
    /// here.
    /// </summary>
    private float timerToWrong;
    public GameObject helpForRate;
    /// <summary>
    /// True when this level differs from the stored progress level. Such replays earn no coins,
    /// save and clear no hints, and trigger no wrong-answer aids.
    /// </summary>
    private bool previousLevels = false;

    /// <summary>
    /// Levels counted since the last banner and the count that triggers the next one; static so the
    /// count spans scene reloads.
    /// </summary>
    public static int currentShowBannerID = 0;
    public static int maxBannerShowID = 0;

    /// <summary>
    /// x counts wrong letters and y wrong full-grid attempts; because the field is static, the
    /// tallies carry from one level to the next.
    /// </summary>
    private static Vector2 wrongInWords;
    public GameObject StoreEvents;
    public GameObject CoreEvents;
    /// <summary>
    /// Set once the hint alarm lights, so WrongManager shows it at most once between banners;
    /// BannerManager clears it.
    /// </summary>
    private static bool helpAlarmShown = false;

    /// <summary>
    /// Exposes the full 56-cell grid, blank cells included.
    /// </summary>
    public wordClass[] getWordButtonClass
    {
        get
        {
            return wordButtonClass;
        }
    }

    public MainSoundManager mSFXManager
    {
        get
        {
            return mSoundManager;
        }
    }

    #region "Sound and Music Method"

    // --> Sound Method

    public void SoundTurnOn(GameObject button)
    {
        Debug.Log(CenterManager.GameStore.soundGame);

        // With applySoundSetting set, the saved setting is applied once without toggling. Otherwise
        // the press toggles from the current sprite: showing soundImage[1] means off, so the press
        // turns sound on and saves 1.
        if (applySoundSetting)
        {
            applySoundSetting = false;

            if (CenterManager.GameStore.soundGame == 1)
            {
                CenterManager.GameStore.soundGame = 1;
                button.GetComponent<Image>().sprite = soundImage[0];
                soundGameActive = true;
            }
            else
            {
                CenterManager.GameStore.soundGame = 0;
                button.GetComponent<Image>().sprite = soundImage[1];
                soundGameActive = false;
            }
        }
        else
        {
            bool sw = false;
            Sprite imageB = null;

            if (button.GetComponent<Image>().sprite == soundImage[1])
            {
                sw = true;
                imageB = soundImage[0];
            }
            else
            {
                imageB = soundImage[1];
            }

            button.GetComponent<Image>().sprite = imageB;
            Debug.Log(soundGameActive);
            soundGameActive = sw;

            if (sw)
            {
                CenterManager.GameStore.soundGame = 1;
            }
            else
            {
                CenterManager.GameStore.soundGame = 0;
            }

            Debug.Log(soundGameActive);
        }

        SoundTurnOnOff(soundGameActive);
    }

    /// <summary>
    /// Mutes the player rather than stopping it, so playback position is kept; does nothing when no
    /// sound player is assigned.
    /// </summary>
    public void SoundTurnOnOff(bool act)
    {
        if (gameSoundPlayer)
        {
            gameSoundPlayer.GetComponent<AudioSource>().mute = !act;
        }
    }

    // --> Music Method

    public void MusicTurnOn(GameObject button)
    {
        Debug.Log(CenterManager.GameStore.soundGame);

        // Same scheme as SoundTurnOn, using musicImage and GameStore.musicGame: with
        // applyMusicSetting set, the saved value is applied once; otherwise a button showing
        // musicImage[1] means music is off and the press turns it on.
        if (applyMusicSetting)
        {
            applyMusicSetting = false;

            if (CenterManager.GameStore.musicGame == 1)
            {
                CenterManager.GameStore.musicGame = 1;
                button.GetComponent<Image>().sprite = musicImage[0];
                musicGameActive = true;
            }
            else
            {
                CenterManager.GameStore.musicGame = 0;
                button.GetComponent<Image>().sprite = musicImage[1];
                musicGameActive = false;
            }
        }
        else
        {
            bool sw = false;
            Sprite imageB = null;

            if (button.GetComponent<Image>().sprite == musicImage[1])
            {
                sw = true;
                imageB = musicImage[0];
            }
            else
            {
                imageB = musicImage[1];
            }

            button.GetComponent<Image>().sprite = imageB;
            Debug.Log(musicGameActive);
            musicGameActive = sw;

            if (sw)
            {
                CenterManager.GameStore.musicGame = 1;
            }
            else
            {
                CenterManager.GameStore.musicGame = 0;
            }

            Debug.Log(musicGameActive);
        }


        MusicTurnOnOff(musicGameActive);
    }

    public void MusicTurnOnOff(bool act)
    {
        // MusicPlaying names its clone after the prefab, so this lookup only finds the music
        // object when the prefab is named _MusicController; with none found, nothing is muted.
        GameObject mObj = GameObject.Find("_MusicController");
        if (mObj)
        {
            mObj.GetComponent<AudioSource>().mute = !act;
        }
    }

    #endregion

    public void StartupGame()
    {
        if (runOnceOnStartup)
        {
            return;
        }

        int width = Screen.width;
        int height = Screen.height;

        // Tries scales 1.0, 1.1 up to 2.9 and keeps the first that brings the height to 1280 or
        // less. For 1080x2400, 1.8 gives 1333 and 1.9 gives 1263, so the result is 568x1263.
        // Screens taller than 3712 pixels fail every step and keep their native size.
        for (int i = 0; i < 20; i++)
        {
            float scale = 1f + i * 0.1f;

            if ((height / scale) <= 1280)
            {
                width = (int)(width / scale);
                height = (int)(height / scale);
                break;
            }
        }

        // Full screen at the chosen size, with a requested refresh rate of 50.
        Screen.SetResolution(width, height, true, 50);

        runOnceOnStartup = true;
    }

    /// <summary>
    /// True while Left Control is held; TypeWords then marks the edited cell as a given letter.
    /// </summary>
    private bool markWord = false;
    private string[] persianWords;
    /// <summary>
    /// Number of unmarked answer cells; StartType compares typeCounter, the count of filled cells,
    /// against it before checking for a win.
    /// </summary>
    private int maxTypeCounter = 0;
    private int typeCounter = 0;
    /// <summary>
    /// Set by FindTotalWords; silences key sounds in StartType and withholds the level reward in
    /// FinishedLevel.
    /// </summary>
    private bool findAllwords = false;

    /// <summary>
    /// Set when SelectNextWord follows a word downward; while set, cells beside the current one are
    /// passed over so the vertical word continues. EmptyWord clears it.
    /// </summary>
    private bool downWordContinue = false;
    /// <summary>
    /// Suppresses the keyboard click in SelectPartOfWords for selections made by code;
    /// SelectNextWord and EmptyWord set it before selecting.
    /// </summary>
    public bool onlyClickKey = true;
    public SetChild keyConnect;

    private void Awake()
    {
        StartupGame();

        // startGameWithBossFight is set by NextLevelDelay before it loads the previous scene. Only
        // a scene that has startWithLevelsPanel consumes it, hiding the banner, removing
        // TimerScript and opening the levels panel after 0.1 s.
        if (startGameWithBossFight && startWithLevelsPanel)
        {
            startGameWithBossFight = false;
            bannerDisplay.SetActive(false);
            Destroy(GetComponent<TimerScript>());
            Invoke("DisplayLevelsPanel", 0.1f);
        }

        mSoundManager = GetComponent<MainSoundManager>();
        // Runs 0.1 s later, after this object's Start has read the saved settings.
        Invoke("MusicPlaying", 0.1f);
    }

    public void MusicPlaying()
    {
        // A music object is created only when none with that name exists yet.
        if (GameObject.Find("_MusicController") == null)
        {
            GameObject mObj = Instantiate(musicController);
            mObj.name = musicController.name;
        }

        if (mainMenu)
        {
            Debug.Log(SoundPlayer._sndPlayer.musicPanel);
            musicType = 0;
            musicID = 0;
            musicLaunch = true;
        }
        else
        {
            // Groups levels in fifties: 1 to 50 give 0, 51 to 100 give 1. The 1/levelNumber term
            // pulls exact multiples down, so 50 gives 0.98 and truncates to 0, while 51 gives
            // 1.0004 and becomes 1. Every fiftieth level is therefore the last of its sector.
            int lvSector = (int)(levelNumber / 50f - (1f / levelNumber));

            // The last level of a sector, the boss level, uses music type 2; other levels use type
            // 1 with the sector number as the track.
            if (((lvSector + 1) * 50) == levelNumber)
            {
                Debug.Log(SoundPlayer._sndPlayer.musicPanel);
                musicType = 2;
                musicID = 0;
                musicLaunch = true;
            }
            else
            {
                musicType = 1;
                musicID = lvSector;
                musicLaunch = true;

                Debug.Log(SoundPlayer._sndPlayer.musicPanel);
            }
        }

        // applyMusicSetting makes MusicTurnOn apply the saved setting instead of toggling.
        applyMusicSetting = true;
        MusicTurnOn(musicSource);
    }

    public void LessCoinsByVideo()
    {
        // Refreshes wordMode and the discount cap before the cap is used below.
        SetupLevelAnyWord();

        // Each call lowers the hint price by 10, capped at getVideoCoinsReward2 (30, or 40 in
        // later help stages). The discount then lasts for lessCoinsRewardLevel finished levels: 10
        // gives 3, 20 gives 4, and 30 or more gives 5, which FinishedLevel counts down.
        int xLessCoins = CenterManager.GameStore.lessCoinsReward;
        xLessCoins += 10;

        if (xLessCoins >= CenterManager.getVideoCoinsReward2)
        {
            xLessCoins = CenterManager.getVideoCoinsReward2;
        }

        CenterManager.GameStore.lessCoinsReward = xLessCoins;
        CenterManager.GameStore.lessCoinsRewardLevel = 2 + Mathf.Min(3, xLessCoins / 10);
        SetWordCoins(CenterManager.wordMode);

        StartCoroutine(RewardByVideo._rewardVideo.FindingVideoForLessCoins());
    }

    private static bool onceNotificationA = false;
    private static bool onceNotificationB = false;

    /// <summary>
    /// Drops the sign of maxTime, then sends a local notification that many seconds ahead. One
    /// frame later it cancels that id, and a frame after that it sends the same notification again,
    /// so the last send is the one left under that id.
    /// </summary>
    IEnumerator NotiUpdate(int proID, int maxTime, string textStr)
    {
        maxTime = Mathf.Abs(maxTime);
        LocalNotification.SendNotification(proID, maxTime, "همکلاسیا", textStr, new Color32(255, 68, 68, 255), true, false, false, "app_icon");
        yield return new WaitForEndOfFrame();
        LocalNotification.CancelNotification(proID);
        yield return new WaitForEndOfFrame();
        LocalNotification.SendNotification(proID, maxTime, "همکلاسیا", textStr, new Color32(255, 68, 68, 255), true, false, false, "app_icon");
    }

    /// <summary>
    /// Shows the one-letter hint price minus the current video discount, and the full-solve price.
    /// id 0 uses the base prices and any other id the second tier; id is also stored as wordMode.
    /// </summary>
    public void SetWordCoins(int id)
    {
        if (getAWordText == null)
        {
            return;
        }

        if (id == 0)
        {
            getAWordText.text = (CenterManager.getAnyWord - CenterManager.GameStore.lessCoinsReward).ToString();
            getAllWordsText.text = (CenterManager.getTotalWords).ToString();
        }
        else
        {
            getAWordText.text = (CenterManager.getAnyWord2 - CenterManager.GameStore.lessCoinsReward).ToString();
            getAllWordsText.text = (CenterManager.getTotalWords2).ToString();
        }

        CenterManager.wordMode = id;
    }

    private void Start()
    {
        OSAndroidPlugin.AndroidClass.appPackageName = "com.evrevio.hamclasia";

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        _gManager = this;

        // Soomla is set up once per run; see SetupBillingPurchase.
        SetupBillingPurchase();

        // wordMode must be current before SetWordCoins shows the prices.
        SetupLevelAnyWord();
        SetWordCoins(CenterManager.wordMode);
        Debug.Log(CenterManager.GameStore.helpSteps);

        // First run only: the coinsScoreBool flag grants a starting balance of 20 coins once.
        if (!CenterManager.GameStore.coinsScoreBool)
        {
            CenterManager.GameStore.coinsScoreBool = true;
            CenterManager.GameStore.coinsScore = 20;
            Debug.Log("Load Static Coins!");
        }

        CenterManager.coinsBoxText = coinsStore;
        CenterManager.GameStore.SetCoinsScore(0);

        // With editorTools assigned, it is shown only in word-editor mode and saved progress is
        // left alone. Otherwise StoreLevelOnGame raises levelNumberSt to at least the stored
        // progress level.
        if (editorTools)
        {
            editorTools.SetActive(wordEditor);
        }
        else
        {
            levelNumberSt = StoreLevelOnGame(levelNumberSt);
        }

        // A level of zero or less means none was requested, so the inspector value is used and
        // also becomes the static value for later reloads.
        if (levelNumberSt <= 0)
        {
            levelNumberSt = levelNumber;
        }
        else
        {
            levelNumber = levelNumberSt;
        }

        // previousLevels marks a replay of a level other than the stored progress level; it
        // changes what Start, WrongManager, FindAWord and FinishedLevel do.
        if (levelNumber == CenterManager.GameStore.levelNumber)
        {
            previousLevels = false;
        }
        else
        {
            previousLevels = true;
        }

        Debug.LogWarning("CenterManager.GameStore.levelNumber: " + CenterManager.GameStore.levelNumber + " , " + levelNumber);

        // Only puzzle scenes have a cell prefab. BuildWordsOnTheButton must run first, because the
        // keyboard builder reads mainWordButtonClass.
        if (wordButtonPrefab)
        {
            BuildWordsOnTheButton();
            BuildPersianWordsOnKeboard();

            // Picks the first helpManager entry that starts on this level and that helpSteps has
            // not yet reached. It appears after its timerToShow delay and keeps BannerManager from
            // showing a banner on this level.
            for (int h = 0; h < helpManager.Length; h++)
            {
                int hLvl = helpManager[h].startInLevel;

                if (levelNumber == hLvl && CenterManager.GameStore.helpSteps < hLvl)
                {
                    helpStoreID = h;
                    helpOnTheBanner = true;

                    if (helpManager[h].fastEventShow)
                    {
                        helpManager[h].fastEventShow.SetActive(true);
                    }

                    Invoke("StartShowEventByDelay", helpManager[h].timerToShow);
                    break;
                }
            }

            // Saved hints are replayed only on the progress level, the level they were saved for.
            if (!previousLevels)
            {
                ReadWordStore();
            }
        }

        RateManager();

        // With selectNext false, SelectNextWord highlights the first empty cell right away.
        if (winMenu)
        {
            selectNextWordID = SelectNextWord(false);
        }

        int lvSector = (int)(levelNumber / 50f - (1f / levelNumber));

        if (levelNumberText)
        {
            // Appends the number, so any text already set on the label stays in front of it.
            levelNumberText.text += levelNumber.ToString();
            levelNumberText.updateText = true;

            Debug.LogWarning(lvSector);

            // Both images get the sector's character; sectors past the end of characterLevelList
            // keep the scene's sprites.
            if (lvSector < characterLevelList.Length)
            {
                characterImage[0].sprite = characterLevelList[lvSector];
                characterImage[1].sprite = characterLevelList[lvSector];
            }
        }

        if (bossBackgroundImage)
        {
            Debug.LogWarning(((lvSector + 1) * 50) + " , " + levelNumber);
            // Boss level: the background is swapped and boosWordDestroy is hidden.
            if (((lvSector + 1) * 50) == levelNumber)
            {
                bossBackgroundImage.sprite = bossBackground;
                boosWordDestroy.SetActive(false);
            }
        }

        if (mainCharacterImage)
        {
            mainCharacterImage.sprite = mainCharactersSprite[lvSector];
        }

        MessageSetup();
        BannerManager();

        // Applies the saved sound setting without toggling; see SoundTurnOn.
        applySoundSetting = true;
        SoundTurnOn(soundSource);

        // Static flag, so this reminder is scheduled once per run, 54000 s (15 hours) ahead.
        if (!onceNotificationA)
        {
            onceNotificationA = true;
            StartCoroutine(NotiUpdate(3, 54000, "کلی معمای دیگه مونده، بیا تو بازی"));
        }
    }

    /// <summary>
    /// Chooses the price tier from helpSteps, the last level whose help popup was shown. 151 to 179
    /// gives mode 1, above 201 gives mode 2, and anything else, 180 to 201 included, gives mode 0.
    /// Modes 1 and 2 raise the video discount cap from 30 to 40.
    /// </summary>
    public void SetupLevelAnyWord()
    {
        CenterManager.wordMode = 0;
        CenterManager.getVideoCoinsReward2 = 30;

        if (CenterManager.GameStore.helpSteps > 150 && CenterManager.GameStore.helpSteps < 180)
        {
            CenterManager.wordMode = 1;
            CenterManager.getVideoCoinsReward2 = 40;
        }

        if (CenterManager.GameStore.helpSteps > 201)
        {
            CenterManager.wordMode = 2;
            CenterManager.getVideoCoinsReward2 = 40;
        }
    }

    public GameObject startWithLevelsPanel;
    private static bool startGameWithBossFight = false;

    public void DisplayLevelsPanel()
    {
        startWithLevelsPanel.SetActive(true);
    }

    public void BannerManager()
    {
        if (helpOnTheBanner)
        {
            return;
        }

        // Banners start at level 15 and are spaced by a count of levels kept in static fields.
        if (levelNumber >= 15)
        {
            // Only on the first count of a run: a 50 percent draw shows a banner on this very
            // level. Otherwise the first banner waits 15 to 24 levels, since Random.Range excludes
            // its upper int bound.
            if (maxBannerShowID <= 0)
            {
                maxBannerShowID = UnityEngine.Random.Range(0, 100);

                if (maxBannerShowID >= 50)
                {
                    maxBannerShowID = 1;
                }
                else
                {
                    maxBannerShowID = UnityEngine.Random.Range(15, 25);
                }
            }

            Debug.Log(currentShowBannerID + " , " + maxBannerShowID);

            currentShowBannerID++;

            // On reaching the target, the count restarts with a new gap of 15 to 24, the hint
            // alarm may show again, and the banner appears after 0.25 s.
            if (currentShowBannerID >= maxBannerShowID)
            {
                currentShowBannerID = 0;
                maxBannerShowID = UnityEngine.Random.Range(15, 25);
                helpAlarmShown = false;

                Invoke("ShowBannaer", 0.25f);
            }

            Debug.Log(currentShowBannerID + " , " + maxBannerShowID);
        }
    }

    /// <summary>
    /// Skips the banner while the rate prompt is on screen; with no rate popup assigned, the banner
    /// always shows.
    /// </summary>
    public void ShowBannaer()
    {
        if (rateManager.eventShow)
        {
            if (!rateManager.eventShow.activeSelf)
            {
                bannerDisplay.SetActive(true);
            }
        }
        else
        {
            bannerDisplay.SetActive(true);
        }
    }

    /// <summary>
    /// Replays saved hints. Slot i holds a key's text and the id saved in FindAWord, or the default
    /// nulx when unused. Every key whose mainText equals that text gets SetTypeStart with the saved
    /// id, so duplicate letters on the keyboard all receive it.
    /// </summary>
    public void ReadWordStore()
    {
        for (int i = 0; i < keyboardButton.Length; i++)
        {
            wStore wS = CenterManager.GameStore.GetWordStore(i, "nulx");

            if (wS.text != "nulx")
            {
                for (int j = 0; j < keyboardButton.Length; j++)
                {
                    SetChild sChild = keyboardButton[j].GetComponent<SetChild>();

                    if (sChild.mainText == wS.text)
                    {
                        sChild.SetTypeStart(wS.id);
                    }
                }
            }
        }
    }

    public void MessageSetup()
    {
        getAvilableVideoOnTime = false;
        videoSeenStepA = false;
        // Reward slot 2 stores when the free video is next available, or - when it is available
        // now.
        string dateTXT = CenterManager.GameStore.GetMessageSetupCode(2, "-");
        Debug.Log(dateTXT);

        if (dateTXT != "-")
        {
            restartTimer = false;
            videoDateTime = GetConvertDateStringToDateTime(dateTXT);

            if (!onceNotificationB)
            {
                onceNotificationB = true;
                // Seconds from now until the stored time, positive while the video is still
                // locked. Once per run, when more than ten minutes remain, a notification is
                // scheduled for that moment.
                videoSecondsLeft = (int)GetTotalSeconds(videoDateTime, GetConvertDateStringToDateTime(System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                if (videoSecondsLeft > 600)
                {
                    StartCoroutine(NotiUpdate(1, videoSecondsLeft, "ویدئو جدید رسید"));
                }
            }
        }
        else
        {
            // Video ready: slot 2 is stored as -, and videoSeenStepA arms the video hint offer in
            // WrongManager.
            CenterManager.GameStore.SetMessageSetupCode(2, "-");
            getAvilableVideoOnTime = true;

            onceNotificationB = false;
            videoSeenStepA = true;
        }

        // Anchors wall-clock time and game time together. GetTotalSystemTimerForUpgradesAlarm adds
        // the Time.time elapsed since this point to systemVideoTime instead of reading the clock
        // again.
        CenterManager.systemVideoTime = GetConvertDateStringToDateTime(System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
        CenterManager.systemTime = Time.time;

        Debug.Log(videoDateTime);
        Debug.Log(CenterManager.systemVideoTime);
        Debug.Log(GetTotalSeconds(videoDateTime, CenterManager.systemVideoTime));

        if (telegramPopup)
        {
            // Slot 1 still at its default means the Telegram reward was never claimed, so the
            // popup is shown.
            if (CenterManager.GameStore.GetMessageSetupCode(1, "xcd") == "xcd")
            {
                telegramPopup.SetActive(true);
            }
            else
            {
                telegramPopup.SetActive(false);
            }
        }

        MessageSetupDelay();

        // The discount video offer is shown only while the discount is below its cap.
        if (RewardByVideo._rewardVideo && RewardByVideo._rewardVideo.lessCoins)
        {
            if (CenterManager.GameStore.lessCoinsReward < CenterManager.getVideoCoinsReward2)
            {
                RewardByVideo._rewardVideo.lessCoins.SetActive(true);
            }
            else
            {
                RewardByVideo._rewardVideo.lessCoins.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counts reward slots 1 to lockedPanel.Length whose stored code is - (the default) and hides
    /// each such slot's lock. Slot 2 is the video, so its coin panel also shows when open. The
    /// count appears as +N on the message badge, which hides at zero.
    /// </summary>
    public void MessageSetupDelay()
    {
        int openCount = 0;
        ShopManager sManager = gameMessages.GetComponent<ShopManager>();

        for (int i = 0; i < sManager.lockedPanel.Length; i++)
        {
            if (CenterManager.GameStore.GetMessageSetupCode(i + 1, "-") == "-")
            {
                sManager.lockedPanel[i].SetActive(false);
                openCount++;

                if (i == 1)
                {
                    sManager.videoFreePanel.coinsPanel.SetActive(true);
                }
            }
            else
            {
                sManager.lockedPanel[i].SetActive(true);
            }
        }

        if (openCount > 0)
        {
            GameManager._gManager.messageNumberRoot.SetActive(true);
        }
        else
        {
            GameManager._gManager.messageNumberRoot.SetActive(false);
        }

        GameManager._gManager.messageNumber.text = "+" + openCount;
    }

    public void LaunchTelegram()
    {
        Application.OpenURL("https://telegram.me/wordgamechannel");
    }

    public void DeleteAllStore()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Plays the rewarded video only when slot 2 shows it is available; otherwise it logs and
    /// returns.
    /// </summary>
    public void VideoADS()
    {
        string dateTXT = CenterManager.GameStore.GetMessageSetupCode(2, "-");
        Debug.Log(dateTXT);

        if (dateTXT != "-")
        {
            Debug.Log("Video Is Not Found.");
            return;
        }
        else
        {
            Debug.Log("Video Is Found.");
        }

        RewardByVideo._rewardVideo.WatchingVideo();
    }

    /// <summary>
    /// Locks the free video for ten hours. The time is stored with the invariant culture, so
    /// GetConvertDateStringToDateTime can parse it back.
    /// </summary>
    public void VideoADSTime()
    {
        videoDateTime = System.DateTime.Now.AddHours(10);
        CenterManager.GameStore.SetMessageSetupCode(2, videoDateTime.ToString(System.Globalization.CultureInfo.InvariantCulture));

        if (videoButtonForGetAnyWords)
        {
            videoButtonForGetAnyWords.SetActive(false);
        }
    }

    /// <summary>
    /// Seconds since the Unix epoch, counted from local time rather than UTC.
    /// </summary>
    public long GetTotalSecondsNow()
    {
        return (long)(System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>
    /// Adds to the time captured in MessageSetup, not to the current clock.
    /// </summary>
    public DateTime GetDateByAddSecond(int addSec)
    {
        return CenterManager.systemVideoTime.AddSeconds(addSec);
    }

    /// <summary>
    /// Positive when dateTimeNow is later than lastDateTime.
    /// </summary>
    public float GetTotalSeconds(DateTime dateTimeNow, DateTime lastDateTime)
    {
        return (float)(dateTimeNow - lastDateTime).TotalSeconds;
    }

    /// <summary>
    /// Empty, null or Error give DateTime's default value, far in the past. Other text is parsed
    /// with the invariant culture, matching how times are saved; DateTime.Parse throws on text it
    /// cannot read.
    /// </summary>
    public static DateTime GetConvertDateStringToDateTime(string dateString)
    {
        if (dateString == string.Empty || dateString == null || dateString == "Error")
        {
            return new DateTime();
        }

        return DateTime.Parse(dateString, System.Globalization.CultureInfo.InvariantCulture);
    }

    public timerValue GetTotalSystemTimerForUpgradesAlarm(DateTime dateTimer, bool actCounter)
    {
        timerValue timer = new timerValue();
        timer.remainingHour = 0;

        // times is how far the captured clock is past dateTimer. With actCounter, the game time
        // elapsed since MessageSetup is added, which gives the current distance without reading
        // the clock.
        float times = GetTotalSeconds(CenterManager.systemVideoTime, dateTimer);
        TimeSpan time = TimeSpan.Zero;
        TimeSpan time2 = TimeSpan.FromSeconds((int)times);

        if (actCounter)
        {
            time2 = TimeSpan.FromSeconds((int)(times + (Time.time - CenterManager.systemTime)));
        }

        // Zero minus that distance is the time left until dateTimer; zero or less means it has
        // passed, reported as - with loaded false.
        TimeSpan ts = time.Subtract(time2);
        int hourSec = (int)ts.TotalSeconds;

        if (hourSec <= 0)
        {
            timer.loaded = false;
            timer.remainingHour = 0;
            timer.timer = "-";
            return timer;
        }

        // TimeSpan text is [d.]hh:mm:ss, and stripping . and : leaves digits that are read from
        // the right. For 03:25:07 the digits are 032507, giving 07s, 25m and 03h. For 1.02:03:04
        // the seven digits are padded to 01020304, so the day part reads 01d.
        timer.timer = ts.ToString();

        if (timer.timer.Contains(".") || timer.timer.Contains(":"))
        {
            timer.timer = timer.timer.Replace(".", string.Empty).Replace(":", string.Empty);

            string ts1 = timer.timer.Substring(timer.timer.Length - 2, 2) + "s";
            string ts2 = timer.timer.Substring(timer.timer.Length - 4, 2) + "m ";
            string ts3 = string.Empty;
            string ts4 = string.Empty;

            if (timer.timer.Length > 5)
            {
                ts3 = timer.timer.Substring(timer.timer.Length - 6, 2) + "h ";

                if (timer.timer.Length > 6)
                {
                    if (timer.timer.Length <= 7)
                    {
                        timer.timer = "0" + timer.timer;
                    }

                    ts4 = timer.timer.Substring(timer.timer.Length - 8, 2) + "d ";

                    // A zero day part is dropped; when there is no day part, a zero hour part is
                    // dropped instead.
                    if (ts4 == "00d ")
                    {
                        ts4 = string.Empty;
                    }
                }
                else if (ts3 == "00h ")
                {
                    ts3 = string.Empty;
                }
            }

            // Exactly one day and zero hours is shown as 24h.
            if (ts4 == "01d " && ts3 == "00h ")
            {
                ts4 = string.Empty;
                ts3 = "24h ";
            }

            // remainingHour receives the seconds left.
            timer.remainingHour = hourSec;

            // The ticking display includes seconds; the other form stops at minutes.
            if (actCounter)
            {
                timer.timer = ts4 + ts3 + ts2 + ts1;
            }
            else
            {
                timer.timer = ts4 + ts3 + ts2;
            }

            timer.loaded = true;
        }

        return timer;
    }

    /// <summary>
    /// Points the plugin at another app's package just long enough to launch it, then restores this
    /// game's package.
    /// </summary>
    public void LaunchCompanyGames()
    {
        OSAndroidPlugin.AndroidClass.appPackageName = "com.evrevio.battlefishtd";
        OSAndroidPlugin.AndroidClass.LaunchApp();
        OSAndroidPlugin.AndroidClass.appPackageName = "com.evrevio.hamclasia";
    }

    public void LaunchInstagram()
    {
        try
        {
            Application.OpenURL("instagram://user?username=wordgamestudio");
        }
        catch (Exception e)
        {
            Debug.Log("Error: " + e.Message);
        }
    }

    public void LaunchEmail()
    {
        try
        {
            Application.OpenURL("mailto:info@gamestudio.example?subject=About Hamclassia ");
        }
        catch (Exception e)
        {
            Debug.Log("Error: " + e.Message);
        }
    }

    public void ClickFreeCoins(int id)
    {
        idClick = id;

        // Every slot except the video marks itself claimed with a code other than -, which locks
        // its panel in MessageSetupDelay. A slot still at its default pays out after 0.2 s; a
        // Telegram click that was already claimed only closes the popup.
        if (id != 2)
        {
            if (CenterManager.GameStore.GetMessageSetupCode(id, "561x") == "561x")
            {
                Invoke("ClickFreeCoinsDelay", 0.2f);
            }
            else
            {
                if (id == 1 && telegramPopup)
                {
                    telegramPopup.SetActive(false);
                }
            }

            CenterManager.GameStore.SetMessageSetupCode(id, "lun21cx");
        }

        // The slot's action then runs: 1 Telegram, 2 video, 3 another game, 4 rating, 5 Instagram,
        // 6 email.
        if (id == 1)
        {
            LaunchTelegram();
        }

        if (id == 2)
        {
            VideoADS();
        }

        if (id == 3)
        {
            LaunchCompanyGames();
        }

        if (id == 4)
        {
            RateGame();
        }

        if (id == 5)
        {
            LaunchInstagram();
        }

        if (id == 6)
        {
            LaunchEmail();
        }
    }

    /// <summary>
    /// Only slots 1 and 5 pay 30 coins; MessageSetup then refreshes the panels and the badge count.
    /// </summary>
    public void ClickFreeCoinsDelay()
    {
        if (idClick == 1)
        {
            CenterManager.GameStore.SetCoinsScore(30);

            if (telegramPopup)
            {
                telegramPopup.SetActive(false);
            }
        }

        if (idClick == 5)
        {
            CenterManager.GameStore.SetCoinsScore(30);
        }

        MessageSetup();
    }

    public void RateManager()
    {
        // Restarts the wrong-answer timers for this level.
        timerToWrong = Time.time;

        rateGameplay = CenterManager.GameStore.rateGame;
        // The rate prompt appears when the level equals startInLevel + rateGame * 10, and rateGame
        // then grows. With startInLevel 20 it shows on level 20, then 30, then 40. RateGame sets
        // rateGame to -10, which makes randID negative.
        int randID = rateManager.startInLevel + rateGameplay * 10;

        Debug.Log("rateG: " + randID);

        // Each showing raises rateGame, so the prompt appears only once for a given level value.
        if (randID >= 0 && levelNumber == randID)
        {
            CenterManager.GameStore.rateGame++;
            rateManager.eventShow.SetActive(true);
        }
    }

    public void WrongManager(int addWrongWord, int addWrongFull)
    {
        Debug.Log(CenterManager.GameStore.rateGame);

        // Runs after the player has rated (rateGame -10) and after the first aid (-11), only on
        // the progress level and only 25 s in. Wrong letters and wrong attempts add up; past 11
        // letters or 4 attempts, a free hint fills a cell, rateGame drops by one and the help
        // popup follows after 0.4 s. At -12 this stops, so at most two free hints are given.
        if (CenterManager.GameStore.rateGame >= -11 && CenterManager.GameStore.rateGame <= -10 && !previousLevels)
        {
            Debug.Log(CenterManager.GameStore.rateGame);

            if ((Time.time - timerToWrong) > 25)
            {
                wrongInWords.x += addWrongWord;
                wrongInWords.y += addWrongFull;

                Debug.Log(wrongInWords);

                if (wrongInWords.x > 11 || wrongInWords.y > 4)
                {
                    wrongInWords = Vector2.zero;
                    FindAWord(false);

                    CenterManager.GameStore.rateGame--;
                    timerToWrong = Time.time;

                    Invoke("helpForRateRun", 0.4f);
                }
            }
        }

        // Video ready and videoSeenStepB set: after 100 s and two wrong letters, the video hint
        // button appears and both flags clear, so it is not offered again until MessageSetup sets
        // videoSeenStepA.
        if (videoSeenStepA && videoSeenStepB && !previousLevels)
        {
            wrongInWords.x += addWrongWord;

            if ((Time.time - timerToWrong) > 100 && wrongInWords.x >= 2)
            {
                videoSeenStepA = false;
                videoSeenStepB = false;

                videoButtonForGetAnyWords.SetActive(true);
                timerToWrong = Time.time;

                wrongInWords = Vector2.zero;
            }
        }

        // Without a watched video, 65 s and 2 wrong letters light the hint alarm once.
        // helpAlarmShown stays set until BannerManager shows a banner.
        if (!videoSeenStepB && !helpAlarmShown && (Time.time - timerToWrong) > 65)
        {
            wrongInWords.x += addWrongWord;

            if (wrongInWords.x >= 2)
            {
                alarmForLight.SetActive(true);
                timerToWrong = Time.time;
                helpAlarmShown = true;
            }
        }
    }

    /// <summary>
    /// Shows the help popup and hides the video hint button.
    /// </summary>
    private void helpForRateRun()
    {
        helpForRate.SetActive(true);

        if (videoButtonForGetAnyWords)
        {
            videoButtonForGetAnyWords.SetActive(false);
        }
    }

    /// <summary>
    /// Moves rateGame to -10 only from a non-negative value, which stops RateManager's prompts and
    /// arms the free hints in WrongManager; later taps leave the count as it is.
    /// </summary>
    public void RateGame()
    {
        if (rateGameplay >= 0)
        {
            CenterManager.GameStore.rateGame = -10;
        }

        OSAndroidPlugin.AndroidClass.LaunchComments();
    }

    /// <summary>
    /// Raises the stored progress level to lvl when lvl is higher, and returns the larger of the
    /// two. With 12 stored, lvl 15 stores and returns 15, while lvl 9 returns 12.
    /// </summary>
    public int StoreLevelOnGame(int lvl)
    {
        if (CenterManager.GameStore.levelNumber < lvl)
        {
            CenterManager.GameStore.levelNumber = lvl;
        }
        else
        {
            lvl = CenterManager.GameStore.levelNumber;
        }

        return lvl;
    }

    /// <summary>
    /// The static flag makes this run once per process; the event handler is created before
    /// SoomlaStore.Initialize receives the asset list.
    /// </summary>
    public void SetupBillingPurchase()
    {
        if (!initializeSoomla)
        {
            initializeSoomla = true;

            new ExampleEventHandler();
            SoomlaStore.Initialize(new MuffinRushAssets());
        }
    }

    /// <summary>
    /// Recording this level in helpSteps keeps Start from scheduling the same help again, since
    /// Start requires helpSteps below the help's level; it also moves SetupLevelAnyWord's price
    /// tier.
    /// </summary>
    private void StartShowEventByDelay()
    {
        helpManager[helpStoreID].eventShow.SetActive(true);
        CenterManager.GameStore.helpSteps = levelNumber;
        helpStoreID = -1;
    }

    private void Update()
    {
        // Keeps the last typed character for TypeWords; a space clears it, which lets the editor
        // blank a cell.
        if (Input.inputString != string.Empty)
        {
            storeType = Input.inputString;

            if (Input.inputString == " ")
            {
                storeType = string.Empty;
            }
        }

        markWord = Input.GetKey(KeyCode.LeftControl);

        // Windows editor shortcuts: 0 restart, 1 next, 2 previous, 3 win, 4 add 1200 coins, 5
        // remove a random 100 to 1999, 6 replay saved hints.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown("0"))
            {
                RestartLevel();
            }

            if (Input.GetKeyDown("1"))
            {
                NextLevel();
            }

            if (Input.GetKeyDown("2"))
            {
                PreviousLevel();
            }

            if (Input.GetKeyDown("3"))
            {
                FinishedLevel();
            }

            if (Input.GetKeyDown("4"))
            {
                CenterManager.GameStore.SetCoinsScore(1200);
            }

            if (Input.GetKeyDown("5"))
            {
                CenterManager.GameStore.SetCoinsScore(-UnityEngine.Random.Range(100, 2000));
            }

            if (Input.GetKeyDown("6"))
            {
                ReadWordStore();
            }
        }

        // Escape closes the current EscapeSupport panel and shows its escapeShow object, but only
        // when that panel's escapeID is the current positive id.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (EscapeSupport._esSupport && EscapeSupport._esSupport.escapeID == EscapeSupport.currentID && EscapeSupport.currentID > 0)
            {
                EscapeSupport._esSupport.gameObject.SetActive(false);
                EscapeSupport._esSupport.escapeShow.SetActive(true);
            }
        }

        // A positive pending amount restarts the purchase popup by toggling it off and on. The
        // amount gets a + sign only when the shop was open; it is then cleared and the shop
        // closes.
        if (CenterManager.addCoinsNumber > 0)
        {
            purchaseActive.SetActive(false);
            purchaseActive.SetActive(true);
            string addStr = string.Empty;

            if (gameShop.activeSelf)
            {
                addStr = "+";
            }

            purchaseActive.GetComponent<AddCoinsScript>().OnAddCoins(CenterManager.addCoinsNumber, addStr);
            CenterManager.addCoinsNumber = 0;
            gameShop.SetActive(false);
        }

        // A negative amount only shows the coin text; either way the amount is consumed in the
        // same frame.
        if (CenterManager.addCoinsNumber < 0)
        {
            purchaseActive.GetComponent<AddCoinsScript>().OnShowCoinsText(CenterManager.addCoinsNumber);
            CenterManager.addCoinsNumber = 0;
            gameShop.SetActive(false);
        }

        // Each frame redraws the video countdown; the round trip through an invariant string drops
        // sub-second parts, matching the stored value. At zero, slot 2 is reset and MessageSetup
        // makes the video available.
        if (!restartTimer)
        {
            timerValue timerM = GetTotalSystemTimerForUpgradesAlarm(GetConvertDateStringToDateTime(videoDateTime.ToString(System.Globalization.CultureInfo.InvariantCulture)), true);
            gameMessages.GetComponent<ShopManager>().videoFreePanel.timerPanel.text = timerM.timer;

            if (timerM.timer == "-")
            {
                CenterManager.GameStore.SetMessageSetupCode(2, "-");
                restartTimer = true;
                MessageSetup();
            }
        }
    }

    public void BuildWordsOnTheButton()
    {
        // Level files hold the answer on line one, then one line per cell: @0 blank, @ followed by
        // a letter to guess, or $ followed by a letter shown from the start. A missing file is
        // read as the single line @0, so the answer becomes @0 and every cell is blank.
        ResourceRequest nWordLoad = Resources.LoadAsync("LevelAssets/FileLevel_0" + levelNumber, typeof(TextAsset));
        TextAsset findText = nWordLoad.asset as TextAsset;
        StringReader sr;

        if (findText)
        {
            sr = new StringReader(findText.text);
        }
        else
        {
            sr = new StringReader("@0");
        }

        // Cells are 78 units apart in 8 columns, placed right to left from x 275, with rows going
        // down from y 400. Cell 0 sits at (275, 400), cell 7 at (-271, 400) and cell 8 at (275,
        // 322).
        int sizeLine = 78;
        int posX = -1;
        int posY = 400;
        int len = 0;

        wordButtonClass = new wordClass[totalLine];
        mainFinalWords = sr.ReadLine();
        finalWords = mainFinalWords.Replace("|", "\n");

        for (int i = 0; i < totalLine; i++)
        {
            string wordTrue = sr.ReadLine();
            posX++;

            wordButtonClass[i] = new wordClass();

            if (wordEditor)
            {
                wordButtonClass[i].wordButtonTrans = Instantiate(wordButtonTypePrefab);
                wordButtonClass[i].wordButtonTrans.name = wordButtonTypePrefab.name + "_" + (i + 1);
            }
            else
            {
                wordButtonClass[i].wordButtonTrans = Instantiate(wordButtonPrefab);
                wordButtonClass[i].wordButtonTrans.name = wordButtonPrefab.name + "_" + (i + 1);
            }

            // Every cell starts faded; the second pass below makes only the cells to guess opaque.
            wordButtonClass[i].wordButtonTrans.GetComponent<Image>().color = new Color(0.39215686f, 0.39215686f, 0.39215686f, 0.3f);

            wordButtonClass[i].wordButtonText = wordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().wordText;
            wordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().id = i;

            // len counts the cells with content, sizing the compact array below.
            if (LoadOption(i, wordTrue))
            {
                len++;
            }

            wordButtonClass[i].wordButtonTrans.GetComponent<RectTransform>().SetParent(mainParent);
            wordButtonClass[i].wordButtonTrans.transform.localScale = Vector3.one;

            if (posX > 7)
            {
                posX = 0;
                posY -= sizeLine;
            }

            wordButtonClass[i].wordButtonTrans.GetComponent<RectTransform>().anchoredPosition = new Vector3(275 - posX * sizeLine, posY, 0);
        }

        sr.Close();

        wordClass[] backup = new wordClass[len];
        len = -1;

        // Second pass: cells with a mainText go into mainWordButtonClass in grid order. Cells to
        // guess lose their visible letter and become opaque and animated, while $ cells keep
        // theirs.
        for (int i = 0; i < totalLine; i++)
        {
            if (wordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().mainText != string.Empty)
            {
                len++;
                backup[len] = new wordClass();
                backup[len].wordButtonTrans = wordButtonClass[i].wordButtonTrans;
                backup[len].wordButtonText = wordButtonClass[i].wordButtonText;

                if (!backup[len].wordButtonTrans.GetComponent<SetChild>().markWord)
                {
                    backup[len].wordButtonText.text = string.Empty;
                    backup[len].wordButtonTrans.GetComponent<Image>().color = new Color(0.39215686f, 0.39215686f, 0.39215686f, 1f);
                    backup[len].wordButtonTrans.GetComponent<Animator>().enabled = true;
                }
            }
        }

        mainWordButtonClass = backup;
    }

    /// <summary>
    /// Fills one cell from its file line and returns whether the cell holds a letter. $ lines mark
    /// a given cell, shown dark with the raw letter. Every letter line strips both markers and
    /// stores the Persian-shaped text as mainText, which gameplay compares against. Blank or
    /// missing lines leave the cell empty, and outside the editor its Button is removed.
    /// </summary>
    public bool LoadOption(int id, string wordTrue)
    {
        bool rt = false;

        if (wordTrue != "@0" && wordTrue != null)
        {
            wordButtonClass[id].wordButtonText.text = string.Empty;

            if (wordTrue.Contains("$"))
            {
                wordButtonClass[id].wordButtonTrans.GetComponent<SetChild>().markWord = true;

                wordTrue = wordTrue.Replace("@", string.Empty);
                wordTrue = wordTrue.Replace("$", string.Empty);
                wordButtonClass[id].wordButtonText.text = wordTrue;
                wordButtonClass[id].wordButtonTrans.GetComponent<Image>().color = new Color(0.1f, 0.1f, 0.1f);
            }

            wordTrue = wordTrue.Replace("@", string.Empty);
            wordTrue = wordTrue.Replace("$", string.Empty);

            wordButtonClass[id].wordButtonTrans.SetActive(true);
            rt = true;

            wordButtonClass[id].wordButtonTrans.GetComponent<SetChild>().mainText = UnityPersian.OSBPersianType.Text(wordTrue);
        }
        else
        {
            wordButtonClass[id].wordButtonTrans.SetActive(true);

            if (!wordEditor)
            {
                Destroy(wordButtonClass[id].wordButtonTrans.GetComponent<Button>());
            }
        }

        return rt;
    }

    public void BuildPersianWordsOnKeboard()
    {
        // The first 31 lines of TotalWords form the pool of decoy letters.
        int len = 31;

        ResourceRequest nWordLoad = Resources.LoadAsync("LevelAssets/TotalWords", typeof(TextAsset));
        TextAsset totalWords = nWordLoad.asset as TextAsset;

        StringReader sr = new StringReader(totalWords.text);
        persianWords = new string[len];

        for (int i = 0; i < len; i++)
        {
            string wordTrue = sr.ReadLine();
            persianWords[i] = wordTrue;
        }

        bool[] claimedCell = new bool[mainWordButtonClass.Length];

        valueAP[] keyValue = new valueAP[keyboardButton.Length];

        // Editor mode: each key gets a random pool letter, then the unclaimed unmarked cells are
        // scanned. If none holds that letter, the key instead shows the letter of the last such
        // cell, claims that cell, and maxTypeCounter counts it.
        if (wordEditor)
        {
            for (int i = 0; i < keyboardButton.Length; i++)
            {
                string strX = persianWords[UnityEngine.Random.Range(0, persianWords.Length)];
                strX = UnityPersian.OSBPersianType.Text(strX);

                keyboardButton[i].SetActive(true);

                keyboardButton[i].GetComponent<SetChild>().SetText(strX, true);
                keyboardButton[i].GetComponent<SetChild>().mainText = strX;
                keyboardButton[i].name = keyboardButton[i].name + "_" + (i + 1);

                keyValue[i].enabled = true;
                keyValue[i].number = i;
                bool matchFound = false;
                int lastFreeCell = -1;

                Debug.LogWarning("mainWordButtonClass: " + mainWordButtonClass.Length);

                for (int j = 0; j < mainWordButtonClass.Length; j++)
                {
                    if (!matchFound)
                    {
                        if (!claimedCell[j] && !mainWordButtonClass[j].wordButtonTrans.GetComponent<SetChild>().markWord)
                        {
                            lastFreeCell = j;

                            if (mainWordButtonClass[j].wordButtonTrans.GetComponent<SetChild>().mainText == strX)
                            {
                                matchFound = true;
                            }
                        }
                    }
                }

                if (lastFreeCell >= 0 && !matchFound)
                {
                    if (!claimedCell[lastFreeCell])
                    {
                        keyboardButton[i].GetComponent<SetChild>().SetText(mainWordButtonClass[lastFreeCell].wordButtonTrans.GetComponent<SetChild>().mainText, true);
                        maxTypeCounter++;
                    }
                    claimedCell[lastFreeCell] = true;
                }
            }

            SetRandomClass(keyboardButton.Length);
        }
        else
        {
            // Game mode: every key first gets a random pool letter as a decoy. Then each unmarked
            // cell, in grid order, hands its letter to the next key, which stays hidden until
            // MainButtonEffect; len2 ends as the index of the last such key.
            int len2 = -1;

            for (int i = 0; i < keyboardButton.Length; i++)
            {
                string strX = persianWords[UnityEngine.Random.Range(0, persianWords.Length)];
                strX = UnityPersian.OSBPersianType.Text(strX);
                keyboardButton[i].GetComponent<SetChild>().SetText(strX, true);
                keyboardButton[i].GetComponent<SetChild>().mainText = strX;
                keyboardButton[i].name = keyboardButton[i].name + "_" + (i + 1);

                keyValue[i].enabled = true;
                keyValue[i].number = i;
            }

            Debug.LogWarning("mainWordButtonClass: " + mainWordButtonClass.Length);

            for (int i = 0; i < mainWordButtonClass.Length; i++)
            {
                if (!mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
                {
                    len2++;
                    string strX = persianWords[UnityEngine.Random.Range(0, persianWords.Length)];
                    strX = UnityPersian.OSBPersianType.Text(strX);

                    if (keyboardButton[len2])
                    {
                        keyboardButton[len2].SetActive(false);

                        keyboardButton[len2].GetComponent<SetChild>().SetText(strX, true);
                        keyboardButton[len2].GetComponent<SetChild>().mainText = strX;
                        keyboardButton[len2].name = keyboardButton[len2].name + "_" + (i + 1);

                        keyValue[len2].enabled = true;
                        keyValue[len2].number = len2;

                        // SetText is called a second time with the cell's letter, replacing the
                        // decoy shown on this key.
                        keyboardButton[len2].GetComponent<SetChild>().SetText(mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().mainText, true);
                    }

                    maxTypeCounter++;
                }
            }

            // Only the answer keys are shuffled among their own positions; decoy keys keep theirs.
            SetRandomClass(len2 + 1);
            StartCoroutine(MainButtonEffect(len2));

            // The keyboard grows by 65 units for each 7 answer keys past 15: len2 20 gives 250 and
            // len2 21 gives 315. The cast truncates toward zero, so len2 7 gives -1 and a height
            // of 185.
            int extraRows = (int)((len2 - 14f) / 7f);

            Debug.Log("mainLenXX: " + len2 + " , " + extraRows);

            if (keyboardRect)
            {
                keyboardRect.sizeDelta = new Vector2(890 , 250 + (extraRows * 65));
            }
        }

        sr.Close();
    }

    /// <summary>
    /// After 0.25 s, shows keys 0 to mainLen one every 0.05 s. After SetRandomClass the index order
    /// matches position order, so the keys appear slot by slot.
    /// </summary>
    IEnumerator MainButtonEffect(int mainLen)
    {
        yield return new WaitForSeconds(0.25f);

        for (int i = 0; i <= mainLen; i++)
        {
            yield return new WaitForSeconds(0.05f);
            keyboardButton[i].SetActive(true);
        }
    }

    /// <summary>
    /// Plays one random clip of the set on the sound player; an empty set plays nothing.
    /// </summary>
    public void PlayingSounds(AudioClip[] aClip)
    {
        if (aClip.Length > 0)
        {
            gameSoundPlayer.clip = aClip[UnityEngine.Random.Range(0, aClip.Length)];
            gameSoundPlayer.Play();
        }
    }

    public bool StartType(SetChild sChild, string strType, bool findWord)
    {
        // Key sounds are skipped during a full solve; findWord picks the hint sound instead.
        if (!findAllwords)
        {
            if (!findWord)
            {
                PlayingSounds(mSoundManager.keyboard);
            }
            else
            {
                PlayingSounds(mSoundManager.keyboardTrue);
            }
        }

        bool outPut = false;

        // No selection (-1) falls back to cell 0.
        if (selectNextWordID <= 0)
        {
            selectNextWordID = 0;
        }

        wordClass wC = wordButtonClass[selectNextWordID];

        // Only an empty cell takes a letter; otherwise nothing is written and outPut stays false.
        if (wC.wordButtonText.text == string.Empty)
        {
            if (!findWord)
            {
                wC.wordButtonText.text = strType;
                wC.wordButtonTrans.GetComponent<SetChild>().isTypeKey = sChild;

                // A letter is correct when it equals the cell's mainText; a wrong one counts
                // toward WrongManager's aids.
                if (strType == wC.wordButtonTrans.GetComponent<SetChild>().mainText)
                {
                    wC.wordButtonTrans.GetComponent<SetChild>().isTrueWords = true;
                }
                else
                {
                    WrongManager(1, 0);
                }

                outPut = true;
                typeCounter++;

                if (wC.wordButtonTrans.GetComponent<Animator>())
                {
                    wC.wordButtonTrans.GetComponent<Animator>().CrossFade("SelectKey", 0f, 0, 0);
                    wC.wordButtonTrans.GetComponent<Image>().color = new Color(0.39215686f, 0.39215686f, 0.39215686f, 1f);
                }
            }
            else
            {
                // Hint typing only fills a cell with its own letter. Removing the EventTrigger
                // afterwards makes CanSelect pass over the revealed cell.
                if (strType == wC.wordButtonTrans.GetComponent<SetChild>().mainText && !wC.wordButtonTrans.GetComponent<SetChild>().typeIsActive)
                {
                    wC.wordButtonText.text = strType;
                    wC.wordButtonTrans.GetComponent<SetChild>().isTypeKey = sChild;

                    wC.wordButtonTrans.GetComponent<SetChild>().isTrueWords = true;

                    outPut = true;
                    typeCounter++;

                    if (wC.wordButtonTrans.GetComponent<Animator>())
                    {
                        wC.wordButtonTrans.GetComponent<Animator>().CrossFade("FindSelect", 0f, 0, 0);
                        Destroy(wC.wordButtonTrans.GetComponent<EventTrigger>());
                        wC.wordButtonTrans.GetComponent<Image>().color = new Color(0.39215686f, 0.39215686f, 0.39215686f, 0.3f);
                    }
                }
            }
        }

        keyConnect = wC.wordButtonTrans.GetComponent<SetChild>();

        // Once as many cells are filled as there are answer cells, one of two things happens. If
        // the grid is solved, the cells animate, nullClick blocks input and FinishedLevel runs
        // after 1 s. If it still holds a wrong letter, that counts as a failed attempt.
        if (typeCounter >= maxTypeCounter)
        {
            bool avilableForFinish = true;

            for (int i = 0; i < mainWordButtonClass.Length; i++)
            {
                if (!mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().isTrueWords && !mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
                {
                    avilableForFinish = false;
                    break;
                }
            }

            if (avilableForFinish)
            {
                for (int i = 0; i < mainWordButtonClass.Length; i++)
                {
                    if (mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().isTrueWords && !mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
                    {
                        mainWordButtonClass[i].wordButtonTrans.GetComponent<Animator>().CrossFade("FindSelect", 0f, 0, 0);
                        mainWordButtonClass[i].wordButtonTrans.GetComponent<Animator>().speed = 1.2f;
                    }
                }

                nullClick.SetActive(true);
                PlayingSounds(mSoundManager.findAllWords);

                Invoke("FinishedLevel", 1f);
            }
            else
            {
                PlayingSounds(mSoundManager.wordIsWrong);
                WrongManager(0, 1);

                Debug.Log("You Lost");
            }
        }

        // The selection moves on after every key, whether or not a letter was placed.
        selectNextWordID = SelectNextWord(true);

        return outPut;
    }

    /// <summary>
    /// Picks the next cell to fill, highlights it and returns its id, or -1. With selectNext false,
    /// the first empty cell in grid order is chosen. Otherwise a cell continuing the current word
    /// is preferred: ids c to c+4 along the row, or c+8 to c+40 straight below, which also sets
    /// downWordContinue; while that flag is set, row neighbours are passed over. The first empty
    /// cell is kept as a fallback.
    /// </summary>
    public int SelectNextWord(bool selectNext)
    {
        int min = -1;
        int c = selectNextWordID;

        SetChild sC = null;
        SetChild sS = null;
        bool isdown = false;
        int setC = -1;

        onlyClickKey = true;

        SetChild sW = null;

        if (min < 0)
        {
            for (int i = 0; i < mainWordButtonClass.Length; i++)
            {
                if (mainWordButtonClass[i].wordButtonText.text == string.Empty)
                {
                    sC = mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>();

                    if (selectNext)
                    {
                        if (sW == null)
                        {
                            sW = sC;
                        }

                        setC = sC.id;

                        if (c >= 0)
                        {
                            for (int wI = 0; wI < 5; wI++)
                            {
                                if (setC == c + wI)
                                {
                                    if (!downWordContinue)
                                    {
                                        isdown = true;
                                    }
                                    break;
                                }

                                if (setC == c + 8 * (wI + 1))
                                {
                                    downWordContinue = true;
                                    isdown = true;
                                    break;
                                }
                            }
                        }

                        // Once a continuation is seen, isdown stays set, so if CanSelect refuses
                        // that cell, the following empty cells in grid order are tried the same
                        // way.
                        if (isdown)
                        {
                            sW = null;
                            c = setC;

                            sS = wordButtonClass[c].wordButtonTrans.GetComponent<SetChild>();

                            if (CanSelect(sS))
                            {
                                SelectPartOfWords(sS);
                                min = sS.id;
                            }
                        }
                    }
                    else
                    {
                        SelectPartOfWords(sC);
                        min = sC.id;
                        break;
                    }

                    if (min >= 0)
                    {
                        break;
                    }
                }
            }

            if (sW != null)
            {
                if (CanSelect(sW))
                {
                    SelectPartOfWords(sW);
                    min = sW.id;
                    sW = null;
                }
            }

            // With nothing left to fill, the highlight is hidden.
            if (min < 0)
            {
                selectWords.SetActive(false);
            }
        }

        return min;
    }

    public void StoreWordAfterShow()
    {
        for (int i = 0; i < mainWordButtonClass.Length; i++)
        {
        }
    }

    /// <summary>
    /// A cell can be chosen when it has a letter, no key linked to it, and still an EventTrigger,
    /// which hint reveals remove.
    /// </summary>
    private bool CanSelect(SetChild sChild)
    {
        return sChild.mainText != string.Empty && sChild.isTypeKey == null && sChild.gameObject.GetComponent<EventTrigger>();
    }

    /// <summary>
    /// Ignores blank and given cells. The highlight is restarted by toggling only when it moves. A
    /// click plays only if onlyClickKey was already false, and the flag is then cleared so the next
    /// such call is heard.
    /// </summary>
    public void SelectPartOfWords(SetChild sChild)
    {
        if (sChild.mainText != string.Empty && !sChild.markWord)
        {
            if (selectWords.transform.localPosition != sChild.gameObject.transform.localPosition)
            {
                selectWords.SetActive(false);
                selectWords.SetActive(true);
                selectWords.transform.localPosition = sChild.gameObject.transform.localPosition;

                if (!onlyClickKey)
                {
                    PlayingSounds(mSoundManager.keyboard);
                }

                onlyClickKey = false;
            }

            selectNextWordID = sChild.id;
        }
    }

    public void FindAWord(bool coinSupport)
    {
        SetupLevelAnyWord();

        int price = CenterManager.getAnyWord;

        if (CenterManager.wordMode >= 1)
        {
            price = CenterManager.getAnyWord2;
        }

        // The video discount applies to single hints only.
        price -= CenterManager.GameStore.lessCoinsReward;

        // coinSupport false gives a free hint, as WrongManager uses it; a paid hint the player
        // cannot afford opens the shop instead.
        if (coinSupport && !CenterManager.GameStore.GetCoinsFound(price))
        {
            gameShop.SetActive(true);
            Debug.Log("Coins is not found!");
            return;
        }

        findAllwords = false;
        Debug.Log("Find a word");
        valueAP hV = new valueAP();
        wordClass[] howMany = new wordClass[1];
        hV.number = -1;
        hV.value = -1;
        bool type2 = false;

        // Candidates are unmarked cells with no key linked. hV.value starts at -1, so it ends as
        // count minus one: 3 empty cells give 2 and an array of 3. When every cell is filled, the
        // incorrect cells are the candidates instead.
        for (int i = 0; i < mainWordButtonClass.Length; i++)
        {
            if (mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().isTypeKey == null && !mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
            {
                hV.number = i;
                hV.value++;
            }
        }

        if (hV.value < 0)
        {
            type2 = true;

            for (int i = 0; i < mainWordButtonClass.Length; i++)
            {
                if (!mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().isTrueWords && !mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
                {
                    hV.number = i;
                    hV.value++;
                }
            }
        }

        Debug.Log(type2 + " , " + hV.value);

        if (hV.number >= 0 && hV.value >= 0)
        {
            howMany = new wordClass[hV.value + 1];
        }

        hV.number = -1;
        hV.value = -1;

        // Second pass fills howMany with the same candidates, using the same test.
        for (int i = 0; i < mainWordButtonClass.Length; i++)
        {
            bool errorFound = false;

            if (!type2)
            {
                if (mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().isTypeKey == null)
                {
                    errorFound = true;
                }
            }
            else
            {
                if (!mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().isTrueWords)
                {
                    errorFound = true;
                }
            }

            if (errorFound && !mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
            {
                hV.value++;
                howMany[hV.value] = mainWordButtonClass[i];
            }
        }

        // With no candidates, howMany holds one null entry and no cell is emptied.
        wordClass noGood = howMany[UnityEngine.Random.Range(0, howMany.Length)];

        string typeString = string.Empty;
        string iniString = string.Empty;

        if (noGood != null)
        {
            typeString = noGood.wordButtonTrans.GetComponent<SetChild>().mainText;
            iniString = noGood.wordButtonTrans.GetComponent<SetChild>().wordText.text;

            Debug.Log(typeString + " , " + howMany.Length);
            Debug.Log(iniString);

            // Another cell showing this letter but not correct has used the key this hint needs,
            // so that cell is emptied first. Then the chosen cell is emptied, which also selects
            // it.
            for (int i = 0; i < mainWordButtonClass.Length; i++)
            {
                if (mainWordButtonClass[i].wordButtonText.text == typeString && !mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().isTrueWords)
                {
                    EmptyWord(mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>());
                    break;
                }
            }

            EmptyWord(noGood.wordButtonTrans.GetComponent<SetChild>());
        }

        // The first free key with the letter is typed through SetTypeFind.
        for (int j = 0; j < keyboardButton.Length; j++)
        {
            SetChild sChild = keyboardButton[j].GetComponent<SetChild>();

            if (sChild.mainText == typeString && !sChild.typeIsActive)
            {
                Debug.Log(sChild.mainText);
                sChild.SetTypeFind();

                // The hint is saved, at its key's slot, only on the current progress level.
                // ReadWordStore replays it after a reload.
                if (!previousLevels)
                {
                    wStore wS = new wStore();

                    wS.text = sChild.mainText;
                    wS.id = sChild.keyConnect.id;

                    CenterManager.GameStore.SetWordStore(j, wS);
                }

                break;
            }
        }

        // Coins are taken only after the hint has been applied.
        if (coinSupport)
        {
            CenterManager.GameStore.SetCoinsScore(-price);
        }

        Debug.Log(typeString);
    }

    private void Conix()
    {

    }

    /// <summary>
    /// Solves the whole grid at the tier's full price, with no video discount. All answer cells are
    /// emptied; then for each cell, that cell is selected and every free key with its letter goes
    /// through SetTypeFind. findAllwords mutes key sounds and withholds the level reward.
    /// </summary>
    public void FindTotalWords()
    {
        SetupLevelAnyWord();

        int price = CenterManager.getTotalWords;

        if (CenterManager.wordMode >= 1)
        {
            price = CenterManager.getTotalWords2;
        }

        if (!CenterManager.GameStore.GetCoinsFound(price))
        {
            gameShop.SetActive(true);
            Debug.Log("Coins is not found!");
            return;
        }

        Debug.Log("Find total words");
        findAllwords = true;

        for (int i = 0; i < mainWordButtonClass.Length; i++)
        {
            if (!mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
            {
                EmptyWord(mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>());
            }
        }

        for (int i = 0; i < mainWordButtonClass.Length; i++)
        {
            if (!mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
            {
                for (int j = 0; j < keyboardButton.Length; j++)
                {
                    SetChild sChild = keyboardButton[j].GetComponent<SetChild>();
                    string stri = mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().mainText;

                    if (sChild.mainText == stri && !sChild.typeIsActive)
                    {
                        selectNextWordID = mainWordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().id;
                        sChild.SetTypeFind();
                    }
                }
            }
        }

        CenterManager.GameStore.SetCoinsScore(-price);
    }

    public void PlayClickButton(GameObject anim)
    {
        anim.GetComponent<Animator>().CrossFade("ButtonsX", 0.1f, 0, 0);
    }

    public void FinishedLevel()
    {
        Debug.Log("You Win this level");
        nullClick.SetActive(false);
        winMenu.SetActive(true);

        // Coins are given only for a level solved by hand on the progress level. Clearing
        // addCoinsNumber keeps Update from showing the purchase popup for any pending amount.
        if (!findAllwords)
        {
            if (!previousLevels)
            {
                rewardOfLevels.text = "+" + CenterManager.rewardOfLevels;
                CenterManager.GameStore.SetCoinsScore(CenterManager.rewardOfLevels);
                CenterManager.addCoinsNumber = 0;
            }
            else
            {
                coinsRewardRoot.SetActive(false);
            }
        }
        else
        {
            coinsRewardRoot.SetActive(false);
        }

        answerText.text = finalWords;
        answerText.updateText = true;

        // Longer answers get smaller fonts, and the checks run in order so the last match wins. 14
        // to 16 characters give 65, 17 to 23 give 55, and 24 or more give 50; line breaks count as
        // characters.
        if (finalWords.Length >= 14)
        {
            answerText.GetComponent<Text>().fontSize = 65;
        }

        if (finalWords.Length >= 17)
        {
            answerText.GetComponent<Text>().fontSize = 55;
        }

        if (finalWords.Length >= 24)
        {
            answerText.GetComponent<Text>().fontSize = 50;
        }


        // Saved hints belong to the level just solved, so they are cleared.
        if (!previousLevels)
        {
            CenterManager.GameStore.DeleteWordStore();
        }

        // Each finished level spends one level of the video discount, and when the count reaches
        // zero the discount itself is cleared. A count of 3 lasts three wins.
        int xLessCoins = CenterManager.GameStore.lessCoinsRewardLevel;
        xLessCoins--;

        if (xLessCoins <= 0)
        {
            CenterManager.GameStore.lessCoinsReward = 0;
            xLessCoins = 0;
        }

        CenterManager.GameStore.lessCoinsRewardLevel = xLessCoins;

        // Raises progress to the next level if that is higher than what is stored.
        StoreLevelOnGame(levelNumberSt + 1);
    }

    /// <summary>
    /// Does nothing without a network link. Ids 1 to 7 buy the matching pack, and any other id does
    /// nothing; every purchase sends the same payload string.
    /// </summary>
    public void PurchaseCoins(int id)
    {
        if (!getInternet)
        {
            return;
        }

        switch (id)
        {
            case 1:
                StoreInventory.BuyItem(MuffinRushAssets.PACK_01.ItemId, "plus9Class6");
                break;

            case 2:
                StoreInventory.BuyItem(MuffinRushAssets.PACK_02.ItemId, "plus9Class6");
                break;

            case 3:
                StoreInventory.BuyItem(MuffinRushAssets.PACK_03.ItemId, "plus9Class6");
                break;

            case 4:
                StoreInventory.BuyItem(MuffinRushAssets.PACK_04.ItemId, "plus9Class6");
                break;

            case 5:
                StoreInventory.BuyItem(MuffinRushAssets.PACK_05.ItemId, "plus9Class6");
                break;

            case 6:
                StoreInventory.BuyItem(MuffinRushAssets.PACK_06.ItemId, "plus9Class6");
                break;

            case 7:
                StoreInventory.BuyItem(MuffinRushAssets.PACK_07.ItemId, "plus9Class6");
                break;
        }
    }

    /// <summary>
    /// True for Wi-Fi or LAN and for carrier data.
    /// </summary>
    public bool getInternet
    {
        get
        {
            return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
        }
    }

    private void ConnectToMarket(int packID)
    {
    }

    /// <summary>
    /// Each scene change here shows the fade object and acts 0.2 s later.
    /// </summary>
    public void QuitGame()
    {
        nextLevelFadeOut.SetActive(true);
        Invoke("QuitGameDelay", 0.2f);
    }

    public void QuitGameDelay()
    {
        Application.Quit();
    }

    /// <summary>
    /// Reloads the current scene with levelNumberSt unchanged, so the same level restarts.
    /// </summary>
    public void RestartLevel()
    {
        nextLevelFadeOut.SetActive(true);
        Invoke("RestartLevelDelay", 0.2f);
    }

    private void RestartLevelDelay()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Loads the next scene index in the build, not the next puzzle level.
    /// </summary>
    public void NextLevelMenu()
    {
        nextLevelFadeOut.SetActive(true);
        Invoke("NextLevelMenuDelay", 0.2f);
    }

    private void NextLevelMenuDelay()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void PreviousLevelMenu()
    {
        nextLevelFadeOut.SetActive(true);
        Invoke("PreviousLevelMenuDelay", 0.2f);
    }

    private void PreviousLevelMenuDelay()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void NextLevel()
    {
        nextLevelFadeOut.SetActive(true);
        Invoke("NextLevelDelay", 0.2f);
    }

    /// <summary>
    /// The level before a sector's boss (49, 99 and so on) on the progress level, or the level
    /// equal to lockLevelID, does not advance. Instead startGameWithBossFight is set and the
    /// previous scene is loaded, so that scene's Awake can open its levels panel. Otherwise
    /// levelNumberSt goes up and the scene reloads into the next level.
    /// </summary>
    private void NextLevelDelay()
    {
        int lvSector = (int)(levelNumber / 50f - (1f / levelNumber));
        Debug.Log(lvSector + " , " + levelNumber + " , " + ((lvSector + 1) * 50));

        if (!previousLevels && ((lvSector + 1) * 50)-1 == levelNumber)
        {
            startGameWithBossFight = true;
            PreviousLevelMenuDelay();
        }
        else if (CenterManager.lockLevelID == levelNumber)
        {
            startGameWithBossFight = true;
            PreviousLevelMenuDelay();
        }
        else
        {
            levelNumberSt++;
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void PreviousLevel()
    {
        nextLevelFadeOut.SetActive(true);
        Invoke("PreviousLevelDelay", 0.2f);
    }

    /// <summary>
    /// Reloads the scene with levelNumberSt one lower.
    /// </summary>
    private void PreviousLevelDelay()
    {
        levelNumberSt--;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Only sets the level for the next scene load; it loads nothing itself.
    /// </summary>
    public void LoadLevelByID(int id)
    {
        levelNumberSt = id;
    }

    /// <summary>
    /// Shuffles the first maxLen keys. Each gets a random value from 0 to 99998, the list is sorted
    /// by that value, and slot i's old position goes to the key with the i-th smallest value.
    /// keyboardButton is then replaced by this array of length maxLen, so later loops see only
    /// these keys.
    /// </summary>
    public void SetRandomClass(int maxLen)
    {
        valueAP[] bArray = new valueAP[maxLen];
        GameObject[] statButton = new GameObject[maxLen];
        Vector3[] pos = new Vector3[maxLen];

        ArrayList arraylist = new ArrayList();

        for (int i = 0; i < bArray.Length; i++)
        {
            int st = UnityEngine.Random.Range(0, 99999);
            bArray[i] = new valueAP();
            bArray[i].number = i;
            bArray[i].enabled = true;
            bArray[i].value = st;

            pos[i] = keyboardButton[i].GetComponent<RectTransform>().anchoredPosition;

            valueAPx vapx = new valueAPx();
            vapx.id = i;
            vapx.value = st;
            arraylist.Add(vapx);
        }

        arraylist.Sort(new valueAPx());

        valueAPx[] va = arraylist.ToArray(typeof(valueAPx)) as valueAPx[];

        for (int i = 0; i < statButton.Length; i++)
        {
            statButton[i] = keyboardButton[va[i].id];
            statButton[i].GetComponent<RectTransform>().anchoredPosition = pos[i];
        }

        keyboardButton = statButton;
    }

    /// <summary>
    /// Editor: writes the last typed character into the cell. Holding Left Control marks the cell
    /// as given and shades it dark; otherwise it turns grey.
    /// </summary>
    public void TypeWords(SetChild sChild)
    {
        wordButtonClass[sChild.id].wordButtonText.text = storeType;
        sChild.markWord = markWord;

        if (markWord)
        {
            sChild.gameObject.GetComponent<Image>().color = new Color(0.1f, 0.1f, 0.1f);
        }
        else
        {
            sChild.gameObject.GetComponent<Image>().color = new Color(0.39215686f, 0.39215686f, 0.39215686f);
        }
    }

    /// <summary>
    /// Editor: shows every cell and blanks its text, ready for a new grid.
    /// </summary>
    public void AllTypeWordsClear()
    {
        for (int i = 0; i < totalLine; i++)
        {
            wordButtonClass[i].wordButtonTrans.SetActive(true);
            wordButtonClass[i].wordButtonTrans.GetComponent<Image>().color = new Color(0.39215686f, 0.39215686f, 0.39215686f);
            wordButtonClass[i].wordButtonText.text = string.Empty;
        }
    }

    public void EditWords()
    {
        for (int i = 0; i < totalLine; i++)
        {
            wordButtonClass[i].wordButtonTrans.SetActive(true);
        }
    }

    /// <summary>
    /// Editor: hides the cells left blank.
    /// </summary>
    public void DisplayActive()
    {
        for (int i = 0; i < totalLine; i++)
        {
            if (wordButtonClass[i].wordButtonText.text == string.Empty)
            {
                wordButtonClass[i].wordButtonTrans.SetActive(false);
            }
        }
    }

    public void SaveNewWords()
    {
        Debug.Log(Application.dataPath);
        StreamWriter sw = new StreamWriter(Application.dataPath + "/Resources/LevelAssets/FileLevel_0" + levelNumber + ".txt");
        string word = string.Empty;

        sw.WriteLine(mainFinalWords);

        for (int i = 0; i < totalLine; i++)
        {
            if (wordButtonClass[i].wordButtonText.text != string.Empty)
            {
                if (wordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord)
                {
                    word = "$" + wordButtonClass[i].wordButtonText.text;
                }
                else
                {
                    word = "@" + wordButtonClass[i].wordButtonText.text;
                }
            }
            else
            {
                word = "@0";
            }

            sw.WriteLine(word);
        }

        sw.Flush();
        sw.Close();
    }

    /// <summary>
    /// Reads the same file straight from disk, skipping the answer line. Unlike LoadOption, it
    /// shows every letter, keeps it unshaped and hides blank cells.
    /// </summary>
    public void LoadNewWords()
    {
        StreamReader sr = new StreamReader(Application.dataPath + "/Resources/LevelAssets/FileLevel_0" + levelNumber + ".txt");
        sr.ReadLine();

        for (int i = 0; i < totalLine; i++)
        {
            string wordTrue = sr.ReadLine();

            if (wordTrue != "@0" && wordTrue != null)
            {
                wordButtonClass[i].wordButtonText.text = string.Empty;

                if (wordTrue.Contains("$"))
                {
                    wordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().markWord = true;

                    wordTrue = wordTrue.Replace("@", string.Empty);
                    wordTrue = wordTrue.Replace("$", string.Empty);
                    wordButtonClass[i].wordButtonText.text = wordTrue;
                }

                wordTrue = wordTrue.Replace("@", string.Empty);
                wordTrue = wordTrue.Replace("$", string.Empty);

                wordButtonClass[i].wordButtonTrans.SetActive(true);
                wordButtonClass[i].wordButtonText.text = wordTrue;
                wordButtonClass[i].wordButtonTrans.GetComponent<SetChild>().mainText = wordTrue;
            }
            else
            {
                wordButtonClass[i].wordButtonTrans.SetActive(false);
            }
        }

        sr.Close();
    }

    /// <summary>
    /// A cell with no linked key is only selected. Otherwise the key is freed and turned white, and
    /// the cell is cleared, marked not correct and selected without a click. typeCounter then drops
    /// by one, the downward-word mode ends, and the cancel sound plays.
    /// </summary>
    public void EmptyWord(SetChild sChild)
    {
        SetChild keyT = sChild.isTypeKey;

        if (!keyT)
        {
            SelectPartOfWords(sChild);
            return;
        }

        keyT.typeIsActive = false;
        keyT.GetComponent<Image>().color = Color.white;

        wordButtonClass[sChild.id].wordButtonText.text = string.Empty;
        sChild.isTypeKey = null;

        sChild.isTrueWords = false;

        onlyClickKey = true;
        SelectPartOfWords(sChild);

        typeCounter--;
        downWordContinue = false;

        PlayingSounds(mSoundManager.keyboardCancel);
    }
}
