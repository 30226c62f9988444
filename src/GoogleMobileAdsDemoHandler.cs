/*
 * Serves as the in-app purchase processor attached to each interstitial ad. It accepts a purchase
 * only when its SKU exactly matches the single listed entry, and finishes every completed purchase
 * directly.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

// Extend the default IInAppPurchaseProcessor with verification upon purchase.
public class GoogleMobileAdsDemoHandler : IDefaultInAppPurchaseProcessor
{
    readonly string[] validSkus = new string[] { "com.selrono.DefenseGames" };

    public GoogleMobileAdsDemoHandler()
    {
    }

    public void ProcessCompletedInAppPurchase(IInAppPurchaseResult result)
    {
       result.FinishPurchase();
    }

    /// <summary>
    /// Linear scan with exact, case-sensitive string equality; a null sku matches nothing and
    /// returns false.
    /// </summary>
    public bool IsValidPurchase(string sku)
    {
        foreach (string validSku in validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }
        return false;
    }

    public string AndroidPublicKey
    {
        get
        {
            return null;
        }
    }
}
