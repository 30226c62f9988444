/*
 * Enables this button only while either interstitial ad on the shared ad object is loaded;
 * clicking asks that object to show an ad for coins and plays an exit animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusCoins : MonoBehaviour
{
    private void OnEnable()
    {
        if (LoadData.THIS.adsMob.interstitial.IsLoaded() || LoadData.THIS.adsMob.interstitial1.IsLoaded())
        {
            gameObject.GetComponent<Button>().interactable = true;
        }
        else
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
    }

    public void ClickWatchAds()
    {
        LoadData.THIS.adsMob.ShowAdsGetMoreCoins();
        gameObject.GetComponent<Animator>().Play("BonusCoinsOut");
    }
}
