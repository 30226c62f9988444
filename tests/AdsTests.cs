/*
 * Checks the game's ad flow in the built scene: the bonus-coins button, the two interstitial slots
 * that ShowAdsmob rotates, the timed ad draw and purchase completion on each ad. Each test starts
 * from the fresh install SceneTest makes, so coins begin at 0 and both interstitials start loaded.
 * Random draws are fixed with SeedFor before the frames that use them.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : SceneTest
{
    private GoogleMobileAdsDemoScript Ads { get { return scene.data.adsMob; } }

    [Fact]
    public void WatchingAnAdForBonusCoinsAdds100()
    {
        GameObject bonus = scene.bonusCoins.gameObject;
        // SetActive(true) runs OnEnable on the object's behaviours; with a loaded ad the button
        // must come up interactable.
        bonus.SetActive(true);
        Assert.True(bonus.GetComponent<Button>().interactable);

        // One click pays 100 onto a balance of 0 and plays the button's exit animation.
        scene.bonusCoins.ClickWatchAds();
        Assert.Equal(100, PlayerPrefs.GetInt("YourCoins"));
        Assert.Equal("BonusCoinsOut", bonus.GetComponent<Animator>().playing);
    }

    [Fact]
    public void NoBonusWithoutALoadedAd()
    {
        // Showing both interstitials leaves neither loaded, so the bonus button comes up disabled
        // and the ad call pays nothing.
        Ads.interstitial.Show();
        Ads.interstitial1.Show();
        scene.bonusCoins.gameObject.SetActive(true);
        Assert.False(scene.bonusCoins.GetComponent<Button>().interactable);
        Ads.ShowAdsGetMoreCoins();
        Assert.Equal(0, PlayerPrefs.GetInt("YourCoins"));
    }

    [Fact]
    public void ShowAdsmobShowsALoadedAdAndRequestsANewOne()
    {
        InterstitialAd first = Ads.interstitial;
        Assert.True(first.IsLoaded() && Ads.interstitial1.IsLoaded());
        // The shown ad stays unloaded while its field now holds a new, loaded object, so the old
        // reference and the field are checked apart.
        Ads.ShowAdsmob();
        Assert.False(first.IsLoaded());
        Assert.True(Ads.interstitial.IsLoaded());

        // With the first ad not loaded, the second one is shown and requested again.
        Ads.interstitial.Show();
        InterstitialAd second = Ads.interstitial1;
        Ads.ShowAdsmob();
        Assert.False(second.IsLoaded());
        Assert.True(Ads.interstitial1.IsLoaded());
    }

    [Fact]
    public void EveryThreeMinutesAnAdIsShownOnOneDrawInTwo()
    {
        InterstitialAd first = Ads.interstitial;
        // The first seed whose next Range(0, 2) draw is 0; at 180.5 seconds the timed draw is made
        // and the field still holds the same object, so no ad was shown.
        SeedFor(() => UnityEngine.Random.Range(0, 2) == 0);
        scene.Run(180.5f);
        Assert.Same(first, Ads.interstitial);

        // With a draw of 1, 179 more seconds (359.5 in all) change nothing; one more second
        // crosses 360 and the ad is shown and replaced.
        SeedFor(() => UnityEngine.Random.Range(0, 2) == 1);
        scene.Run(179f);
        Assert.Same(first, Ads.interstitial);
        scene.Run(1f);
        Assert.False(first.IsLoaded());
        Assert.True(Ads.interstitial.IsLoaded());
    }

    [Fact]
    public void OnlyTheGamesOwnCompletedPurchaseIsFinished()
    {
        // A purchase for another product id adds nothing to the ad's list, while one for the
        // game's id is recorded once and marked finished.
        foreach (InterstitialAd ad in new[] { Ads.interstitial, Ads.interstitial1 })
        {
            Assert.Empty(ad.purchases);
            ad.CompletePurchase("com.example.other");
            Assert.Empty(ad.purchases);
            ad.CompletePurchase("com.selrono.DefenseGames");
            Assert.True(Assert.Single(ad.purchases).finished);
        }
    }
}
