// The start: plays Unity's part for the game's scripts. It loads the first scene, builds the game's
// scene, runs frames and, as a player would, presses the buttons and sends the touches and hits that
// each part of the game answers, printing what changed.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The loading object is made before any scene is loaded, and one frame lets it load its scene,
// whose name is printed next; GameScene then loads "Begin", which drops it.
new GameObject("Loading").AddComponent<LoadingScene>();
MonoBehaviour.RunFrame(GameScene.Step);
Console.WriteLine("Loading screen: scene \"" + SceneManager.GetActiveScene().name + "\" loaded");

GameScene scene = new GameScene();
LoadData data = scene.data;
LevelManager level = scene.level;
TowerPlayerController[] towers = scene.towers;
// Set after the scene is built. With the first-launch prices, hero 1 costs 1000 and hero 3 costs
// 3000, so 1500 covers the first and leaves 500 against the second.
PlayerPrefs.SetInt("YourCoins", 1500);

Console.WriteLine("Choose and buy a hero, with " + PlayerPrefs.GetInt("YourCoins") + " coins");
CanvasChooseCharacter choose = scene.chooseCharacter;
Text popUpText = scene.popUp.GetComponent<Text>();
choose.gameObject.SetActive(true);
// Two frames of 0.1 s after the canvas is switched on, before its texts are read.
scene.Run(0.2f);
Console.WriteLine("   page 0: " + choose.txtTopName.text + ", " + choose.txtBottomName.text + ", price " + choose.txtCoinsBuy.text);
choose.scr.NextScreen();
scene.Run(GameScene.Step);
Console.WriteLine("   page 1: " + choose.txtTopName.text + ", price " + choose.txtCoinsBuy.text);
choose.ClickChooseCharacter();
Console.WriteLine("   bought: coins " + PlayerPrefs.GetInt("YourCoins") + ", hero " + PlayerPrefs.GetInt("Hero")
    + ", its price now " + PlayerPrefs.GetInt("PaysCharacter1") + ", animation " + choose.GetComponent<Animator>().playing);
choose.gameObject.SetActive(false);
choose.gameObject.SetActive(true);
choose.scr.NextScreen();
scene.Run(GameScene.Step);
choose.ClickChooseCharacter();
// CurrentLevel has not been set yet, so it reads 0, under the level 10 that the locked-hero
// message names.
Console.WriteLine("   page 2 at level " + PlayerPrefs.GetInt("CurrentLevel") + ": pop-up \"" + popUpText.text + "\"");
choose.scr.NextScreen();
scene.Run(GameScene.Step);
choose.ClickChooseCharacter();
Console.WriteLine("   page 3 at price " + choose.txtCoinsBuy.text + ": pop-up \"" + popUpText.text + "\"");
// Cleared so that the next print shows only what BackClicked plays.
choose.GetComponent<Animator>().playing = null;
choose.BackClicked();
Console.WriteLine("   back: animation " + choose.GetComponent<Animator>().playing);

Console.WriteLine("Help panel");
// Hidden first, so the print after closing the panel shows whether closing switches the main play
// canvas back on.
scene.help.mainCanvasPlay.SetActive(false);
scene.help.gameObject.SetActive(true);
ScrollSnapRect tutorial = scene.help.GetComponentInChildren<ScrollSnapRect>();
Console.WriteLine("   page " + tutorial._currentPage + ": " + tutorial.txtInformationTut.text);
tutorial.NextScreen();
Console.WriteLine("   page " + tutorial._currentPage + ": " + tutorial.txtInformationTut.text);
scene.help.gameObject.SetActive(false);
// The index must be 0 to 2, one of the three BackGround children GameScene adds.
Console.WriteLine("   closed: chosen background shown " + scene.help.backGround.transform.GetChild(data.randomBackGround).gameObject.activeSelf
    + ", main play canvas shown " + scene.help.mainCanvasPlay.activeSelf);

scene.credits.ClosePanel();
Console.WriteLine("Credits panel closed: settings shown " + scene.credits.canvasSetting.activeSelf + ", credits shown " + scene.credits.gameObject.activeSelf);

// Each tower's name is its index; the team total is read from the text LevelManager keeps.
void Towers(string what)
{
    foreach (TowerPlayerController tower in towers)
    {
        what += " | " + tower.gameObject.name + ": " + tower.currentHealth + "/" + tower.maxHealth + (tower.isDead ? " dead" : "");
    }
    Console.WriteLine(what + " | team " + level.txtHealthPlayer.text);
}

Console.WriteLine("Tower takes enemy fire");
Towers("   start");
// Seven hits, one per kind; by LevelManager's damage table they add up to 10+50+20+80+5+8+120 =
// 293.
foreach (string kind in GameScene.BulletKinds)
{
    GameScene.Hit(towers[0], kind);
}
Towers("   tower 0 hit by each of the seven bullets");
// The loop has no bound: it ends only once a plasma hit leaves the tower dead.
while (!towers[3].isDead)
{
    GameScene.Hit(towers[3], "Plasma");
}
Towers("   tower 3 hit by plasma until it broke");
Console.WriteLine("   living towers: " + string.Join(", ", level.listPlayersLiving) + "; sprite of tower 0: " + towers[0].GetComponent<SpriteRenderer>().sprite.name);

Console.WriteLine("Choose towers");
GameScene.Touch(towers[0]);
GameScene.Touch(towers[1]);
Console.WriteLine("   store: chosen " + data.numberTowerChooseInStore + ", light of 0 " + towers[0].lightChoose.activeSelf + ", light of 1 " + towers[1].lightChoose.activeSelf);
// Switches from store choosing, which keeps one number, to battle choosing, which collects towers
// in listTowerPlayerChoosed.
data.canTouchMultiple = true;
GameScene.Touch(towers[2]);
Console.WriteLine("   battle: chosen " + string.Join(", ", data.listTowerPlayerChoosed));

Console.WriteLine("Item powers");
level.useItemPower = true;
level.itemUsing = TypeItem.HEALING;
GameScene.Touch(towers[0]);
Towers("   healing on tower 0 (gun level " + PlayerPrefs.GetInt("GunLevel" + towers[0].gunType) + ")");
// Set again for the second item; the print after the touch reads itemUsing and the item animation
// back to show what the touch reset.
level.useItemPower = true;
level.itemUsing = TypeItem.SHIELD;
GameScene.Touch(towers[1]);
Console.WriteLine("   shield on tower 1: " + towers[1].isShield + "; item display reset: " + level.itemUsing + ", " + level.itemPowerAnim.playing);
GameScene.Hit(towers[1], "Canon");
Towers("   tower 1 hit by a canon shell through its shield");
// 65 frames of 0.1 s.
scene.Run(6.5f);
Console.WriteLine("   after 6.5 s the shield is up: " + towers[1].isShield);

Console.WriteLine("Ice and poison on tower 2");
towers[2].AttackByIce();
towers[2].AttackByPoison();
Towers("   iced " + towers[2].isAttackByIce + ", poisoned " + towers[2].isAttackByPoison);
// 61 frames, just over the 6 s the print names.
scene.Run(6.1f);
Towers("   after 6 s: iced " + towers[2].isAttackByIce + ", poisoned " + towers[2].isAttackByPoison);

// One frame with shooting allowed; then the gun's animation is read.
towers[1].isCanShoot = true;
scene.Run(GameScene.Step);
Console.WriteLine("Tower gun shoots: gun of tower 1 plays " + towers[1].animGun.playing);

Console.WriteLine("End of a round at level 10");
PlayerPrefs.SetInt("CurrentLevel", 10);
EndGameCanvas end = scene.endGame;
// Coins and stars are read before each state, so each print shows only what that state added; the
// scores count is FB.calls.Count, which adds up over all three states.
foreach (GameState state in new[] { GameState.WIN, GameState.LOSE, GameState.PAUSE })
{
    int coins = PlayerPrefs.GetInt("YourCoins");
    int stars = PlayerPrefs.GetInt("YourStar");
    level.gameState = state;
    end.gameObject.SetActive(true);
    Console.WriteLine("   " + end.txtStateGame.text + ": coins +" + (PlayerPrefs.GetInt("YourCoins") - coins) + ", stars +" + (PlayerPrefs.GetInt("YourStar") - stars)
        + ", scores posted " + Facebook.Unity.FB.calls.Count + ", pointer hand " + end.Hand.activeSelf + "; shown: next level " + end.objNextLevel.activeSelf
        + ", play again " + end.objPlayAgain.activeSelf + ", main menu " + end.objMainMenu.activeSelf + ", resume " + end.objResume.activeSelf);
    // Hiding the canvas and the hand lets the next state switch them on afresh.
    end.gameObject.SetActive(false);
    end.Hand.SetActive(false);
}

Console.WriteLine("Bonus coins for an ad");
GoogleMobileAdsDemoScript ads = data.adsMob;
scene.bonusCoins.gameObject.SetActive(true);
int before = PlayerPrefs.GetInt("YourCoins");
Console.WriteLine("   button usable: " + scene.bonusCoins.GetComponent<Button>().interactable);
scene.bonusCoins.ClickWatchAds();
Console.WriteLine("   watched: coins +" + (PlayerPrefs.GetInt("YourCoins") - before) + ", animation " + scene.bonusCoins.GetComponent<Animator>().playing);

Console.WriteLine("Interstitial ads");
// Kept so that, after ShowAdsmob, the shown ad can be compared with the one held now.
GoogleMobileAds.Api.InterstitialAd shown = ads.interstitial;
ads.ShowAdsmob();
Console.WriteLine("   ShowAdsmob: shown ad still loaded " + shown.IsLoaded() + ", new ad requested and loaded " + (ads.interstitial != shown && ads.interstitial.IsLoaded()));
int timed = 0;
for (int i = 0; i < 10; i++)
{
    shown = ads.interstitial;
    scene.Run(180f);
    timed += shown.IsLoaded() ? 0 : 1;
}
Console.WriteLine("   every 180 s: shown " + timed + " times in 10");

// purchases fills only through CompletePurchase, which nothing here calls.
Console.WriteLine("In-app purchase check: a processor is registered on each ad; purchases paid without a test's call: "
    + (ads.interstitial.purchases.Count + ads.interstitial1.purchases.Count));
