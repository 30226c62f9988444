/*
 * Fills the end-of-level screen on enable according to LevelManager.THIS.gameState. Every button
 * starts hidden, then the win, lose or pause branch chooses which appear and sets the heading text
 * and color. A win grants coins and stars based on surviving towers, counts toward a rate-us
 * prompt and posts the star total through SetScore. A loss grants a random coin amount and may
 * show an ad. On the first finished game a Hand object is shown, and some of the buttons appear
 * but cannot be clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections.Generic;
using System;

public class EndGameCanvas : MonoBehaviour
{
    public GameObject objNextLevel;
    public GameObject objPlayAgain;
    public GameObject objMainMenu;
    public GameObject objShop;
    public GameObject objResume;
    public Text txtStateGame, yourCoinsCollected;
    public GameObject objCoinsShow;
    public string[] stringStateGame;
    public Text currentLeveltxt;
    public GameObject sunShine;
    private Animator anim;
    public GameObject Hand;
    public GameObject bonusCoins;
    public GameObject canvasRateUs;
    public GameObject showGift;

    void OnEnable()
    {
        anim = GetComponent<Animator>();
        // All buttons are hidden first because the same canvas serves every outcome; only the
        // matching branch below turns its buttons back on.
        objNextLevel.SetActive(false);
        objPlayAgain.SetActive(false);
        objMainMenu.SetActive(false);
        objShop.SetActive(false);
        objResume.SetActive(false);
        objCoinsShow.SetActive(false);
        // Outside pause, the gift object appears when either interstitial has loaded. It is only
        // switched on here.
        if (LevelManager.THIS.gameState != GameState.PAUSE)
        {
            if (LoadData.THIS.adsMob.interstitial.IsLoaded() || LoadData.THIS.adsMob.interstitial1.IsLoaded())
            {
                showGift.SetActive(true);
            }
        }
        if (LevelManager.THIS.gameState == GameState.WIN)
        {
            sunShine.SetActive(true);
            // ShowRate counts wins. At exactly 7, and only while Rated is 0, it resets to 0 and
            // the rate-us canvas opens.
            PlayerPrefs.SetInt("ShowRate", PlayerPrefs.GetInt("ShowRate") + 1);
            if(PlayerPrefs.GetInt("ShowRate") == 7 && PlayerPrefs.GetInt("Rated") == 0)
            {
                PlayerPrefs.SetInt("ShowRate", 0);
                canvasRateUs.SetActive(true);
            }
            PlayerPrefs.Save();
            txtStateGame.text = stringStateGame[0];
            txtStateGame.color = Color.green;
            objCoinsShow.SetActive(true);
            // Integer Random.Range(0, 3) gives 0, 1 or 2, so bonusCoins shows on about one win in
            // three, and only when an interstitial is loaded.
            int rand = UnityEngine.Random.Range(0, 3);
            if (LoadData.THIS.adsMob.interstitial.IsLoaded() || LoadData.THIS.adsMob.interstitial1.IsLoaded())
            {
                if (rand == 1)
                {
                    bonusCoins.SetActive(true);
                }
            }
            // FirstGame equal to 1 marks the first finished game. Setting it to 2 makes this
            // branch run only once.
            if (PlayerPrefs.GetInt("FirstGame") == 1)
            {
                PlayerPrefs.SetInt("FirstGame", 2);
                PlayerPrefs.Save();
                Hand.SetActive(true);
                objNextLevel.SetActive(true);
                objNextLevel.GetComponent<Button>().interactable = false;
                objMainMenu.SetActive(true);
                objMainMenu.GetComponent<Button>().interactable = false;
                objShop.SetActive(true);
            }
            else
            {
                objNextLevel.SetActive(true);
                objMainMenu.SetActive(true);
                objShop.SetActive(true);
            }
            currentLeveltxt.text = PlayerPrefs.GetInt("CurrentLevel").ToString();
            // These are floats so the later towersSurvived / NumberTower division is not integer
            // division.
            float towersSurvived = 0;
            float healthSurvived = 0;
            float maxHealthTower = 0;
            for (int i = 0; i < LevelManager.THIS.listTowerPlayerControllers.Count; i++)
            {
                maxHealthTower += LevelManager.THIS.listTowerPlayerControllers[i].maxHealth;
                if (!LevelManager.THIS.listTowerPlayerControllers[i].isDead)
                {
                    towersSurvived++;
                    healthSurvived += LevelManager.THIS.listTowerPlayerControllers[i].currentHealth;
                }
            }
            // Example: CurrentLevel 5, NumberTower 4, two towers alive gives (60 + 15) * (2 / 4) =
            // 37.5. That truncates to 37, plus 30 makes 67. With no towers alive, only the 30 base
            // is granted.
            int coinsReceive = (int)((60 + PlayerPrefs.GetInt("CurrentLevel") * 3) * (towersSurvived / PlayerPrefs.GetInt("NumberTower"))) + 30;
            // Example: 150 of 300 total max health left gives 0.5 * 3 + 1 = 2.5, truncated to 2.
            // Full health gives 4 and none left gives 1.
            int starReceive = (int)(healthSurvived / maxHealthTower * 3 + 1);
            PlayerPrefs.SetInt("YourStar", PlayerPrefs.GetInt("YourStar") + starReceive);
            yourCoinsCollected.text = coinsReceive + "";
            PlayerPrefs.SetInt("YourCoins", PlayerPrefs.GetInt("YourCoins") + coinsReceive);
            // The running YourStar total is posted, not this level's stars.
            SetScore(PlayerPrefs.GetInt("YourStar"));
            
        }
        else if (LevelManager.THIS.gameState == GameState.LOSE)
        {
            txtStateGame.text = stringStateGame[1];
            txtStateGame.color = Color.red;
            objCoinsShow.SetActive(true);
            if (PlayerPrefs.GetInt("FirstGame") == 1)
            {
                PlayerPrefs.SetInt("FirstGame", 2);
                PlayerPrefs.Save();
                Hand.SetActive(true);
                objPlayAgain.SetActive(true);
                objPlayAgain.GetComponent<Button>().interactable = false;
                objMainMenu.SetActive(true);
                objMainMenu.GetComponent<Button>().interactable = false;
                objShop.SetActive(true);
            }
            else
            {
                objPlayAgain.SetActive(true);
                objMainMenu.SetActive(true);
                objShop.SetActive(true);
            }
            currentLeveltxt.text = PlayerPrefs.GetInt("CurrentLevel").ToString();
            // Integer Random.Range excludes the upper bound, so the loss reward is 15 to 29 coins.
            int coinsReceive = UnityEngine.Random.Range(15, 30);
            yourCoinsCollected.text = coinsReceive + "";
            PlayerPrefs.SetInt("YourCoins", PlayerPrefs.GetInt("YourCoins") + coinsReceive);
            PlayerPrefs.Save();
            // About one loss in three calls ShowAdsmob.
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 1)
            {
                LoadData.THIS.adsMob.ShowAdsmob();
            }
        }
        else if (LevelManager.THIS.gameState == GameState.PAUSE)
        {
            // A pause grants nothing and adds the resume button to play-again and main menu.
            txtStateGame.text = stringStateGame[2];
            txtStateGame.color = Color.blue;
            objPlayAgain.SetActive(true);
            objMainMenu.SetActive(true);
            objResume.SetActive(true);
        }
    }
    public void SetScore(int score)
    {
        var scoreData = new Dictionary<string, string>();
        scoreData["score"] = score + "";
        // The score is posted to the Graph API's /me/scores as a string field, and the callback
        // ignores the result.
        FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult result)
        {
            return;
        }, scoreData);
    }

    public void HideGameObject()
    {
        gameObject.SetActive(false);
    }
}
