/*
 * Checks that GameStore values are saved to PlayerPrefs, with coins stored encrypted by
 * StrConvert, that they survive reloading the menu scene, and that DeleteAllStore puts them back
 * to empty defaults.
 */
using GameSecurity;
using UnityEngine;
using Xunit;

public class SavedDataTests : GameTest
{
    [Fact]
    public void GameStoreValuesAreSavedEncryptedSurviveASceneLoadAndDeleteAllStoreResetsThem()
    {
        Scenes.Start(false);
        Assert.Equal(1, CenterManager.GameStore.levelNumber);
        Assert.Equal(1, CenterManager.GameStore.soundGame);
        Assert.Equal(1, CenterManager.GameStore.musicGame);
        // The test relies on Encrypt giving the same output for the same text, since it compares
        // the stored value against a new encryption of "20".
        Assert.Equal(new StrConvert().Encrypt("20"), PlayerPrefs.GetString("coinsScore"));

        CenterManager.GameStore.levelNumber = 7;
        CenterManager.GameStore.helpSteps = 3;
        CenterManager.GameStore.rateGame = -10;
        CenterManager.GameStore.lessCoinsReward = 20;
        CenterManager.GameStore.lessCoinsRewardLevel = 4;
        CenterManager.GameStore.coinsPurchaseStore = 500;
        CenterManager.purchaseItems.removeAds = 561;
        CenterManager.GameStore.SetWordStore(2, new wStore { text = "ب", id = 5 });
        CenterManager.GameStore.SetMessageSetupCode(3, "lun21cx");
        Host.Load(0);

        Assert.Equal("20", Get<UnityEngine.UI.Text>("Coins").text);
        Assert.Equal(7, CenterManager.GameStore.levelNumber);
        Assert.Equal(3, CenterManager.GameStore.helpSteps);
        Assert.Equal(-10, CenterManager.GameStore.rateGame);
        Assert.Equal(20, CenterManager.GameStore.lessCoinsReward);
        Assert.Equal(4, CenterManager.GameStore.lessCoinsRewardLevel);
        Assert.Equal(500, CenterManager.GameStore.coinsPurchaseStore);
        Assert.Equal(561, CenterManager.purchaseItems.removeAds);
        Assert.Equal(5, CenterManager.GameStore.GetWordStore(2, "nulx").id);
        Assert.Equal("ب", CenterManager.GameStore.GetWordStore(2, "nulx").text);
        Assert.Equal("lun21cx", CenterManager.GameStore.GetMessageSetupCode(3, "-"));

        // After the delete, the level goes back to 1, but coins read 0 with coinsScoreBool false
        // rather than the starting 20.
        Click("DeleteAllStore");
        Assert.Equal(1, CenterManager.GameStore.levelNumber);
        Assert.Equal(0, CenterManager.GameStore.coinsScore);
        Assert.False(CenterManager.GameStore.coinsScoreBool);
        Assert.Equal("nulx", CenterManager.GameStore.GetWordStore(2, "nulx").text);
        Assert.Equal("-", CenterManager.GameStore.GetMessageSetupCode(3, "-"));
    }
}
