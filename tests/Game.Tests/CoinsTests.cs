/*
 * Plays whole sessions of the game to check the coin balance: the first-run balance, the popup for
 * each gain or spend, shop packs sent to the market offline, unpaid and paid, and free coins paid
 * once per social panel. Each test starts with Scenes.Start(false), clicks named objects through
 * the GameTest helpers, moves Host on by frames, waits or scene loads, and compares texts,
 * activity and the outside requests in Host.asked.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinsTests : GameTest
{
    static int coins
    {
        get { return CenterManager.GameStore.coinsScore; }
    }

    [Fact]
    public void AFirstRunHas20CoinsAndTheBoxAndPopupShowEachGainAndSpend()
    {
        Scenes.Start(false);
        Assert.Equal("20", Get<Text>("Coins").text);
        Click("ShopButton");
        CenterManager.GameStore.SetCoinsScore(30);
        Host.Frame();
        Assert.Equal("+30", Get<Text>("CoinsPopup").text);
        Assert.False(gm.gameShop.activeSelf);
        CenterManager.GameStore.SetCoinsScore(30);
        Host.Frame();
        Assert.Equal("30", Get<Text>("CoinsPopup").text);
        CenterManager.GameStore.SetCoinsScore(-5);
        Host.Frame();
        Assert.Equal("-5", Get<Text>("CoinsPopup").text);

        // The three calls above add 30, 30 and -5 to the first 20, so the level scene's box reads
        // 75.
        Host.Load(1);
        Assert.Equal("75", Get<Text>("Coins").text);
    }

    [Fact]
    public void ShopPacksGoToTheMarketUnpaidOrNotAtAllOfflineAndAPaidPackCreditsAndRemovesAds()
    {
        Scenes.Start(false);
        Click("ShopButton");
        // Cleared so that only the seven pack requests are compared.
        Host.asked.Clear();
        for (int i = 1; i <= 7; i++)
        {
            Click("PurchaseCoins" + i);
        }
        // Without a paid purchase each pack's market request ends cancelled and the balance stays
        // 20.
        Assert.Equal(Enumerable.Range(1, 7).Select(i => "market coinspack_" + i + " cancelled"), Host.asked);
        Assert.Equal(20, coins);

        Host.asked.Clear();
        Application.internetReachability = NetworkReachability.NotReachable;
        Click("PurchaseCoins1");
        Assert.Empty(Host.asked);

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        StoreInventory.PayNextPurchase();
        Click("PurchaseCoins1");
        // After PayNextPurchase pack 1 credits 500, so the balance is 20 + 500 = 520.
        Assert.Equal(520, coins);
        Assert.Equal(500, CenterManager.GameStore.coinsPurchaseStore);
        Assert.Equal("+500", Get<Text>("CoinsPopup").text);
        Click("ShopButton");
        Assert.False(Active("RemoveAds"));
    }

    [Fact]
    public void FreeCoinsPayOnceForTelegramAndInstagramLockTheirPanelsAndOpenTheLinks()
    {
        Scenes.Start(false);
        Assert.True(Active("TelegramPopup"));
        Click("MessagesButton");
        Assert.Equal("+6", Get<Text>("BadgeCount").text);
        Host.asked.Clear();

        Click("ClickFreeCoins1");
        Host.Wait(0.5f);
        Assert.Equal(50, coins);
        Assert.False(Active("TelegramPopup"));
        Assert.True(Active("Locked1"));
        Assert.Equal("+5", Get<Text>("BadgeCount").text);
        Click("ClickFreeCoins1");
        Host.Wait(0.5f);
        Assert.Equal(50, coins);
        Click("ClickFreeCoins5");
        Host.Wait(0.5f);
        // Panel 1 pays 30 only once, taking 20 to 50, and panel 5 pays another 30, taking 50 to
        // 80.
        Assert.Equal(80, coins);
        Click("ClickFreeCoins3");
        Click("ClickFreeCoins4");
        Click("ClickFreeCoins6");
        // Requests follow click order: panel 1 opens its link on both clicks though it pays once,
        // then panels 5, 3, 4 and 6 follow.
        Assert.Equal(new[]
        {
            "url https://telegram.me/wordgamechannel", "url https://telegram.me/wordgamechannel", "url instagram://user?username=wordgamestudio",
            "launch com.evrevio.battlefishtd", "comments com.evrevio.hamclasia", "url mailto:info@gamestudio.example?subject=About Hamclassia "
        }, Host.asked);

        Host.Load(1);
        // Panel 2 was never clicked, so the badge shows +1 and only the second panel is still
        // unlocked.
        Assert.Equal("+1", Get<Text>("BadgeCount").text);
        Assert.Equal(new[] { true, false, true, true, true, true }, gm.gameMessages.GetComponent<ShopManager>().lockedPanel.Select(p => p.activeSelf));
        Assert.False(Active("TelegramPopup"));
    }
}
