using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the game's store products. MainMenu finds it on the object named "MyIAPManager". A paid
/// product is recorded as owned in PlayerPrefs under its product id.
/// </summary>
public class MyIAPManager_GT : MonoBehaviour
{
    // Entry 0 is remove-ads and entry 6 unlock-all; MainMenu buys by these positions.
    public static PurchaseIDController[] purchaseIDController =
    {
        new PurchaseIDController("remove_ads"),
        new PurchaseIDController("coins_1000"),
        new PurchaseIDController("coins_5000"),
        new PurchaseIDController("coins_10000"),
        new PurchaseIDController("coins_25000"),
        new PurchaseIDController("coins_50000"),
        new PurchaseIDController("unlock_all"),
    };

    const int RemoveAdsIndex = 0;

    public void BuyProductID(string productId, int productType)
    {
        if (Store.Purchase(productId))
        {
            PlayerPrefs.SetInt(productId, 1);
            Debug.Log("Purchased " + productId + " (type " + productType + ")");
        }
        else
        {
            Debug.Log("Purchase of " + productId + " was not paid; nothing granted");
        }
    }

    public void RemoveAds()
    {
        BuyProductID(purchaseIDController[RemoveAdsIndex].purchaseID, 0);
    }
}
