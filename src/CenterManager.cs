/*
 * Holds the game's shared static state and its saved settings. Every stored value goes through
 * PlayerPrefs as a string encrypted by one StrConvert: integers are written as text and read back
 * with DecryptToInt, and a missing key gives the caller's default. GameStore exposes level, sound,
 * help, rating and coin values as properties that hit storage on every read and write, plus
 * numbered word and message slots. purchaseItems adds the ad-removal flag and coin pack amounts
 * taken from the Soomla store assets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameSecurity;
using Soomla.Store;
using Soomla.Store.Example;

/// <summary>
/// One saved word slot, stored under wordStoreText and wordStoreID keys suffixed with the slot
/// number.
/// </summary>
public class wStore
{
    public string text;
    public int id;
}

public class timerValue
{
    public bool loaded;
    public int remainingHour;
    public string timer;
}

[Serializable]
public class hManager
{
    public int startInLevel;
    public float timerToShow;
    public GameObject fastEventShow;
    public GameObject eventShow;
}

public static class CenterManager
{
    public static string gameVersion = string.Empty;
    public static int wordMode = 0;
    public static int lockLevelID = 0;
    /// <summary>
    /// When this is set, SetCoinsScore keeps the text in step with the coin total.
    /// </summary>
    public static Text coinsBoxText;
    public static DateTime systemVideoTime;
    public static float systemTime;
    /// <summary>
    /// Holds the last change passed to SetCoinsScore, positive or negative.
    /// </summary>
    public static int addCoinsNumber = 0;

    public const int getAnyWord = 50;
    public const int getAnyWord2 = 70;
    public const int getTotalWords = 250;
    public const int getTotalWords2 = 350;
    public const int rewardOfLevels = 10;
    public const int getVideoCoinsReward = 40;
    public static int getVideoCoinsReward2 = 30;

    private static StrConvert strConvert = new StrConvert();

    private static string GetStore(string key, string defaultValue)
    {
        // Only the value is encrypted; the key is stored as plain text.
        return PlayerPrefs.HasKey(key) ? strConvert.Decrypt(PlayerPrefs.GetString(key)) : defaultValue;
    }

    private static int GetStore(string key, int defaultValue)
    {
        return PlayerPrefs.HasKey(key) ? strConvert.DecryptToInt(PlayerPrefs.GetString(key)) : defaultValue;
    }

    private static void SetStore(string key, object value)
    {
        // The value's ToString is encrypted, so integers are stored as decimal text and callers
        // store bools as 1 or 0.
        PlayerPrefs.SetString(key, strConvert.Encrypt(value.ToString()));
    }

    public static class GameStore
    {
        public static int levelNumber { get { return GetStore("levelNumber", 1); } set { SetStore("levelNumber", value); } }
        public static int soundGame { get { return GetStore("soundGame", 1); } set { SetStore("soundGame", value); } }
        public static int musicGame { get { return GetStore("musicGame", 1); } set { SetStore("musicGame", value); } }
        public static int helpSteps { get { return GetStore("helpSteps", 0); } set { SetStore("helpSteps", value); } }
        public static int rateGame { get { return GetStore("rateGame", 0); } set { SetStore("rateGame", value); } }
        /// <summary>
        /// Stored as 1 or 0; any other stored number reads back as false.
        /// </summary>
        public static bool coinsScoreBool { get { return GetStore("coinsScoreBool", 0) == 1; } set { SetStore("coinsScoreBool", value ? 1 : 0); } }
        public static int coinsScore { get { return GetStore("coinsScore", 0); } set { SetStore("coinsScore", value); } }
        public static int lessCoinsReward { get { return GetStore("lessCoinsReward", 0); } set { SetStore("lessCoinsReward", value); } }
        public static int lessCoinsRewardLevel { get { return GetStore("lessCoinsRewardLevel", 0); } set { SetStore("lessCoinsRewardLevel", value); } }
        public static int coinsPurchaseStore { get { return GetStore("coinsPurchaseStore", 0); } set { SetStore("coinsPurchaseStore", value); } }

        /// <summary>
        /// Reads the total, adds the change and writes it back, applying the change as given
        /// whether it is negative or not. For example, with 120 stored, a change of -50 stores 70
        /// and shows "70".
        /// </summary>
        public static void SetCoinsScore(int change)
        {
            coinsScore += change;
            // Unity's Object truth test skips the update when the text is unset or destroyed.
            if (coinsBoxText)
            {
                coinsBoxText.text = coinsScore.ToString();
            }
            addCoinsNumber = change;
        }

        /// <summary>
        /// True when the balance is at least the price, so 50 coins cover a 50-coin hint.
        /// </summary>
        public static bool GetCoinsFound(int price)
        {
            return coinsScore >= price;
        }

        public static string GetMessageSetupCode(int code, string defaultValue)
        {
            return GetStore("messageSetupCode" + code, defaultValue);
        }

        public static void SetMessageSetupCode(int code, string value)
        {
            SetStore("messageSetupCode" + code, value);
        }

        /// <summary>
        /// A slot that was never written returns the given text and id 0.
        /// </summary>
        public static wStore GetWordStore(int slot, string defaultValue)
        {
            wStore wS = new wStore();
            wS.text = GetStore("wordStoreText" + slot, defaultValue);
            wS.id = GetStore("wordStoreID" + slot, 0);
            return wS;
        }

        public static void SetWordStore(int slot, wStore wS)
        {
            SetStore("wordStoreText" + slot, wS.text);
            SetStore("wordStoreID" + slot, wS.id);
        }

        /// <summary>
        /// Deletes slots 0 to 63 only; slots with higher numbers stay stored.
        /// </summary>
        public static void DeleteWordStore()
        {
            for (int i = 0; i < 64; i++)
            {
                PlayerPrefs.DeleteKey("wordStoreText" + i);
                PlayerPrefs.DeleteKey("wordStoreID" + i);
            }
        }
    }

    public static class purchaseItems
    {
        public static int removeAds { get { return GetStore("removeAds", 0); } set { SetStore("removeAds", value); } }

        /// <summary>
        /// Builds a new asset list on every call and returns the amount of the first pack whose id
        /// matches, or 0 when none does.
        /// </summary>
        public static int getCoinsItems(string itemId)
        {
            foreach (VirtualCurrencyPack pack in new MuffinRushAssets().GetCurrencyPacks())
            {
                if (pack.ItemId == itemId)
                {
                    return pack.CurrencyAmount;
                }
            }
            return 0;
        }

        public static void AddCoins(int coins)
        {
            GameStore.SetCoinsScore(coins);
        }

        /// <summary>
        /// Adds to the purchase total only; the coin balance and its text stay as they are.
        /// </summary>
        public static void AddCoinsOnShop(int coins)
        {
            GameStore.coinsPurchaseStore += coins;
        }
    }
}
