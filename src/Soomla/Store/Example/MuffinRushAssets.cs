using System.Collections.Generic;

using Soomla;

namespace Soomla.Store.Example
{
    /// <summary>
    /// Store catalogue for Soomla. Item and product ids here are what purchase events carry back to
    /// the handler.
    /// </summary>
    public class MuffinRushAssets : IStoreAssets
    {
        /** Virtual Currencies **/
        public static VirtualCurrency MUFFIN_CURRENCY = new VirtualCurrency(
            "Muffins",									// Name
            "",												// Description
            MUFFIN_CURRENCY_ITEM_ID						// Item ID
        );

        public const string MUFFIN_CURRENCY_ITEM_ID = "currency_coins";

        /** Virtual Currency Packs **/

        // Test refund of an item
        public static VirtualCurrencyPack PACK_01 = new VirtualCurrencyPack(
           "500 Coins",                                   // Name
           "Test refund of an item",                       // Description
           PACK_01_PRODUCT_ID,                              // Item ID
           500,                                              // Number of currencies in the pack
           MUFFIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
           new PurchaseWithMarket(PACK_01_PRODUCT_ID, 0.99D) // Purchase type, in this case with market (as opposed to with virtual items)
           );

        /// <summary>
        /// The purchase handler compares purchased coin totals against this product's coin amount
        /// to switch off ads.
        /// </summary>
        public const string PACK_01_PRODUCT_ID = "coinspack_1";

        // Test cancellation of an item
        public static VirtualCurrencyPack PACK_02 = new VirtualCurrencyPack(
           "1500 Coins",                                   // Name
           "Test cancellation of an item",                       // Description
           PACK_02_PRODUCT_ID,                              // Item ID
           1500,                                              // Number of currencies in the pack
           MUFFIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
           new PurchaseWithMarket(PACK_02_PRODUCT_ID, 1.99D) // Purchase type, in this case with market (as opposed to with virtual items)
           );

        public const string PACK_02_PRODUCT_ID = "coinspack_2";

        // Test purchase of an item
        public static VirtualCurrencyPack PACK_03 = new VirtualCurrencyPack(
           "6000 Coins",                                   // Name
           "Test purchase of an item",                       // Description
           PACK_03_PRODUCT_ID,                              // Item ID
           6000,                                              // Number of currencies in the pack
           MUFFIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
           new PurchaseWithMarket(PACK_03_PRODUCT_ID, 4.99D) // Purchase type, in this case with market (as opposed to with virtual items)
           );

        public const string PACK_03_PRODUCT_ID = "coinspack_3";

        // Test item unavailable
        public static VirtualCurrencyPack PACK_04 = new VirtualCurrencyPack(
           "13000 Coins",                                   // Name
           "Test item unavailable",                       // Description
           PACK_04_PRODUCT_ID,                              // Item ID
           13000,                                              // Number of currencies in the pack
           MUFFIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
           new PurchaseWithMarket(PACK_04_PRODUCT_ID, 8.99D) // Purchase type, in this case with market (as opposed to with virtual items)
           );

        public const string PACK_04_PRODUCT_ID = "coinspack_4";

        /// <summary>
        /// PACK_05 to PACK_07 repeat the name, amount and price of PACK_04. They differ only in
        /// product id.
        /// </summary>
        public static VirtualCurrencyPack PACK_05 = new VirtualCurrencyPack(
           "13000 Coins",                              // Name
           "Test item unavailable",                    // Description
           PACK_05_PRODUCT_ID,                           // Item ID
           13000,                                       // Number of currencies in the pack
           MUFFIN_CURRENCY_ITEM_ID,                    // The currency associated with this pack
           new PurchaseWithMarket(PACK_05_PRODUCT_ID, 8.99D) // Purchase type, in this case with market (as opposed to with virtual items)
           );

        public const string PACK_05_PRODUCT_ID = "coinspack_5";

        public static VirtualCurrencyPack PACK_06 = new VirtualCurrencyPack(
           "13000 Coins",                              // Name
           "Test item unavailable",                    // Description
           PACK_06_PRODUCT_ID,                           // Item ID
           13000,                                       // Number of currencies in the pack
           MUFFIN_CURRENCY_ITEM_ID,                    // The currency associated with this pack
           new PurchaseWithMarket(PACK_06_PRODUCT_ID, 8.99D) // Purchase type, in this case with market (as opposed to with virtual items)
           );

        public const string PACK_06_PRODUCT_ID = "coinspack_6";

        public static VirtualCurrencyPack PACK_07 = new VirtualCurrencyPack(
           "13000 Coins",                              // Name
           "Test item unavailable",                    // Description
           PACK_07_PRODUCT_ID,                           // Item ID
           13000,                                       // Number of currencies in the pack
           MUFFIN_CURRENCY_ITEM_ID,                    // The currency associated with this pack
           new PurchaseWithMarket(PACK_07_PRODUCT_ID, 8.99D) // Purchase type, in this case with market (as opposed to with virtual items)
           );

        public const string PACK_07_PRODUCT_ID = "coinspack_7";

        /** Virtual Goods **/
        public const string MUFFINCAKE_ITEM_ID = "fruit_cake";

        /// <summary>
        /// Goods bought with coins. The number is the price in MUFFIN_CURRENCY units.
        /// </summary>
        public static VirtualGood MUFFINCAKE_GOOD = new SingleUseVG(
            "Fruit Cake", 											 // Name 
            "Customers buy a double portion on each purchase of this cake", 	// Description
            MUFFINCAKE_ITEM_ID, 										// Item ID
            new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 225)		// Purchase type, in this case with virtual currency
            );

        public const string PAVLOVA_ITEM_ID = "pavlova";

        public static VirtualGood PAVLOVA_GOOD = new SingleUseVG(
            "Pavlova",												// Name 
            "Gives customers a sugar rush and they call their friends",		// Description
            PAVLOVA_ITEM_ID, 											// Item ID 
            new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 175)		// Purchase type, in this case with virtual currency
            );

        public const string CHOCLATECAKE_ITEM_ID = "chocolate_cake";

        public static VirtualGood CHOCLATECAKE_GOOD = new SingleUseVG(
            "Chocolate Cake", 										// Name
            "A classic cake to maximize customer satisfaction", 				// Description
            CHOCLATECAKE_ITEM_ID, 										// Item ID 
            new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 250)		// Purchase type, in this case with virtual currency
            );

        public const string CREAMCUP_ITEM_ID = "cream_cup";

        public static VirtualGood CREAMCUP_GOOD = new SingleUseVG(
            "Cream Cup",											// Name
            "Increase bakery reputation with this original pastry", 			// Description
            CREAMCUP_ITEM_ID, 											// Item ID
            new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 50)		// Purchase type, in this case with virtual currency
            );

        /** Virtual Categories **/
        // The muffin rush theme doesn't support categories, so we just put everything in a general category.
        public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
            "General", new List<string>(new string[] { MUFFINCAKE_ITEM_ID, PAVLOVA_ITEM_ID, CHOCLATECAKE_ITEM_ID, CREAMCUP_ITEM_ID })
            );

        /** Market Items **/
        public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";

        /// <summary>
        /// A lifetime good is owned once and is bought through the market, not with coins.
        /// </summary>
        public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
            "No Ads",                                                       // name
            "No More Ads!",                                                // description
            NO_ADS_LIFETIME_PRODUCT_ID,                                                 // item id
            new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99)	// the way this virtual good is purchased
            );
        /// <summary>
        /// Raise this when the catalogue changes so Soomla takes up the new items.
        /// </summary>
        public int GetVersion()
        {
            return 0;
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] { MUFFIN_CURRENCY };
        }

        public VirtualGood[] GetGoods()
        {
            // Only goods listed here are registered. A good declared above but left out is not in
            // the store, and NO_ADS_LTVG is not in GENERAL_CATEGORY.
            return new VirtualGood[] { MUFFINCAKE_GOOD, PAVLOVA_GOOD, CHOCLATECAKE_GOOD, CREAMCUP_GOOD, NO_ADS_LTVG };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            // All seven packs are registered, including the three that copy PACK_04's contents.
            return new VirtualCurrencyPack[] { PACK_01, PACK_02, PACK_03, PACK_04, PACK_05, PACK_06, PACK_07 };
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { GENERAL_CATEGORY };
        }
    }
}
