/*
 * Listens to Soomla store events and acts only on market purchases. onMarketPurchase credits the
 * coins for the bought item. Once coinsPurchaseStore reaches the coin amount of PACK_01, it sets
 * removeAds to 561, which ShopManager checks to hide its remove-ads button. Every other handler
 * the constructor registers has an empty body.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Soomla.Store.Example
{
    /// <summary>
    /// Here we handle the events that are fired by the store when users make purchases, refunds, etc.
    /// </summary>
    public class ExampleEventHandler
    {
        /// <summary>
        /// Each construction adds another set of subscriptions, so creating two handlers makes
        /// every event run its handler twice.
        /// </summary>
        public ExampleEventHandler()
        {
            // Register for store events.
            StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnMarketRefund += onMarketRefund;
            StoreEvents.OnItemPurchased += onItemPurchased;
            StoreEvents.OnGoodEquipped += onGoodEquipped;
            StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
            StoreEvents.OnGoodUpgrade += onGoodUpgrade;
            StoreEvents.OnBillingSupported += onBillingSupported;
            StoreEvents.OnBillingNotSupported += onBillingNotSupported;
            StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
            StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
            StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
            StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
            StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
            StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
            StoreEvents.OnIabServiceStarted += onIabServiceStarted;
            StoreEvents.OnIabServiceStopped += onIabServiceStopped;
        }

        /// <summary>
        /// Logs the code through SoomlaUtils under the "ExampleEventHandler" tag.
        /// </summary>
        public void onUnexpectedStoreError(int errorCode)
        {
            SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
        }

        public void onMarketPurchase(PurchasableVirtualItem pvi, string payload,
                Dictionary<string, string> extra)
        {
            // A missing key leaves these empty instead of throwing KeyNotFoundException.
            string orderId = string.Empty;
            string purchaseToken = string.Empty;

            if (extra.ContainsKey("orderId"))
                orderId = extra["orderId"];

            if (extra.ContainsKey("purchaseToken"))
                purchaseToken = extra["purchaseToken"];

            // Coins are credited only when the two values from extra match and the payload equals
            // "plus9Class6".
            if (orderId == purchaseToken)
            {
                if (payload == "plus9Class6")
                {
                    // purchaseItems.getCoinsItems maps the bought ItemId to a coin amount. That
                    // amount is added to the balance and to the shop purchase total.
                    int CoinsSell = CenterManager.purchaseItems.getCoinsItems(pvi.ItemId);
                    CenterManager.purchaseItems.AddCoins(CoinsSell);
                    CenterManager.purchaseItems.AddCoinsOnShop(CoinsSell);
                    // The threshold is the coin amount getCoinsItems reports for
                    // PACK_01_PRODUCT_ID, checked after the credit above.
                    if (CenterManager.GameStore.coinsPurchaseStore >= CenterManager.purchaseItems.getCoinsItems(MuffinRushAssets.PACK_01_PRODUCT_ID))
                    {
                        CenterManager.purchaseItems.removeAds = 561;
                    }
                }
            }
        }

        /// <summary>
        /// Refunds leave coins and removeAds unchanged.
        /// </summary>
        public void onMarketRefund(PurchasableVirtualItem pvi)
        {
        }

        public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
        {
        }

        public void onGoodEquipped(EquippableVG good)
        {
        }

        public void onGoodUnequipped(EquippableVG good)
        {
        }

        public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
        {
        }

        /// <summary>
        /// Billing support changes, purchase starts, cancellations and balance changes are not
        /// acted on here.
        /// </summary>
        public void onBillingSupported()
        {
        }

        public void onBillingNotSupported()
        {
        }

        public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
        {
        }

        public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
        {
        }

        public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
        {
        }

        public void onMarketPurchaseDeferred(PurchasableVirtualItem pvi, string payload)
        {
        }

        public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
        {
        }

        public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
        {
        }

        public void onRestoreTransactionsStarted()
        {
        }

        public void onRestoreTransactionsFinished(bool success)
        {
        }

        public void onVerificationStarted(PurchasableVirtualItem pvi)
        {
        }

        public void onSoomlaStoreInitialized()
        {
        }

        public void onIabServiceStarted()
        {
        }

        public void onIabServiceStopped()
        {
        }
    }
}
