/*
 * Checks the loading screen and the menu canvases: the hero shop with its prices, coin check and
 * level lock, one action per opening, the help tutorial pages and the credits panel. LoadingTests
 * builds no game scene; it loads the Loading scene itself and runs one frame, in which the new
 * LoadingScene's Start runs and Begin becomes the active scene. MenuTests pages the hero scroll
 * and reads the shop after a frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingScreenLoadsBegin()
    {
        SceneManager.LoadScene("Loading");
        // AddComponent on an active object awakes the behaviour at once, so the frame that follows
        // runs its Start.
        new GameObject("Loading").AddComponent<LoadingScene>();
        MonoBehaviour.RunFrame(GameScene.Step);
        Assert.Equal("Begin", SceneManager.GetActiveScene().name);
    }
}

public class MenuTests : SceneTest
{
    /// <summary>
    /// Sets the balance before opening, runs a frame after activation and another after paging, so
    /// the hero texts are read after the page has turned.
    /// </summary>
    private CanvasChooseCharacter OpenHeroes(int coins, int page)
    {
        PlayerPrefs.SetInt("YourCoins", coins);
        CanvasChooseCharacter choose = scene.chooseCharacter;
        choose.gameObject.SetActive(true);
        scene.Run(GameScene.Step);
        for (int i = 0; i < page; i++)
        {
            choose.scr.NextScreen();
        }
        scene.Run(GameScene.Step);
        return choose;
    }

    /// <summary>
    /// Null while the pop-up is hidden, so an assert on its text also checks that it is shown.
    /// </summary>
    private string PopUpText()
    {
        return scene.popUp.activeSelf ? scene.popUp.GetComponent<UnityEngine.UI.Text>().text : null;
    }

    [Fact]
    public void BuyingAHeroWithExactlyEnoughCoinsTakesItsPrice()
    {
        // Page 1 shows the hero priced 1000; buying with exactly 1000 leaves 0, selects hero 1,
        // sets its saved price to 0 and plays the exit animation.
        CanvasChooseCharacter choose = OpenHeroes(1000, 1);
        Assert.Equal(new[] { "Gunner", "Fast hands", "1000" }, new[] { choose.txtTopName.text, choose.txtBottomName.text, choose.txtCoinsBuy.text });

        choose.ClickChooseCharacter();

        Assert.Equal(0, PlayerPrefs.GetInt("YourCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Hero"));
        Assert.Equal(0, PlayerPrefs.GetInt("PaysCharacter1"));
        Assert.Equal("CanvasChooseCharacterOut", choose.GetComponent<Animator>().playing);
    }

    [Fact]
    public void TooFewCoinsShowsPopUpTwoAndBuysNothing()
    {
        // 999 is one coin short: the pop-up shows, and the balance and hero stay as they were.
        OpenHeroes(999, 1).ClickChooseCharacter();
        Assert.Equal("Not enough coins", PopUpText());
        Assert.Equal(999, PlayerPrefs.GetInt("YourCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Hero"));
    }

    [Fact]
    public void HeroTwoIsLockedUntilLevelTen()
    {
        // At level 9 the hero on page 2 is refused with no charge; at level 10 the same click buys
        // it, 5000 − 2000 = 3000.
        PlayerPrefs.SetInt("CurrentLevel", 9);
        CanvasChooseCharacter choose = OpenHeroes(5000, 2);
        choose.ClickChooseCharacter();
        Assert.Equal("Reach level 10 to unlock this hero", PopUpText());
        Assert.Equal(5000, PlayerPrefs.GetInt("YourCoins"));

        PlayerPrefs.SetInt("CurrentLevel", 10);
        choose.ClickChooseCharacter();
        Assert.Equal(3000, PlayerPrefs.GetInt("YourCoins"));
        Assert.Equal(2, PlayerPrefs.GetInt("Hero"));
    }

    [Fact]
    public void OneBuyOrBackPerOpening()
    {
        // After one buy from 3000, a second buy and Back do nothing and play nothing; playing is
        // cleared so the assert can see that. Reopening the canvas allows exactly one Back again.
        CanvasChooseCharacter choose = OpenHeroes(3000, 1);
        Animator anim = choose.GetComponent<Animator>();
        choose.ClickChooseCharacter();
        anim.playing = null;
        choose.ClickChooseCharacter();
        choose.BackClicked();
        Assert.Equal(2000, PlayerPrefs.GetInt("YourCoins"));
        Assert.Null(anim.playing);

        choose.gameObject.SetActive(false);
        choose.gameObject.SetActive(true);
        choose.BackClicked();
        Assert.Equal("CanvasChooseCharacterOut", anim.playing);
        anim.playing = null;
        choose.BackClicked();
        Assert.Null(anim.playing);
    }

    [Fact]
    public void HelpStartsOnPageZeroAndClosingBringsThePlayCanvasBack()
    {
        HelpPanelController help = scene.help;
        // With background 1 chosen, closing help hides child 1, shows child 0 and brings the play
        // canvas back.
        scene.data.randomBackGround = 1;
        help.mainCanvasPlay.SetActive(false);
        help.gameObject.SetActive(true);
        ScrollSnapRect tutorial = help.GetComponentInChildren<ScrollSnapRect>();
        Assert.Equal("Touch a tower to choose it", tutorial.txtInformationTut.text);

        tutorial.NextScreen();
        Assert.Equal("Items heal or shield a tower", tutorial.txtInformationTut.text);
        // Off and on runs OnDisable and OnEnable, after which the tutorial is back on page 0 with
        // its first text.
        help.gameObject.SetActive(false);
        help.gameObject.SetActive(true);
        Assert.Equal(0, tutorial._currentPage);
        Assert.Equal("Touch a tower to choose it", tutorial.txtInformationTut.text);

        help.gameObject.SetActive(false);
        Assert.False(help.backGround.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(help.backGround.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(help.mainCanvasPlay.activeSelf);
    }

    [Fact]
    public void ClosingCreditsShowsSettings()
    {
        // Closing credits shows the settings canvas and deactivates credits.
        scene.credits.ClosePanel();
        Assert.True(scene.credits.canvasSetting.activeSelf);
        Assert.False(scene.credits.gameObject.activeSelf);
    }
}
