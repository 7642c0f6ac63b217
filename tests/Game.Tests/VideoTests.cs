/*
 * Checks the coins video and its cooldown timer, the reminder notification, the timer's text
 * format across phone cultures, and discount videos that lower the hint price for a few finished
 * levels.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VideoTests : GameTest
{
    [Fact]
    public void AWatchedVideoPaysThenCountsDownTenHoursWithAReminderAndIsDueAgainAtTheEnd()
    {
        Scenes.Start(false);
        Click("MessagesButton");
        // "-" means a video is due. Watching one pays getVideoCoinsReward (20 to 60 here), starts
        // the ten-hour count, and locks the button.
        Assert.Equal("-", Get<Text>("VideoTimer").text);
        Click("ClickFreeCoins2");
        Host.Frame();
        Assert.Equal(20 + CenterManager.getVideoCoinsReward, CenterManager.GameStore.coinsScore);
        Assert.StartsWith("09h 59m", Get<Text>("VideoTimer").text);
        Assert.True(Active("Locked2"));
        // Either 35999 or 36000 seconds is accepted, allowing for a second passing between
        // scheduling and reading.
        Assert.Matches("^in 3(5999|6000)s: .*: ویدئو جدید رسید$", LocalNotification.scheduled[1]);
        Host.Wait(60);
        Assert.StartsWith("09h 58m", Get<Text>("VideoTimer").text);
        // While the timer is running, a second click pays nothing and coins stay at 60.
        Click("ClickFreeCoins2");
        Host.Frame();
        Assert.Equal(60, CenterManager.GameStore.coinsScore);

        // The deadline saved in message slot 2 is moved to two seconds ahead, in invariant
        // culture. Reopening the panel reads it, and after three seconds the timer is due and
        // unlocked.
        CenterManager.GameStore.SetMessageSetupCode(2, DateTime.Now.AddSeconds(2).ToString(CultureInfo.InvariantCulture));
        Host.Press(KeyCode.Escape);
        Click("MessagesButton");
        Assert.NotEqual("-", Get<Text>("VideoTimer").text);
        Host.Wait(3);
        Assert.Equal("-", Get<Text>("VideoTimer").text);
        Assert.False(Active("Locked2"));

        // With no video available, the click pays nothing even though the timer is due.
        DeveloperCtaInterface.videoAvailable = false;
        Click("ClickFreeCoins2");
        Host.Frame();
        Assert.Equal(60, CenterManager.GameStore.coinsScore);
    }

    [Theory]
    [InlineData("en-GB")]
    [InlineData("fa-IR")]
    public void TheVideoTimerCountsDownTenHoursOnADayFirstOrPersianCalendarPhone(string culture)
    {
        // A day-first culture and a Persian-calendar culture must still read back the deadline as
        // ten hours away.
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        Scenes.Start(false);
        Click("MessagesButton");
        Click("ClickFreeCoins2");
        Host.Frame();
        Assert.StartsWith("09h 59m", Get<Text>("VideoTimer").text);
    }

    [Fact]
    public void ADiscountVideoLowersTheHintPriceForThreeFinishedLevels()
    {
        Level(1);
        // One discount video takes the price from 50 to 40 for 3 levels. The discount stays 10
        // after two wins and drops to 0 after the third.
        Click("DiscountVideo");
        Assert.Equal("40", gm.getAWordText.text);
        Assert.Equal(3, CenterManager.GameStore.lessCoinsRewardLevel);
        gm.FinishedLevel();
        gm.FinishedLevel();
        Assert.Equal(10, CenterManager.GameStore.lessCoinsReward);
        gm.FinishedLevel();
        Assert.Equal(0, CenterManager.GameStore.lessCoinsReward);
    }

    [Fact]
    public void TheDiscountGrowsBy10UpToTheCapOfItsModeAndLasts3To5Levels()
    {
        // Each pair is a helpSteps mode and its cap. Each video adds 10 up to the cap and sets the
        // levels left to 2 + min(3, discount / 10). For example, 30 gives 5 levels.
        foreach ((int helpSteps, int cap) in new[] { (0, 30), (160, 40), (190, 30), (210, 40) })
        {
            Level(1);
            CenterManager.GameStore.helpSteps = helpSteps;
            CenterManager.GameStore.lessCoinsReward = 0;
            for (int reward = 10; reward <= 50; reward += 10)
            {
                gm.LessCoinsByVideo();
                Assert.Equal(Math.Min(reward, cap), CenterManager.GameStore.lessCoinsReward);
                Assert.Equal(2 + Math.Min(3, Math.Min(reward, cap) / 10), CenterManager.GameStore.lessCoinsRewardLevel);
            }
            Host.Frame();
            Assert.False(Active("DiscountVideo"));
            // Once capped, DiscountVideo hides and the price is the base less the cap. The base is
            // 50 for helpSteps 0 or 190 and 70 otherwise: for 160, 70 - 40 = 30.
            Assert.Equal(((helpSteps == 0 || helpSteps == 190 ? 50 : 70) - cap).ToString(), gm.getAWordText.text);
        }
    }

    [Fact]
    public void TheVideoTimerReadsHoursADayAs24hDaysAndADashWhenDue()
    {
        Scenes.Start(false);
        // A fixed start time makes each deadline exactly start + left.
        CenterManager.systemVideoTime = new DateTime(2026, 1, 1);
        // 10740 seconds is 2h 59m. Spans up to one day show only hours and minutes (a full day as
        // 24h 00m), longer spans add days, seconds are dropped, and zero or negative spans read
        // "-".
        Assert.Equal("02h 59m ", Text(TimeSpan.FromSeconds(10740)));
        Assert.Equal("24h 00m ", Text(TimeSpan.FromDays(1)));
        Assert.Equal("01d 02h 03m ", Text(new TimeSpan(1, 2, 3, 4)));
        Assert.Equal("05m ", Text(TimeSpan.FromMinutes(5)));
        Assert.Equal("-", Text(TimeSpan.Zero));
        Assert.Equal("-", Text(TimeSpan.FromHours(-1)));
    }

    static string Text(TimeSpan left)
    {
        return gm.GetTotalSystemTimerForUpgradesAlarm(CenterManager.systemVideoTime + left, false).timer;
    }
}
