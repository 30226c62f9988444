/*
 * Builds, in one constructor, the objects the game's scripts expect to find and fills their
 * fields, then runs a first frame so they can start. After that, Run moves time on in steps of
 * Step, and the static Hit and Touch stand in for physics and input by sending a tower the
 * messages Unity would. The constructor first loads the "Begin" scene, which drops every object
 * left from before. Objects whose fields must be set before they are switched on are made hidden
 * first; LoadData and the towers are switched on here, while the canvases stay hidden for the
 * caller. A tower's index ties together LoadData's per-tower arrays, the tower's name and
 * LevelManager's lists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds the game's scene as Unity would from the scene file (data and ads, sounds,
/// the round, four towers and the canvases) and wires their fields. The example and the tests use it.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Seconds of game time per frame, so 0.1 gives ten frames a second.
    /// </summary>
    public const float Step = 0.1f;
    public readonly LoadData data;
    public readonly LevelManager level;
    /// <summary>
    /// Four towers; each per-tower array filled below has four entries to match.
    /// </summary>
    public readonly TowerPlayerController[] towers = new TowerPlayerController[4];
    public readonly CanvasChooseCharacter chooseCharacter;
    public readonly GameObject popUp;
    public readonly HelpPanelController help;
    public readonly CreditController credits;
    public readonly EndGameCanvas endGame;
    public readonly BonusCoins bonusCoins;

    public GameScene()
    {
        // Loading first drops the objects of any scene before, so a second GameScene starts empty
        // rather than beside the first.
        SceneManager.LoadScene("Begin");

        GameObject dataObject = Hidden("LoadData");
        data = dataObject.AddComponent<LoadData>();
        data.adsMob = dataObject.AddComponent<GoogleMobileAdsDemoScript>();
        // gunTypes[i] and towerTypes[i] belong to tower i; tower 3 shares tower type 0 with tower
        // 0 but has gun type 0.
        data.gunTypes = new[] { 1, 2, 3, 0 };
        data.towerTypes = new[] { 0, 1, 2, 0 };
        data.towerSpriteNomals = Sprites("TowerNormal");
        data.towerSpriteHit1s = Sprites("TowerHit1");
        data.towerSpriteHit2s = Sprites("TowerHit2");
        // The counts cover the ranges indexed: three break effects serve tower types 0 to 2, and
        // four gun breaks serve gun types 0 to 3.
        data.effectShoots = Prefabs("EffectShoot", 6);
        data.breakEffects = Prefabs("BreakEffect", 3);
        data.gunBreakEffects = Prefabs("GunBreak", 4);
        data.towerPlayers = new GameObject[towers.Length];
        // Switched on only after every field is set, since LoadData's Awake reads
        // towerTypes.Length to save NumberTower.
        dataObject.SetActive(true);

        GameObject soundObject = new GameObject("FXSounds");
        FXSounds sounds = soundObject.AddComponent<FXSounds>();
        sounds.fxSound = soundObject.AddComponent<AudioSource>();
        sounds.characterSelecteds = new AudioClip[6];
        sounds.towerFloorHits = new AudioClip[3];
        sounds.towerBreaks = new AudioClip[3];

        level = new GameObject("LevelManager").AddComponent<LevelManager>();
        level.animPlayerCharacter = new GameObject("Player").AddComponent<Animator>();
        level.itemPowerAnim = new GameObject("ItemShow").AddComponent<Animator>();
        level.playerAudioClips = new AudioClip[3];
        level.txtHealthPlayer = NewText("HealthPlayer");
        level.itemShows = new[] { new GameObject("ItemHealing"), new GameObject("ItemShield") };

        for (int i = 0; i < towers.Length; i++)
        {
            GameObject tower = Hidden(i + "");
            // The sprite index is the tower type, so it must stay under the three sprites Sprites
            // makes; tower 3 gets TowerNormal0, like tower 0.
            tower.AddComponent<SpriteRenderer>().sprite = data.towerSpriteNomals[data.towerTypes[i]];
            tower.AddComponent<Rigidbody2D>();
            tower.AddComponent<Animation>();
            towers[i] = tower.AddComponent<TowerPlayerController>();
            // Children 0 to 3 are the guns by type, 8 the selection light.
            towers[i].ObjectGun = new GameObject[4];
            for (int c = 0; c < 9; c++)
            {
                // Children 4 to 7 are plain parts (c = 5 gives Part5), and only the four guns get
                // an Animator.
                GameObject child = Child(tower, c < 4 ? "Gun" + c : c == 8 ? "Light" : "Part" + c);
                if (c < 4)
                {
                    child.AddComponent<Animator>();
                    towers[i].ObjectGun[c] = child;
                }
            }
            // GetChild(8) finds the light because children are added in loop order.
            tower.transform.GetChild(8).gameObject.SetActive(false);
            data.towerPlayers[i] = tower;
            level.listTowerPlayerControllers.Add(towers[i]);
            // The living list holds tower indexes 0 to 3, the same values as the tower names given
            // by Hidden(i + "").
            level.listPlayersLiving.Add(i);
            tower.SetActive(true);
        }

        popUp = Hidden("PopUp");
        PopUpController popUpController = popUp.AddComponent<PopUpController>();
        popUpController.txtInformation = popUp.AddComponent<Text>();
        // Only slots 2 and 5 hold text; the empty slots keep the array six long, so index 5 stays
        // in range.
        popUpController.informations = new[] { "", "", "Not enough coins", "", "", "Reach level 10 to unlock this hero" };

        GameObject heroCanvas = Hidden("CanvasChooseCharacter");
        heroCanvas.AddComponent<Animator>();
        chooseCharacter = heroCanvas.AddComponent<CanvasChooseCharacter>();
        chooseCharacter.topNameCharacters = new[] { "Rookie", "Gunner", "Ranger", "Sniper", "Major", "Commander" };
        chooseCharacter.botNameCharacters = new[] { "Free", "Fast hands", "Veteran", "Sharp eye", "Tough", "Leader" };
        chooseCharacter.txtTopName = NewText("TopName");
        chooseCharacter.txtBottomName = NewText("BottomName");
        chooseCharacter.txtCoinsBuy = NewText("CoinsBuy");
        chooseCharacter.popUp = popUp;
        GameObject pages = Child(heroCanvas, "Pages");
        chooseCharacter.scr = pages.AddComponent<ScrollSnapRectItem>();
        // Six pages, one per name above; ScrollSnapRectItem counts these children, so its
        // NextScreen stops at page 5.
        for (int p = 0; p < 6; p++)
        {
            Child(pages, "Hero" + p);
        }

        GameObject helpPanel = Hidden("HelpPanel");
        help = helpPanel.AddComponent<HelpPanelController>();
        ScrollSnapRect tutorial = Child(helpPanel, "Tutorial").AddComponent<ScrollSnapRect>();
        tutorial.txtInformationTut = NewText("InformationTut");
        tutorial.stringInformations = new[] { "Touch a tower to choose it", "Items heal or shield a tower", "Win rounds for coins and stars" };
        help.backGround = new GameObject("BackGround");
        // Three backgrounds, so data.randomBackGround, which picks the child to show, must be 0 to
        // 2.
        for (int b = 0; b < 3; b++)
        {
            Child(help.backGround, "BackGround" + b);
        }
        help.mainCanvasPlay = new GameObject("MainCanvasPlay");

        credits = new GameObject("CreditPanel").AddComponent<CreditController>();
        credits.canvasSetting = Hidden("CanvasSetting");

        GameObject endObject = Hidden("EndGameCanvas");
        endObject.AddComponent<Animator>();
        endGame = endObject.AddComponent<EndGameCanvas>();
        endGame.objNextLevel = HiddenButton("NextLevel");
        endGame.objPlayAgain = HiddenButton("PlayAgain");
        endGame.objMainMenu = HiddenButton("MainMenu");
        endGame.objShop = HiddenButton("Shop");
        endGame.objResume = HiddenButton("Resume");
        endGame.txtStateGame = NewText("StateGame");
        endGame.yourCoinsCollected = NewText("CoinsCollected");
        endGame.currentLeveltxt = NewText("CurrentLevel");
        endGame.stringStateGame = new[] { "You win", "You lose", "Paused" };
        endGame.objCoinsShow = Hidden("CoinsShow");
        endGame.sunShine = Hidden("SunShine");
        endGame.Hand = Hidden("Hand");
        endGame.canvasRateUs = Hidden("CanvasRateUs");
        endGame.showGift = Hidden("ShowGift");
        endGame.bonusCoins = HiddenButton("BonusCoins");
        // The bonus button starts unusable.
        endGame.bonusCoins.GetComponent<Button>().interactable = false;
        endGame.bonusCoins.AddComponent<Animator>();
        bonusCoins = endGame.bonusCoins.AddComponent<BonusCoins>();

        // One frame of Step seconds, so components get a first frame (and, as in Unity, their
        // Start) before the caller acts.
        Run(Step);
    }

    /// <summary>Runs frames until the given seconds have passed.</summary>
    public void Run(float seconds)
    {
        // The loop runs round(seconds / Step) frames, and the half-step margin absorbs float error
        // in passed: Run(0.2f) runs at 0 and 0.1 and stops at about 0.2, giving two frames. Run(0)
        // or a negative time runs none.
        for (float passed = 0; passed < seconds - Step / 2; passed += Step)
        {
            MonoBehaviour.RunFrame(Step);
        }
    }

    /// <summary>The seven enemy bullet kinds, as their tags end.</summary>
    public static readonly string[] BulletKinds = { "Machine", "Canon", "Flame", "Rocket", "Laser", "Tesla", "Plasma" };

    /// <summary>An enemy bullet of the kind hits the tower; its child 1 is a rocket's smoke trail.</summary>
    public static Collider2D Hit(TowerPlayerController tower, string kind)
    {
        // The tag names the kind, e.g. "EnemyBulletPlasma"; Body is added first so that Smoke is
        // child 1.
        GameObject bullet = new GameObject("Bullet") { tag = "EnemyBullet" + kind };
        Child(bullet, "Body");
        Child(bullet, "Smoke").AddComponent<ControllerEffectSmoke>();
        Collider2D collider = bullet.AddComponent<Collider2D>();
        // No physics runs, so the hit is delivered as the trigger message with the bullet's
        // collider.
        tower.gameObject.SendMessage("OnTriggerEnter2D", collider);
        return collider;
    }

    /// <summary>The player's finger moves onto the tower.</summary>
    public static void Touch(TowerPlayerController tower)
    {
        // Sends the message Unity sends when the pointer enters the tower's collider.
        tower.gameObject.SendMessage("OnMouseEnter");
    }

    private static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        // Inactive so that its fields can be filled before it is switched on.
        hidden.SetActive(false);
        return hidden;
    }

    private static GameObject HiddenButton(string name)
    {
        GameObject hidden = Hidden(name);
        hidden.AddComponent<Button>();
        return hidden;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Parenting makes the object count in childCount, GetChild and GetComponentInChildren.
        child.transform.parent = parent.transform;
        return child;
    }

    private static Text NewText(string name)
    {
        // Not parented: each text object stands alone and is reached only through the field it is
        // stored in.
        return new GameObject(name).AddComponent<Text>();
    }

    private static Sprite[] Sprites(string name)
    {
        // Three sprites named with an index: "TowerHit1" gives TowerHit10, TowerHit11 and
        // TowerHit12.
        return new[] { new Sprite { name = name + 0 }, new Sprite { name = name + 1 }, new Sprite { name = name + 2 } };
    }

    private static GameObject[] Prefabs(string name, int count)
    {
        GameObject[] prefabs = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // The path ends with the index, e.g. Prefabs/GunBreak3; the as cast gives null if Load
            // returns something other than a GameObject.
            prefabs[i] = Resources.Load("Prefabs/" + name + i) as GameObject;
        }
        return prefabs;
    }
}
