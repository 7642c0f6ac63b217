/*
 * Drives the menu and level scenes through the shared GameTest helpers and checks the behaviour of
 * the level list, typing into the answer grid, finishing a level, hint prices, and sector and boss
 * rules. Each test sets saved values on CenterManager.GameStore or static GameManager fields
 * before Host.Load, so the scene that loads picks them up. Host.Wait and Host.Frame advance time
 * so that delayed effects have happened before the asserts, such as the keyboard appearing or the
 * win menu opening. The asserts on Application.loadedLevel show that scene 0 is the menu and scene
 * 1 is the level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityPersian;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelListUnlocksToTheSavedLevelMarksTheBossPagesAndOpensAClickedLevel()
    {
        Scenes.Start(false);
        // With saved progress at 50, the test expects the button found as #25 to carry id 50, be
        // selected, and show the boss marker with the Sector1 image. The button before it stays
        // clickable.
        CenterManager.GameStore.levelNumber = 50;
        Host.Load(0);
        Click("Play");
        Assert.Equal("ButtonsX", Get<Animator>("Play").state);
        // One frame lets the list of level buttons build after Play before any button is looked
        // up.
        Host.Frame();
        SetChild boss = Get<SetChild>("LevelButton(Clone)#25");
        Assert.Equal(50, boss.id);
        Assert.True(boss.select.activeSelf);
        Assert.True(boss.bossfight.activeSelf);
        Assert.Equal("Sector1", boss.bossfightImage.sprite.name);
        Assert.True(Get<Button>("LevelButton(Clone)#24").interactable);

        // The next page starts one past the saved level, so its first button (id 51) is locked and
        // the character switches to Sector2.
        Click("NextPage");
        Assert.Equal(51, Get<SetChild>("LevelButton(Clone)#1").id);
        Assert.False(Get<Button>("LevelButton(Clone)#1").interactable);
        Assert.Equal("Sector2", Get<Image>("LevelCharacter").sprite.name);
        // From page 2, five more pages keep ComingSoon hidden, and the eighth page shows it.
        for (int i = 0; i < 5; i++)
        {
            Click("NextPage");
        }
        Assert.False(Active("ComingSoon"));
        Click("NextPage");
        Assert.True(Active("ComingSoon"));

        // Eight PreviousPage clicks are at least enough to get back to the first page, so button
        // #3 there opens level 3 in scene 1 with its three-word answer.
        for (int i = 0; i < 8; i++)
        {
            Click("PreviousPage");
        }
        Click("LevelButton(Clone)#3");
        Host.Wait(1);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(3, gm.levelNumber);
        Assert.Equal("خورشید|شب|دریا", gm.mainFinalWords);
    }

    [Fact]
    public void PlayingALevelTypesIntoTheSelectedCellGivesLettersBackAndAFullWrongGridPlaysWrong()
    {
        Scenes.Start(false);
        // levelNumberSt picks the level the level scene loads, here the two-word answer shown on
        // the next assert.
        GameManager.levelNumberSt = 1;
        Host.Load(1);
        Assert.Equal("کتاب|باران", gm.mainFinalWords);
        // Cell 2 comes with its letter already filled, and no key is visible until about two
        // seconds have passed.
        Assert.Equal("ا", Cell(2).wordText.text);
        Assert.DoesNotContain(gm.keyboardButton, k => k.activeSelf);
        Host.Wait(2);
        // Both sides are sorted lists of letters shaped by OSBPersianType.Text, so the order of
        // the keys doesn't matter but the number of times each letter appears does.
        Assert.Equal("کتباران".Select(c => OSBPersianType.Text(c.ToString())).OrderBy(s => s), gm.keyboardButton.Select(k => k.GetComponent<SetChild>().mainText).OrderBy(s => s));
        Assert.All(gm.keyboardButton, k => Assert.True(k.activeSelf));
        Assert.Equal(0, gm.selectNextWordID);

        // Typing a key fills the selected cell and moves the selection on. Clicking Cell_1 then
        // empties Cell(0), gives its letter back, and returns the selection to 0.
        Click(Key("ک").name);
        Assert.Equal(OSBPersianType.Text("ک"), Cell(0).wordText.text);
        Assert.Equal(1, gm.selectNextWordID);
        Click("Cell_1");
        Assert.Equal(string.Empty, Cell(0).wordText.text);
        Assert.Equal(0, gm.selectNextWordID);

        // ن is wrong for cell 0, and typing every key that is still free fills the rest of the
        // grid, so the full grid is wrong: the Wrong clip plays and no win menu opens.
        Click(Key("ن").name);
        foreach (GameObject k in gm.keyboardButton.Where(k => !k.GetComponent<SetChild>().typeIsActive).ToList())
        {
            Click(k.name);
        }
        Assert.Equal("Wrong", gm.gameSoundPlayer.clip.name);
        Host.Wait(2);
        Assert.False(gm.winMenu.activeSelf);
    }

    [Fact]
    public void FinishingALevelRewardsTheSavedLevelSavesProgressClearsHintsAndNextLoadsTheNextLevel()
    {
        Level(1);
        // A discount of 10 with 2 levels left. One hint, then Solve, should pay the +10 reward on
        // the saved level, raising coins from 20 to 30.
        CenterManager.GameStore.lessCoinsReward = 10;
        CenterManager.GameStore.lessCoinsRewardLevel = 2;
        gm.FindAWord(false);
        Solve();
        Host.Wait(2);
        Assert.True(gm.winMenu.activeSelf);
        Assert.Equal("+10", gm.rewardOfLevels.text);
        Assert.Equal(30, CenterManager.GameStore.coinsScore);
        Assert.Equal(OSBPersianType.Text("کتاب\nباران"), Get<Text>("Answer").text);
        Assert.Equal(2, CenterManager.GameStore.levelNumber);
        // After the win, the word store of level 1 falls back to the default passed in, so hints
        // on that level are cleared, and the discount has one level fewer left.
        Assert.Equal("nulx", CenterManager.GameStore.GetWordStore(1, "nulx").text);
        Assert.Equal(1, CenterManager.GameStore.lessCoinsRewardLevel);
        Assert.Equal(10, CenterManager.GameStore.lessCoinsReward);

        Click("Next");
        Host.Wait(3);
        Assert.Equal(2, gm.levelNumber);
        Assert.Equal("سلام|مادر|دوست", gm.mainFinalWords);

        // Replaying level 1, which is now below the saved level 2, hides the reward and leaves
        // coins at 30.
        GameManager.levelNumberSt = 1;
        Host.Load(1);
        Host.Wait(2);
        Solve();
        Host.Wait(2);
        Assert.False(gm.coinsRewardRoot.activeSelf);
        Assert.Equal(30, CenterManager.GameStore.coinsScore);
    }

    [Fact]
    public void NextAtTheLockLevelGoesToTheMenuWithItsLevelsPanel()
    {
        Scenes.Start(false);
        Click("Play");
        // With both saved and current level at 200, Next after finishing returns to scene 0 with
        // LevelsPanel open instead of loading another level.
        CenterManager.GameStore.levelNumber = 200;
        GameManager.levelNumberSt = 200;
        Host.Load(1);
        gm.FinishedLevel();
        Click("Next");
        Host.Wait(1);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Active("LevelsPanel"));
    }

    [Fact]
    public void HintALetterChargesThePriceLessTheDiscountOrOpensTheShopAndComesBackOnReload()
    {
        Level(1);
        // The starting 20 coins can't pay for a hint, so the shop opens and nothing is charged.
        Click("FindAWord");
        Assert.True(gm.gameShop.activeSelf);
        Assert.Equal(20, CenterManager.GameStore.coinsScore);

        CenterManager.GameStore.coinsScore = 100;
        CenterManager.GameStore.lessCoinsReward = 10;
        // The base price of 50 less the discount of 10 shows 40. Each hint then charges 40: 100 to
        // 60, then 60 to 20.
        gm.SetWordCoins(0);
        Assert.Equal("40", gm.getAWordText.text);
        Click(Key("ک").name);
        Click("FindAWord");
        Assert.Equal(60, CenterManager.GameStore.coinsScore);
        Assert.Equal("-40", Get<Text>("CoinsPopup").text);
        Click("Cell_1");
        Click("FindAWord");
        Assert.Equal(20, CenterManager.GameStore.coinsScore);
        // Hinted cells are the ones marked isTrueWords. Two hints give two such cells, and Restart
        // must bring back the same two cells, filled with their answer letters.
        int[] hinted = gm.mainWordButtonClass.Select(w => w.wordButtonTrans.GetComponent<SetChild>()).Where(c => c.isTrueWords).Select(c => c.id).ToArray();
        Assert.Equal(2, hinted.Length);

        Click("Restart");
        Host.Wait(2);
        Assert.All(hinted, id => Assert.Equal(Cell(id).mainText, Cell(id).wordText.text));
        Assert.Equal(2, RightCells());
    }

    [Fact]
    public void RevealAllLettersChargesItsPriceOrOpensTheShopAndGivesNoReward()
    {
        Level(1);
        // With 300 coins, revealing all letters costs 250 and leaves 50. The level is won without
        // a reward, and the saved level still moves to 2.
        Click("FindTotalWords");
        Assert.True(gm.gameShop.activeSelf);
        CenterManager.GameStore.coinsScore = 300;
        Click("FindTotalWords");
        Host.Wait(2);
        Assert.True(gm.winMenu.activeSelf);
        Assert.False(gm.coinsRewardRoot.activeSelf);
        Assert.Equal(50, CenterManager.GameStore.coinsScore);
        Assert.Equal(2, CenterManager.GameStore.levelNumber);
    }

    [Fact]
    public void SectorsAreFiftyLevelsWithTheBossOnTheLastAndNextBeforeItGoesToTheMenu()
    {
        // Each tuple is a level with its expected music and character. Only level 50 gets the boss
        // background and hides boosWordDestroy, and only Next from 49 returns to the menu with
        // LevelsPanel. Every other level loads scene 1 again.
        foreach ((int level, string music, string character) in new[] { (1, "SectorMusic1", "Sector1"), (49, "SectorMusic1", "Sector1"), (50, "BossMusic", "Sector1"), (51, "SectorMusic2", "Sector2") })
        {
            Level(level);
            Assert.Equal(music, SoundPlayer._sndPlayer.musicPanel.clip.name);
            Assert.Equal(character, gm.characterImage[0].sprite.name);
            Assert.Equal(level == 50, gm.bossBackgroundImage.sprite == gm.bossBackground);
            Assert.Equal(level != 50, gm.boosWordDestroy.activeSelf);
            gm.FinishedLevel();
            Click("Next");
            Host.Wait(1);
            Assert.Equal(level == 49 ? 0 : 1, Application.loadedLevel);
            Assert.Equal(level == 49, Active("LevelsPanel"));
        }
    }

    [Fact]
    public void TheShuffleKeepsTheAnswerKeysAndTheirPlaces()
    {
        Level(2);
        GameObject[] keys = gm.keyboardButton.ToArray();
        string places = Places();
        // SetRandomClass must only reorder the keys. The same key objects and the same set of
        // positions stay, whichever key sits where.
        gm.SetRandomClass(keys.Length);
        Assert.Equal(keys.OrderBy(k => k.name), gm.keyboardButton.OrderBy(k => k.name));
        Assert.Equal(places, Places());
    }

    static string Places()
    {
        // Sorting the "x,y" strings turns the positions into a set comparison that ignores which
        // key holds each position.
        return string.Join(" ", gm.keyboardButton.Select(k => k.GetComponent<RectTransform>().anchoredPosition).Select(p => p.x + "," + p.y).OrderBy(p => p));
    }

    [Fact]
    public void FindAWordFixesAWrongLetterOnceEveryCellIsTypedAndFillsAnEmptyCellBefore()
    {
        Level(1);
        // A wrong ن in cell 0 and every other free key typed give a full grid. A hint then has to
        // fix one wrong cell, so the count of right cells goes up by exactly one.
        Click(Key("ن").name);
        foreach (GameObject k in gm.keyboardButton.Where(k => !k.GetComponent<SetChild>().typeIsActive).ToList())
        {
            Click(k.name);
        }
        int right = RightCells();
        gm.FindAWord(false);
        Assert.Equal(right + 1, RightCells());

        // DeleteWordStore is called before the reload so the hint saved above isn't shown again.
        // With only cell 0 typed wrong, the hint fills one empty cell and leaves cell 0 wrong.
        CenterManager.GameStore.DeleteWordStore();
        Level(1);
        Click(Key("ن").name);
        gm.FindAWord(false);
        Assert.False(Cell(0).isTrueWords);
        Assert.Equal(1, RightCells());
    }

    [Fact]
    public void TheSelectionMovesAlongTheRowThenDownTheColumn()
    {
        Level(1);
        // Selection skips the prefilled cell 2. After 3, the ids step by 8, so it moves down a
        // column: 3, 11, 19, 27, 35.
        int[] order = { 0, 1, 3, 11, 19, 27, 35 };
        foreach (int id in order)
        {
            Assert.Equal(id, gm.selectNextWordID);
            Click(Key(Cell(id).mainText).name);
        }
    }
}
