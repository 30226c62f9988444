/*
 * Checks the end-of-round canvas for win, lose and pause: the coins paid and stored, the stars
 * saved and posted to Facebook, the rate prompt, the first-game pointer hand and the ad draw on a
 * loss. Each round is staged by EndRound, and saved values start from the fresh install SceneTest
 * makes.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndGameTests : SceneTest
{
    private EndGameCanvas EndRound(GameState state)
    {
        EndGameCanvas end = scene.endGame;
        end.gameObject.SetActive(false);
        scene.level.gameState = state;
        end.gameObject.SetActive(true);
        return end;
    }

    [Fact]
    public void WinAtLevelTenWithThreeOfFourTowersPays97AndPostsTheStars()
    {
        PlayerPrefs.SetInt("CurrentLevel", 10);
        // A 5000 hit on tower 3 leaves 4500 of the 5500 total health.
        scene.towers[3].TakeDame(5000);

        EndGameCanvas end = EndRound(GameState.WIN);

        // The balance starts at 0, so the stored coins and the shown text both equal the round's
        // pay of 97.
        Assert.Equal(97, PlayerPrefs.GetInt("YourCoins"));
        Assert.Equal("97", end.yourCoinsCollected.text);
        // 4500 of 5500 health survived: 4500 / 5500 * 3 + 1 gives 3 stars.
        Assert.Equal(3, PlayerPrefs.GetInt("YourStar"));
        Assert.Equal("You win", end.txtStateGame.text);
        Assert.True(end.objNextLevel.activeSelf && end.objShop.activeSelf && !end.objPlayAgain.activeSelf);
        (string query, HttpMethod method, System.Collections.Generic.IDictionary<string, string> formData) = FB.calls[FB.calls.Count - 1];
        Assert.Equal(("/me/scores", HttpMethod.POST, "3"), (query, method, formData["score"]));
    }

    [Fact]
    public void RatePromptOnEverySeventhWinUntilRated()
    {
        // With ShowRate at 5 the first win gives no prompt, the second prompts and resets the
        // counter to 0; once Rated is set, a count of 6 gives none.
        PlayerPrefs.SetInt("ShowRate", 5);
        EndGameCanvas end = EndRound(GameState.WIN);
        Assert.False(end.canvasRateUs.activeSelf);
        EndRound(GameState.WIN);
        Assert.True(end.canvasRateUs.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowRate"));

        end.canvasRateUs.SetActive(false);
        PlayerPrefs.SetInt("ShowRate", 6);
        PlayerPrefs.SetInt("Rated", 1);
        EndRound(GameState.WIN);
        Assert.False(end.canvasRateUs.activeSelf);
    }

    [Fact]
    public void FirstGameShowsThePointerHandOnce()
    {
        // FirstGame is 1 after the install: a win shows the hand, locks next-level and main-menu
        // and moves FirstGame to 2, so once hidden the hand stays off after a later loss.
        EndGameCanvas end = EndRound(GameState.WIN);
        Assert.True(end.Hand.activeSelf);
        Assert.False(end.objNextLevel.GetComponent<Button>().interactable);
        Assert.False(end.objMainMenu.GetComponent<Button>().interactable);
        Assert.Equal(2, PlayerPrefs.GetInt("FirstGame"));

        end.Hand.SetActive(false);
        EndRound(GameState.LOSE);
        Assert.False(end.Hand.activeSelf);
    }

    [Fact]
    public void FirstGameLostDisablesPlayAgain()
    {
        // A first-game loss shows the hand and locks play-again instead.
        EndGameCanvas end = EndRound(GameState.LOSE);
        Assert.True(end.Hand.activeSelf);
        Assert.False(end.objPlayAgain.GetComponent<Button>().interactable);
    }

    [Fact]
    public void LosePays15To29CoinsAndShowsAnAdOnOneDrawInThree()
    {
        GoogleMobileAdsDemoScript ads = scene.data.adsMob;
        GoogleMobileAds.Api.InterstitialAd first = ads.interstitial;
        // SeedFor must ask for the pay draw before the ad draw, in the order the round makes them,
        // or the seed predicts other values; a pay of 29 and an ad draw of 0 leave the ad
        // untouched.
        SeedFor(() => UnityEngine.Random.Range(15, 30) == 29 && UnityEngine.Random.Range(0, 3) == 0);
        EndGameCanvas end = EndRound(GameState.LOSE);
        Assert.Equal(29, PlayerPrefs.GetInt("YourCoins"));
        Assert.Equal("You lose", end.txtStateGame.text);
        Assert.Same(first, ads.interstitial);

        // A pay of 15 brings the balance from 29 to 44, and an ad draw of 1 shows and replaces the
        // ad.
        SeedFor(() => UnityEngine.Random.Range(15, 30) == 15 && UnityEngine.Random.Range(0, 3) == 1);
        EndRound(GameState.LOSE);
        Assert.Equal(44, PlayerPrefs.GetInt("YourCoins"));
        Assert.False(first.IsLoaded());
        Assert.NotSame(first, ads.interstitial);
    }

    [Fact]
    public void PauseShowsPlayAgainMainMenuAndResumeAndPaysNothing()
    {
        // Pause shows play-again, main-menu and resume, hides the win buttons and the gift, and
        // pays nothing.
        EndGameCanvas end = EndRound(GameState.PAUSE);
        Assert.True(end.objPlayAgain.activeSelf && end.objMainMenu.activeSelf && end.objResume.activeSelf);
        Assert.False(end.objNextLevel.activeSelf || end.objShop.activeSelf || end.showGift.activeSelf);
        Assert.Equal("Paused", end.txtStateGame.text);
        Assert.Equal(0, PlayerPrefs.GetInt("YourCoins"));
    }
}
