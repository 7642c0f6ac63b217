/*
 * Checks parts shared across scenes: sound and music toggles with the SoundPlayer that outlives a
 * scene load, Escape closing menu panels, the level editor's save, load and debug keys, and
 * settings made at start-up.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityPersian;
using Xunit;

public class PartsTests : GameTest
{
    static string Sprite(string name)
    {
        return Get<Image>(name).sprite.name;
    }

    [Fact]
    public void SoundAndMusicButtonsSwapMuteAndSaveTheNextSceneAppliesThemAndTheMusicFollowsTheScene()
    {
        Scenes.Start(false);
        Host.Wait(0.5f);
        // Assert.Same after Host.Load shows the same SoundPlayer is kept into scene 1, where it
        // switches to SectorMusic1. The mute states saved as 0 are applied there again.
        SoundPlayer player = SoundPlayer._sndPlayer;
        Assert.Equal("MenuMusic", player.musicPanel.clip.name);
        Click("SoundButton");
        Click("MusicButton");
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Assert.Equal("MusicOff", Sprite("MusicButton"));
        Assert.True(gm.gameSoundPlayer.mute);
        Assert.True(player.musicPanel.mute);
        Assert.Equal(0, CenterManager.GameStore.soundGame);
        Assert.Equal(0, CenterManager.GameStore.musicGame);

        Host.Load(1);
        Host.Wait(0.5f);
        Assert.Same(player, SoundPlayer._sndPlayer);
        Assert.Equal("SectorMusic1", player.musicPanel.clip.name);
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Assert.True(gm.gameSoundPlayer.mute);
        // Switching music back on in the new scene unmutes the shared player and saves 1.
        Click("MusicButton");
        Assert.Equal("MusicOn", Sprite("MusicButton"));
        Assert.False(player.musicPanel.mute);
        Assert.Equal(1, CenterManager.GameStore.musicGame);
    }

    [Fact]
    public void EscapeClosesTheOpenPanelAndShowsItsEscapeShow()
    {
        Scenes.Start(false);
        foreach (string panel in new[] { "Shop", "Messages" })
        {
            Click(panel + "Button");
            // The button is hidden by hand, so the assert can see that Escape both closes the
            // panel and shows the button again.
            Host.Find(panel + "Button").SetActive(false);
            Host.Press(KeyCode.Escape);
            Assert.False(Active(panel + "Panel"));
            Assert.True(Active(panel + "Button"));
        }
    }

    [Fact]
    public void TheEditorTypesLettersSavesTheLevelFileLoadsItBackAndTakesItsKeys()
    {
        // Level files are copied into a temporary folder and Application.dataPath is pointed at
        // it, so the save below writes to the copy. The folder is deleted at the end.
        string data = Directory.CreateTempSubdirectory().FullName;
        Scenes.Start(true);
        Directory.CreateDirectory(Path.Combine(data, "Resources", "LevelAssets"));
        foreach (string file in Directory.GetFiles(Path.Combine(Application.dataPath, "Resources", "LevelAssets")))
        {
            File.Copy(file, Path.Combine(data, "Resources", "LevelAssets", Path.GetFileName(file)));
        }
        Application.dataPath = data;
        Assert.True(Active("EditorTools"));
        // Typed letters go into the clicked cell. Holding LeftControl while typing also marks the
        // cell, as markWord on WordType_6 shows after loading.
        Host.Type("پ");
        Click("WordType_5");
        Host.Hold(KeyCode.LeftControl, true);
        Host.Type("ج");
        Click("WordType_6");
        Host.Hold(KeyCode.LeftControl, false);
        Click("SaveNewWords");
        string[] lines = File.ReadAllLines(Path.Combine(data, "Resources", "LevelAssets", "FileLevel_01.txt"));
        // The saved file has 57 lines: the answer line, then one line per cell for 56 cells. "@"
        // is a plain cell and "$" a marked one, followed by its letter or 0 when empty. WordType_5
        // is lines[5], cell index 4.
        Assert.Equal(57, lines.Length);
        Assert.Equal(new[] { "کتاب|باران", "@0", "@0", "$ا", "@0", "@پ", "$ج", "@0" }, lines[..8]);

        Click("AllTypeWordsClear");
        Click("DisplayActive");
        Assert.False(Active("WordType_5"));
        Click("EditWords");
        Assert.True(Active("WordType_1"));
        // Loading refills the typed and marked cells from the file and hides WordType_1 again,
        // after EditWords had shown it.
        Click("LoadNewWords");
        Assert.Equal("پ", Get<SetChild>("WordType_5").wordText.text);
        Assert.True(Get<SetChild>("WordType_6").markWord);
        Assert.False(Active("WordType_1"));

        // Editor number keys: 4 adds 1200 coins (20 to 1220), 3 opens the win menu, 1 and 2 step
        // the level forward and back, and 5 takes between 100 and 1999 coins.
        Host.Press(KeyCode.Alpha4);
        Assert.Equal(1220, CenterManager.GameStore.coinsScore);
        Host.Press(KeyCode.Alpha3);
        Assert.True(gm.winMenu.activeSelf);
        Host.Press(KeyCode.Alpha1);
        Host.Wait(1);
        Assert.Equal(2, gm.levelNumber);
        Host.Press(KeyCode.Alpha2);
        Host.Wait(1);
        Assert.Equal(1, gm.levelNumber);
        int before = CenterManager.GameStore.coinsScore;
        Host.Press(KeyCode.Alpha5);
        Assert.InRange(CenterManager.GameStore.coinsScore, before - 1999, before - 100);
        Directory.Delete(data, true);
    }

    [Fact]
    public void StartUpSetsTheVersionResolutionLevelTextNotificationAndKeepsThePopupScale()
    {
        Level(1);
        Assert.Equal("1.0", CenterManager.gameVersion);
        Assert.Equal((720, 1280), (Screen.width, Screen.height));
        // Slot 3 of the scheduled notifications is set for 54000 seconds ahead.
        Assert.Equal("in 54000s: همکلاسیا: کلی معمای دیگه مونده، بیا تو بازی", LocalNotification.scheduled[3]);
        // The level label is shaped by OSBPersianType.Text, which gives the exact literal checked
        // on the next line.
        Assert.Equal(OSBPersianType.Text("مرحله 1"), Get<Text>("LevelNumber").text);
        Assert.Equal("1 ﻪﻠﺣﺮﻣ", Get<Text>("LevelNumber").text);
        gm.purchaseActive.SetActive(true);
        gm.purchaseActive.transform.localScale = new Vector3(2f, 2f, 2f);
        Host.Frame();
        // A frame with the purchase popup active resets a changed scale back to one.
        Assert.Equal(Vector3.one, gm.purchaseActive.transform.localScale);
    }
}
