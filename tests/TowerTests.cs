/*
 * Checks tower damage and effects: each bullet kind's damage, rocket smoke, broken sprites and
 * death, the shield, touch selection in store and battle, healing and shield items, ice and poison
 * over time and the gun's shot. Hits and touches go through GameScene's helpers, health starts
 * from the values the fresh install writes, and timed effects move on through scene.Run.
 */
using UnityEngine;
using Xunit;

public class TowerTests : SceneTest
{
    [Fact]
    public void EachBulletKindTakesItsDamage()
    {
        TowerPlayerController tower = scene.towers[2];
        Assert.Equal(PlayerPrefs.GetInt("TowerHealth2"), tower.currentHealth);
        // BulletKinds and dameEnemyGuns share their order, so entry k is the damage of kind k;
        // each bullet is deactivated on its hit.
        for (int k = 0; k < GameScene.BulletKinds.Length; k++)
        {
            int health = tower.currentHealth;
            Collider2D bullet = GameScene.Hit(tower, GameScene.BulletKinds[k]);
            Assert.Equal(health - scene.level.dameEnemyGuns[k], tower.currentHealth);
            Assert.False(bullet.gameObject.activeSelf);
        }
        Assert.Equal("FlickerTower", tower.GetComponent<Animation>().playing);
        // The four towers' health starts at 5500 in all and the shared text drops by the 293 taken
        // from tower 2.
        Assert.Equal(5500 - 293, int.Parse(scene.level.txtHealthPlayer.text));
    }

    [Fact]
    public void RocketSmokeGoesBackToItsRocket()
    {
        // The rocket starts with one child; by 0.6 seconds a smoke effect is attached as its
        // second.
        Collider2D rocket = GameScene.Hit(scene.towers[0], "Rocket");
        Assert.Equal(1, rocket.transform.childCount);
        scene.Run(0.6f);
        Assert.Equal(2, rocket.transform.childCount);
        Assert.NotNull(rocket.transform.GetChild(1).GetComponent<ControllerEffectSmoke>());
    }

    [Fact]
    public void SpriteBreaksUnderTwoThirdsAndOneThirdAndTheTowerDiesAtZero()
    {
        TowerPlayerController tower = scene.towers[0];
        SpriteRenderer sprite = tower.GetComponent<SpriteRenderer>();
        GameObject gunBreak = scene.data.GetGunBreakEffect(1);
        // From 1000, 666 left keeps the normal sprite and 665 breaks it; 333 keeps the first break
        // and 332 gives the second, so the limits are 666 and 333 in whole numbers.
        tower.TakeDame(334);
        Assert.Equal("TowerNormal0", sprite.sprite.name);
        tower.TakeDame(1);
        Assert.Equal("TowerHit10", sprite.sprite.name);
        tower.TakeDame(332);
        Assert.Equal("TowerHit10", sprite.sprite.name);
        tower.TakeDame(1);
        Assert.Equal("TowerHit20", sprite.sprite.name);
        // 1 left keeps the tower alive; the next point brings it to 0.
        tower.TakeDame(331);
        Assert.False(tower.isDead);

        // Death deactivates the tower, drops index 0 from the living list, shows its gun break
        // effect and restores the normal sprite.
        tower.TakeDame(1);
        Assert.True(tower.isDead);
        Assert.False(tower.gameObject.activeSelf);
        Assert.Equal(new[] { 1, 2, 3 }, scene.level.listPlayersLiving);
        Assert.True(gunBreak.activeSelf);
        Assert.Equal("TowerNormal0", sprite.sprite.name);
    }

    [Fact]
    public void ShieldBlocksEveryBullet()
    {
        TowerPlayerController tower = scene.towers[0];
        // With isShield set, no bullet kind takes any of the 1000.
        tower.isShield = true;
        foreach (string kind in GameScene.BulletKinds)
        {
            GameScene.Hit(tower, kind);
        }
        Assert.Equal(1000, tower.currentHealth);
    }

    [Fact]
    public void StoreLightsOneTowerAndBattleCollectsTouchedTowers()
    {
        TowerPlayerController[] towers = scene.towers;
        // In the store each touch moves the single light to the touched tower.
        GameScene.Touch(towers[0]);
        GameScene.Touch(towers[1]);
        Assert.Equal(1, scene.data.numberTowerChooseInStore);
        Assert.False(towers[0].lightChoose.activeSelf);
        Assert.True(towers[1].lightChoose.activeSelf);

        // With canTouchMultiple, touching tower 2 again adds no duplicate, so the list holds 2 and
        // 3 in touch order.
        scene.data.canTouchMultiple = true;
        GameScene.Touch(towers[2]);
        GameScene.Touch(towers[3]);
        GameScene.Touch(towers[2]);
        Assert.Equal(new[] { 2, 3 }, scene.data.listTowerPlayerChoosed);
        Assert.True(towers[3].lightChoose.activeSelf);
    }

    /// <summary>
    /// Puts the level in item mode with the given item and shows every item icon, so the asserts
    /// can see them hidden after use.
    /// </summary>
    private void PickItem(TypeItem item)
    {
        scene.data.canTouchMultiple = true;
        scene.level.useItemPower = true;
        scene.level.itemUsing = item;
        foreach (GameObject icon in scene.level.itemShows)
        {
            icon.SetActive(true);
        }
    }

    [Fact]
    public void HealingAddsGunLevelTimes50UpToTheMaximum()
    {
        TowerPlayerController tower = scene.towers[0];
        // GunLevel1 at 2 heals 2 × 50 = 100: 1000 − 150 + 100 = 950, and the shared text drops
        // from 5500 to 5450.
        PlayerPrefs.SetInt("GunLevel1", 2);
        tower.TakeDame(150);
        PickItem(TypeItem.HEALING);
        GameScene.Touch(tower);
        Assert.Equal(950, tower.currentHealth);
        Assert.Equal("5450", scene.level.txtHealthPlayer.text);
        // Using the item ends item mode, flags the power for reset, plays the icons' exit and
        // hides each icon.
        Assert.Equal(TypeItem.NONE, scene.level.itemUsing);
        Assert.False(scene.level.useItemPower);
        Assert.True(scene.level.resetUpPowerItem);
        Assert.Equal("ItemShowOut", scene.level.itemPowerAnim.playing);
        Assert.DoesNotContain(scene.level.itemShows, icon => icon.activeSelf);

        // A second heal would reach 1050 and is held at the 1000 maximum.
        PickItem(TypeItem.HEALING);
        GameScene.Touch(tower);
        Assert.Equal(1000, tower.currentHealth);
        Assert.Equal("5500", scene.level.txtHealthPlayer.text);
    }

    [Fact]
    public void ShieldItemBlocksHitsForSixSeconds()
    {
        // A shield item on tower 1 keeps a Canon hit off its 1500 at 5.5 seconds and is gone by
        // 6.5.
        TowerPlayerController tower = scene.towers[1];
        PickItem(TypeItem.SHIELD);
        GameScene.Touch(tower);
        Assert.Equal(TypeItem.NONE, scene.level.itemUsing);
        scene.Run(5.5f);
        GameScene.Hit(tower, "Canon");
        Assert.Equal(1500, tower.currentHealth);
        scene.Run(1f);
        Assert.False(tower.isShield);
    }

    [Fact]
    public void IceLastsSixSecondsAndPoisonTakes120()
    {
        TowerPlayerController tower = scene.towers[2];
        // Poison on tower 2 takes 30 by 2.1 seconds and 70 by 4.2; both effects hold at 5.5 and
        // have ended by 6.5, with 120 taken in all.
        tower.AttackByIce();
        tower.AttackByPoison();
        scene.Run(2.1f);
        Assert.Equal(1970, tower.currentHealth);
        scene.Run(2.1f);
        Assert.Equal(1930, tower.currentHealth);
        scene.Run(1.3f);
        Assert.True(tower.isAttackByIce && tower.isAttackByPoison);
        scene.Run(1f);
        Assert.False(tower.isAttackByIce || tower.isAttackByPoison);
        Assert.Equal(1880, tower.currentHealth);
    }

    [Fact]
    public void GunShootsOnceWhileTheRoundRuns()
    {
        TowerPlayerController tower = scene.towers[0];
        Animator gun = tower.animGun;
        // With isCanShoot set the gun plays Shoot1 once; the cleared playing stays null next
        // frame, and once the state is WIN a set flag fires nothing.
        tower.isCanShoot = true;
        scene.Run(GameScene.Step);
        Assert.Equal("Shoot1", gun.playing);
        gun.playing = null;
        scene.Run(GameScene.Step);
        Assert.Null(gun.playing);

        scene.level.gameState = GameState.WIN;
        tower.isCanShoot = true;
        scene.Run(GameScene.Step);
        Assert.Null(gun.playing);
    }
}
