/*
 * Start locates the src folder, points Application.dataPath at it, registers one builder per scene
 * with the host and loads the first scene. Each builder calls Common for the objects both scenes
 * share: the GameManager root with its sound manager, and a canvas with shop, messages, sound
 * toggles, rate panel and ads. It then adds its own objects and wires them into GameManager fields
 * and button calls. Small helpers create named objects, texts, buttons with persistent click calls
 * and templates. Objects passed to Host.Prefab leave the scene and serve only as templates for
 * cloning.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene (0) and the level scene (1) in code, as the engine's scene files would hold them.
/// Sprites and clips are blank placeholders with names.
/// </summary>
public static class Scenes
{
    public static void Start(bool editor)
    {
        string dir = AppContext.BaseDirectory;
        // Climbs one parent folder at a time from the program's directory until one holds
        // src/Resources, so the program has to run from somewhere beneath such a folder.
        while (!Directory.Exists(Path.Combine(dir, "src", "Resources")))
        {
            // Trimming the trailing separator first makes GetDirectoryName yield the parent; given
            // "a/b/" it would only strip the separator and return "a/b" again, so the loop would
            // never move up.
            dir = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(dir));
        }
        Application.dataPath = Path.Combine(dir, "src");
        // The editor flag makes the game report an editor platform, and it also opens scene 1
        // directly with GameManager.wordEditor set.
        if (editor)
        {
            Application.platform = RuntimePlatform.WindowsEditor;
        }
        Host.Register(0, Menu);
        // A lambda carries the editor flag into every rebuild of scene 1, including loads
        // requested later by the game.
        Host.Register(1, () => Level(editor));
        Host.Load(editor ? 1 : 0);
    }

    static void Menu()
    {
        // Common returns the GameManager and hands the canvas back through the out parameter for
        // the menu's own objects.
        GameManager gm = Common(true, out Transform canvas);
        Txt("Version", canvas, "1.0").gameObject.AddComponent<GetVersionGame>();
        GameObject levels = Obj("LevelsPanel", canvas, false);
        GameObject play = Btn("Play", canvas, levels, "SetActive", true);
        play.AddComponent<Animator>();
        // Replaces the single call made by Btn with two. The first shows the levels panel and the
        // second passes the Play object to GameManager.PlayClickButton, and a click runs them in
        // this order.
        play.GetComponent<Button>().onClick = new[] { play.GetComponent<Button>().onClick[0], new PersistentCall { target = gm, method = "PlayClickButton", argument = play } };
        Btn("DeleteAllStore", canvas, gm, "DeleteAllStore");
        gm.startWithLevelsPanel = levels;
        LevelListManager list = levels.AddComponent<LevelListManager>();
        list.gridList = new Vector2(5, 5);
        list.lockLevelID = 200;
        list.levelUnlockImage = Sprites("LevelUnlocked")[0];
        list.levelLockedImage = Sprites("LevelLocked")[0];
        list.characterImage = Add<Image>("LevelCharacter", levels.transform);
        list.characterImageNull = Sprites("CharacterUnknown")[0];
        list.comingsoonImage = Obj("ComingSoon", levels.transform, false);
        list.sliderManager = Add<Slider>("LevelSlider", levels.transform);
        list.sliderManager.maxValue = 8;
        // Both page buttons call NextPage: 1 moves forward and -1 moves back.
        Btn("NextPage", levels.transform, list, "NextPage", 1);
        Btn("PreviousPage", levels.transform, list, "NextPage", -1);
        list.mainParent = Obj("LevelGrid", levels.transform).transform;

        // The template is built with no parent and a null target, then its call is pointed at its
        // own SetChild. When the template is cloned, that reference is remapped, so each clone's
        // click reaches its own SetChild.
        GameObject button = Btn("LevelButton", null, null, "LoadLevelInList");
        SetChild child = Child(button);
        button.GetComponent<Button>().onClick[0].target = child;
        button.AddComponent<Animator>().enabled = false;
        child.select = Add<Image>("Select", button.transform, false).gameObject;
        child.bossfightImage = Add<Image>("Bossfight", button.transform, false);
        child.bossfight = child.bossfightImage.gameObject;
        // Taking the template out of the scene means it gets no Awake or Start and cannot be
        // found, clicked or shown; only its clones take part.
        Host.Prefab(button);
        list.levelButtonPrefab = button;
    }

    static void Level(bool editor)
    {
        GameManager gm = Common(false, out Transform canvas);
        gm.wordEditor = editor;
        gm.levelNumberText = Persian("LevelNumber", canvas, "مرحله ");
        gm.characterImage = new[] { Add<Image>("Character1", canvas), Add<Image>("Character2", canvas) };
        gm.bossBackgroundImage = Add<Image>("Background", canvas);
        gm.bossBackground = Sprites("BossBackground")[0];
        gm.boosWordDestroy = Obj("BossWordDestroy", canvas);
        gm.mainParent = Obj("Grid", canvas).transform;
        gm.selectWords = Obj("Selector", gm.mainParent);
        // The empty-word cell routes its click through an EventTrigger, while the typed-word cell
        // uses its Button; both pass the cell's own SetChild to GameManager.
        gm.wordButtonPrefab = Cell("Cell", gm, "EmptyWord", true);
        gm.wordButtonTypePrefab = Cell("WordType", gm, "TypeWords", false);

        gm.keyboardRect = Obj("Keyboard", canvas).GetComponent<RectTransform>();
        gm.keyboardButton = new GameObject[32];
        // Lays out 32 keys in four rows of eight, 100 units apart, with x falling from 350 as the
        // index rises. Key1 (i = 0) sits at (350, 0), Key9 (i = 8) at (350, -100) and Key32 (i =
        // 31) at (-350, -300).
        for (int i = 0; i < 32; i++)
        {
            GameObject key = Btn("Key" + (i + 1), gm.keyboardRect, null, "SetType", null, false);
            key.GetComponent<Button>().onClick[0].target = Child(key);
            key.GetComponent<RectTransform>().anchoredPosition = new Vector2(350 - i % 8 * 100, -(i / 8) * 100);
            gm.keyboardButton[i] = key;
        }

        // Each price text sits inside its button. FindAWord is called with true as its argument,
        // while FindTotalWords is called with none.
        gm.getAWordText = Txt("FindAWordPrice", Btn("FindAWord", canvas, gm, "FindAWord", true).transform, string.Empty);
        gm.getAllWordsText = Txt("FindTotalWordsPrice", Btn("FindTotalWords", canvas, gm, "FindTotalWords").transform, string.Empty);
        gm.nullClick = Obj("NullClick", canvas, false);
        gm.winMenu = Obj("WinMenu", canvas, false);
        gm.coinsRewardRoot = Obj("RewardRoot", gm.winMenu.transform);
        gm.rewardOfLevels = Txt("Reward", gm.coinsRewardRoot.transform, string.Empty);
        gm.answerText = Persian("Answer", gm.winMenu.transform, string.Empty);
        Btn("Next", gm.winMenu.transform, gm, "NextLevel");
        gm.alarmForLight = Obj("HintAlarm", canvas, false);
        gm.helpForRate = Obj("FreeHint", canvas, false);
        gm.videoButtonForGetAnyWords = Btn("VideoHint", canvas, gm, "VideoADS", null, false);
        gm.helpManager = new[] { new hManager { startInLevel = 1, timerToShow = 1f, eventShow = Obj("Helper", canvas, false) } };
        gm.editorTools = Obj("EditorTools", canvas, false);
        // Each editor tool button is named after the GameManager method it calls, with no
        // argument.
        foreach (string m in new[] { "AllTypeWordsClear", "EditWords", "DisplayActive", "SaveNewWords", "LoadNewWords" })
        {
            Btn(m, gm.editorTools.transform, gm, m);
        }
        Btn("Restart", canvas, gm, "RestartLevel");
        Btn("Menu", canvas, gm, "PreviousLevelMenu");
        Btn("Quit", canvas, gm, "QuitGame");
    }

    static GameManager Common(bool menu, out Transform canvas)
    {
        GameObject root = new GameObject("GameManager");
        GameManager gm = root.AddComponent<GameManager>();
        root.AddComponent<TimerScript>();
        MainSoundManager sound = root.AddComponent<MainSoundManager>();
        sound.keyboard = Clips("Key");
        sound.keyboardTrue = Clips("KeyTrue");
        sound.keyboardCancel = Clips("KeyCancel");
        sound.wordIsWrong = Clips("Wrong");
        sound.findAllWords = Clips("FindAll");
        sound.sliderPanel = Clips("Slider");
        sound.menuAudio = Clips("MenuMusic")[0];
        sound.allLevelAudio = Clips("SectorMusic1", "SectorMusic2", "SectorMusic3", "SectorMusic4");
        sound.bossWordsAudio = Clips("BossMusic")[0];
        gm.gameSoundPlayer = root.AddComponent<AudioSource>();
        gm.mainMenu = menu;
        gm.characterLevelList = Sprites("Sector1", "Sector2", "Sector3", "Sector4");
        // The music controller becomes a template held in GameManager.musicController, so it stays
        // out of the live scene.
        gm.musicController = new GameObject("_MusicController");
        gm.musicController.AddComponent<AudioSource>();
        gm.musicController.AddComponent<SoundPlayer>();
        Host.Prefab(gm.musicController);

        canvas = new GameObject("Canvas").transform;
        gm.coinsStore = Txt("Coins", canvas, "0");
        gm.gameShop = Obj("ShopPanel", canvas, false);
        ShopManager shop = gm.gameShop.AddComponent<ShopManager>();
        // Seven buttons, PurchaseCoins1 to PurchaseCoins7, each pass their own number to the same
        // ShopManager.PurchaseCoins.
        for (int i = 1; i <= 7; i++)
        {
            Btn("PurchaseCoins" + i, gm.gameShop.transform, shop, "PurchaseCoins", i);
        }
        shop.removeAds = Add<Image>("RemoveAds", gm.gameShop.transform).gameObject;
        shop.characterShop = Add<Image>("CharacterShop", gm.gameShop.transform);
        shop.characterSprite = Sprites("ShopCharacter1", "ShopCharacter2", "ShopCharacter3");

        gm.gameMessages = Obj("MessagesPanel", canvas, false);
        // The messages panel gets a second ShopManager that shares the shop's RemoveAds object. It
        // holds six locked panels, each a child of the ClickFreeCoins button with the same number
        // (button i fills lockedPanel[i - 1]).
        ShopManager messages = gm.gameMessages.AddComponent<ShopManager>();
        messages.removeAds = shop.removeAds;
        messages.lockedPanel = new GameObject[6];
        for (int i = 1; i <= 6; i++)
        {
            messages.lockedPanel[i - 1] = Obj("Locked" + i, Btn("ClickFreeCoins" + i, gm.gameMessages.transform, messages, "ClickFreeCoins", i).transform);
        }
        Transform video = Obj("VideoPanel", gm.gameMessages.transform).transform;
        messages.videoFreePanel.timerPanel = Txt("VideoTimer", video, string.Empty);
        messages.videoFreePanel.coinsPanel = Obj("VideoCoins", video, false);
        // Each panel gets an EscapeSupport with its own id and the button that opens it. Because
        // the panels start inactive, that pair becomes current in EscapeSupport's statics only
        // when a panel is enabled.
        Escape(gm.gameShop, 1, Btn("ShopButton", canvas, gm.gameShop, "SetActive", true));
        Escape(gm.gameMessages, 2, Btn("MessagesButton", canvas, gm.gameMessages, "SetActive", true));
        gm.messageNumberRoot = Obj("Badge", canvas);
        gm.messageNumber = Txt("BadgeCount", gm.messageNumberRoot.transform, string.Empty);
        gm.telegramPopup = Obj("TelegramPopup", canvas, false);
        // The coins popup starts hidden; AddCoinsScript.OnShowCoinsText activates it and writes
        // the amount.
        Text popup = Add<Text>("CoinsPopup", canvas, false);
        popup.gameObject.AddComponent<AddCoinsScript>();
        popup.gameObject.AddComponent<LockTransform>().lockScale = true;
        gm.purchaseActive = popup.gameObject;

        gm.soundImage = Sprites("SoundOn", "SoundOff");
        gm.soundSource = Btn("SoundButton", canvas, gm, "SoundTurnOn");
        // Giving the button itself as the argument makes the click bind to the one-parameter form
        // of SoundTurnOn, which receives that button; the music button below does the same.
        gm.soundSource.GetComponent<Button>().onClick[0].argument = gm.soundSource;
        gm.musicImage = Sprites("MusicOn", "MusicOff");
        gm.musicSource = Btn("MusicButton", canvas, gm, "MusicTurnOn");
        gm.musicSource.GetComponent<Button>().onClick[0].argument = gm.musicSource;

        gm.rateManager = new hManager { startInLevel = 20, eventShow = Obj("RatePanel", canvas, false) };
        Btn("RateGame", gm.rateManager.eventShow.transform, gm, "RateGame");
        gm.bannerDisplay = Obj("Banner", canvas, false);
        RewardByVideo ads = Add<RewardByVideo>("Ads", canvas);
        ads.restartInEnabled = true;
        ads.adAlarm = Obj("AdAlarm", canvas, false);
        // The discount video button starts inactive and calls WatchingVideoForLessCoins on the ads
        // object with no argument.
        ads.lessCoins = Btn("DiscountVideo", canvas, ads, "WatchingVideoForLessCoins", null, false);
        gm.nextLevelFadeOut = Obj("FadeOut", canvas, false);
        return gm;
    }

    /// <summary>
    /// A null parent leaves the object at the scene root, where scene loads and Host.Show start
    /// from.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Callers reach the new object through the returned component's gameObject.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Txt(string name, Transform parent, string text)
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static PersianTextRealTime Persian(string name, Transform parent, string text)
    {
        PersianTextRealTime p = Txt(name, parent, string.Empty).gameObject.AddComponent<PersianTextRealTime>();
        p.text = text;
        return p;
    }

    /// <summary>
    /// Every button gets an Image and a Button whose click list holds exactly one persistent call;
    /// a null argument selects the target's method form with no parameters.
    /// </summary>
    static GameObject Btn(string name, Transform parent, UnityEngine.Object target, string method, object argument = null, bool active = true)
    {
        GameObject g = Obj(name, parent, active);
        g.AddComponent<Image>();
        g.AddComponent<Button>().onClick = new[] { new PersistentCall { target = target, method = method, argument = argument } };
        return g;
    }

    static SetChild Child(GameObject g)
    {
        SetChild child = g.AddComponent<SetChild>();
        child.wordText = Txt("Text", g.transform, string.Empty);
        return child;
    }

    /// <summary>
    /// The Animator is added disabled. The call array is moved whole from the Button to the
    /// EventTrigger, so the SetChild argument set below goes with it.
    /// </summary>
    static GameObject Cell(string name, GameManager gm, string method, bool trigger)
    {
        GameObject cell = Btn(name, null, gm, method);
        cell.AddComponent<Animator>().enabled = false;
        PersistentCall[] call = cell.GetComponent<Button>().onClick;
        call[0].argument = Child(cell);
        if (trigger)
        {
            // An empty array rather than null keeps the Button's click list iterable when the cell
            // is clicked.
            cell.GetComponent<Button>().onClick = new PersistentCall[0];
            cell.AddComponent<EventTrigger>().onClick = call;
        }
        Host.Prefab(cell);
        return cell;
    }

    static void Escape(GameObject panel, int id, GameObject show)
    {
        EscapeSupport escape = panel.AddComponent<EscapeSupport>();
        escape.escapeID = id;
        escape.escapeShow = show;
    }

    /// <summary>
    /// Placeholder assets carry only a name, which Host.Show prints for sprites and for clips that
    /// are playing.
    /// </summary>
    static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    static AudioClip[] Clips(params string[] names)
    {
        return names.Select(n => new AudioClip { name = n }).ToArray();
    }
}
