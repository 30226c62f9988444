using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data: the towers and their guns, the touch state of the store and the battle, the
/// tower sprites, the effect pools and the values saved on the first launch.
/// </summary>
public class LoadData : MonoBehaviour
{
    public static LoadData THIS;
    public GoogleMobileAdsDemoScript adsMob;
    public int randomBackGround;
    // Per tower; a tower's GameObject name is its index.
    public int[] gunTypes;
    public int[] towerTypes;
    public bool canTouchMultiple;
    public bool canTouchOnlyOne;
    public int numberTowerChooseInStore = -1;
    public GameObject[] towerPlayers;
    public List<int> listTowerPlayerChoosed = new List<int>();
    public Sprite[] towerSpriteNomals, towerSpriteHit1s, towerSpriteHit2s;
    // Effect prefabs: shots by kind, tower breaks by tower type, gun breaks by gun type.
    public GameObject[] effectShoots, breakEffects, gunBreakEffects;
    // Saved on the first launch: hero prices, health per tower type, level per gun type.
    public int[] startPaysCharacters = { 0, 1000, 2000, 3000, 4000, 5000 };
    public int[] startTowerHealths = { 1000, 1500, 2000 };
    public int[] startGunLevels = { 1, 1, 1, 1 };
    private readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    void Awake()
    {
        THIS = this;
        if (PlayerPrefs.GetInt("FirstGame") == 0)
        {
            // 1 through the player's first game; EndGameCanvas moves it on to 2.
            PlayerPrefs.SetInt("FirstGame", 1);
            SaveEach("PaysCharacter", startPaysCharacters);
            SaveEach("TowerHealth", startTowerHealths);
            SaveEach("GunLevel", startGunLevels);
            PlayerPrefs.SetInt("NumberTower", towerTypes.Length);
            PlayerPrefs.Save();
        }
    }

    private void SaveEach(string key, int[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            PlayerPrefs.SetInt(key + i, values[i]);
        }
    }

    public GameObject GetObjectPollingEffectShoot(int kind)
    {
        return GetFromPool(effectShoots[kind]);
    }

    public GameObject GetobjectPoolingBreakEffect(int towerType)
    {
        return GetFromPool(breakEffects[towerType]);
    }

    public GameObject GetGunBreakEffect(int gunType)
    {
        return GetFromPool(gunBreakEffects[gunType]);
    }

    // An inactive instance of the prefab; a new one is made and kept when none is free.
    private GameObject GetFromPool(GameObject prefab)
    {
        if (!pools.ContainsKey(prefab))
        {
            pools[prefab] = new List<GameObject>();
        }
        foreach (GameObject pooled in pools[prefab])
        {
            if (!pooled.activeSelf)
            {
                return pooled;
            }
        }
        GameObject created = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
        created.SetActive(false);
        pools[prefab].Add(created);
        return created;
    }
}
