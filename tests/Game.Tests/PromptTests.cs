/*
 * Checks prompts raised by the level number or by mistakes: the rate panel, free hints after wrong
 * letters with a limit kept in rateGame, the hint alarm, the video hint, the level-1 helper, and
 * the banner count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PromptTests : GameTest
{
    /// <summary>Types a wrong letter into the selected cell and gives it back, times times.</summary>
    static void Wrong(int times)
    {
        for (int i = 0; i < times; i++)
        {
            // Clicks the first free key whose letter differs from the selected cell's answer. It
            // then clicks the wrongly typed cell, if one exists, to give the letter back, so each
            // loop adds one mistake and leaves the grid as it was.
            Click(gm.keyboardButton.First(k => k.GetComponent<SetChild>().mainText != SelectedLetter() && !k.GetComponent<SetChild>().typeIsActive).name);
            SetChild wrong = gm.mainWordButtonClass.Select(w => w.wordButtonTrans.GetComponent<SetChild>()).FirstOrDefault(c => c.isTypeKey && !c.isTrueWords);
            if (wrong)
            {
                Click(wrong.name);
            }
        }
    }

    [Fact]
    public void TheRatePromptShowsOnLevels20And30AndRatingTurnsOnFreeHints()
    {
        Level(20);
        Assert.True(Active("RatePanel"));
        Level(25);
        Assert.False(Active("RatePanel"));
        Level(30);
        Assert.True(Active("RatePanel"));
        // Host.asked is cleared so only the request made by RateGame is compared.
        Host.asked.Clear();
        Click("RateGame");
        Assert.Equal(new[] { "comments com.evrevio.hamclasia" }, Host.asked);

        DeveloperCtaInterface.videoAvailable = false;
        Level(1);
        Assert.False(Active("RatePanel"));
        // With no video, 26 seconds and 12 mistakes on level 1 give a free hint that fills one
        // cell.
        Host.Wait(26);
        Wrong(12);
        Host.Wait(1);
        Assert.True(Active("FreeHint"));
        Assert.Equal(1, RightCells());
    }

    [Fact]
    public void WrongLettersGiveAtMostTwoFreeHintsBringTheVideoHintBackOrLightTheAlarm()
    {
        DeveloperCtaInterface.videoAvailable = false;
        Level(1);
        // A negative rateGame counts free hints. It drops by one when the 12th mistake after 26
        // seconds gives a hint, from -10 to -11 and then -12, and stays at -12 afterwards, so at
        // most two are given.
        CenterManager.GameStore.rateGame = -10;
        Wrong(12);
        Host.Wait(26);
        Wrong(11);
        Assert.Equal(-10, CenterManager.GameStore.rateGame);
        Wrong(1);
        Assert.Equal(-11, CenterManager.GameStore.rateGame);
        Host.Wait(26);
        Wrong(12);
        Assert.Equal(-12, CenterManager.GameStore.rateGame);
        Host.Wait(26);
        Wrong(12);
        Assert.Equal(-12, CenterManager.GameStore.rateGame);
        Assert.False(Active("HintAlarm"));
        // Once free hints run out, 40 more seconds and 2 mistakes light HintAlarm.
        Host.Wait(40);
        Wrong(2);
        Assert.True(Active("HintAlarm"));

        DeveloperCtaInterface.videoAvailable = true;
        Level(1);
        // With a video available, 96 seconds and 2 mistakes are too early for VideoHint, but 3
        // more seconds and 2 more mistakes show it.
        Host.Wait(96);
        Wrong(2);
        Assert.False(Active("VideoHint"));
        Host.Wait(3);
        Wrong(2);
        Assert.True(Active("VideoHint"));
    }

    [Fact]
    public void TheHelperShowsOnceOnLevel1()
    {
        Level(1);
        Assert.True(Active("Helper"));
        Assert.Equal(1, CenterManager.GameStore.helpSteps);
        Level(1);
        Assert.False(Active("Helper"));
    }

    [Fact]
    public void ABannerShowsWhenTheCountFromLevel15ReachesItsTargetButNotOnAHelperLevel()
    {
        Scenes.Start(false);
        // With a banner target of 2, loads of levels 1, 14 and 15 show nothing, and the load of 16
        // shows the banner. The target is then redrawn between 15 and 24 and the count reset to 0.
        GameManager.maxBannerShowID = 2;
        foreach (int level in new[] { 1, 14, 15 })
        {
            GameManager.levelNumberSt = level;
            Host.Load(1);
            Host.Wait(1);
            Assert.False(Active("Banner"));
        }
        GameManager.levelNumberSt = 16;
        Host.Load(1);
        Host.Wait(1);
        Assert.True(Active("Banner"));
        Assert.InRange(GameManager.maxBannerShowID, 15, 24);
        Assert.Equal(0, GameManager.currentShowBannerID);
    }
}
