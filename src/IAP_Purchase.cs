/*
 * Forwards button presses to IAPManager, either to buy the product named by productId or to
 * restore purchases.
 */
using UnityEngine;

public class IAP_Purchase : MonoBehaviour
{
    public string productId;

    public void ProductPurchase()
    {
        IAPManager.Instance.BuyProductID(productId);
    }

    public void RestoreNonConsumable()
    {
        IAPManager.Instance.RestorePurchase();
    }
}
