// Stand-in for the Soomla billing service: the store's item types, its events and a market that answers unpaid.
// Only a test's own call to StoreInventory.PayNextPurchase makes the next purchase paid; each purchase asked for is kept for the host to show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla
{
    public static class SoomlaUtils
    {
        public static void LogError(string tag, string message)
        {
            UnityEngine.Debug.LogError(tag + ": " + message);
        }
    }
}

namespace Soomla.Store
{
    public abstract class PurchaseType
    {
    }

    public class PurchaseWithMarket : PurchaseType
    {
        /// <summary>
        /// The product id and price are dropped here, whereas Soomla's PurchaseWithMarket keeps
        /// them as its market item.
        /// </summary>
        public PurchaseWithMarket(string productId, double price)
        {
        }
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public PurchaseWithVirtualItem(string targetItemId, int amount)
        {
        }
    }

    public class VirtualItem
    {
        public string ItemId;

        /// <summary>
        /// Only the id is kept, whereas Soomla's VirtualItem also keeps the name and description.
        /// </summary>
        public VirtualItem(string name, string description, string itemId)
        {
            ItemId = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
        {
        }
    }

    public class PurchasableVirtualItem : VirtualItem
    {
        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
        {
        }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;

        /// <summary>
        /// The currency item id is ignored here, whereas Soomla's pack keeps it next to the amount.
        /// </summary>
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
        }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class EquippableVG : LifetimeVG
    {
        public EquippableVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class UpgradeVG : LifetimeVG
    {
        public UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class VirtualCategory
    {
        /// <summary>
        /// The name and item ids are dropped, whereas Soomla's VirtualCategory keeps both.
        /// </summary>
        public VirtualCategory(string name, List<string> goodItemIds)
        {
        }
    }

    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem> OnMarketRefund;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<EquippableVG> OnGoodEquipped;
        public static Action<EquippableVG> OnGoodUnEquipped;
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static Action OnBillingSupported;
        public static Action OnBillingNotSupported;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action OnRestoreTransactionsStarted;
        public static Action<bool> OnRestoreTransactionsFinished;
        public static Action OnSoomlaStoreInitialized;
        public static Action OnIabServiceStarted;
        public static Action OnIabServiceStopped;
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;

        public static void Initialize(IStoreAssets storeAssets)
        {
            assets = storeAssets;
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }
    }

    public static class StoreInventory
    {
        static bool paid;

        public static void PayNextPurchase()
        {
            paid = true;
        }

        public static void BuyItem(string itemId, string payload)
        {
            PurchasableVirtualItem item = SoomlaStore.assets.GetCurrencyPacks().Concat<PurchasableVirtualItem>(SoomlaStore.assets.GetGoods()).First(i => i.ItemId == itemId);
            StoreEvents.OnMarketPurchaseStarted?.Invoke(item);
            Host.asked.Add("market " + itemId + (paid ? " paid" : " cancelled"));
            if (!paid)
            {
                StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
                return;
            }
            paid = false;
            string token = Guid.NewGuid().ToString("N");
            StoreEvents.OnMarketPurchase?.Invoke(item, payload, new Dictionary<string, string> { { "orderId", token }, { "purchaseToken", token } });
        }
    }
}
