using UnityEngine;
using UnityEngine.UI;

public class BonusCoins : MonoBehaviour
{
    private void OnEnable()
    {
        if (LoadData.THIS.adsMob.interstitial.IsLoaded())
        {
            gameObject.GetComponent<Button>().interactable = true;
        }
    }

    public void ClickWatchAds()
    {
        LoadData.THIS.adsMob.ShowAdsGetMoreCoins();
        gameObject.GetComponent<Animator>().Play("BonusCoinsOut");
    }
}
