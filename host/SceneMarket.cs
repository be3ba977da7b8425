using UnityEngine;

namespace Host
{
    /// <summary>
    /// The takeover part of the scene: MarketManager's values and the sale of the player's company
    /// (its result panel and the new start). The market tab's buttons and lists are SceneUI.cs's,
    /// the rows' prefab ("TradingCompany", with its Buy and Cancel buttons) SceneMap.cs's.
    /// </summary>
    public static partial class Scene
    {
        /// <summary>Owner-less companies on the global market at the start.</summary>
        const int GlobalCompanies = 6;

        /// <summary>Seconds a listed player's company waits for a global company's offer.</summary>
        const float SellingSeconds = 120f;

        static void BuildMarket()
        {
            MarketManager market = (MarketManager)Names["MarketManager"];
            market.AvailableIPOValue = AvailableIPOValue;
            market.GlobalCompanyNumber = GlobalCompanies;
            market.SellingTime = SellingSeconds;

            // The sale result counts the price up, then offers the next company; the new-start
            // panel takes the share the player invests.
            market.SellSuccess = (GameObject)Names["SaleResult"];
            market.PlusPlayerAsset = (Animation_Number)Names["Animation_PlayerAsset"];
            market.NewStart = (GameObject)Names["NewStartPanel"];
        }
    }
}
