/*
 * Checks the values LoadData writes on a fresh install, and that a second LoadData, awoken at once
 * by AddComponent on an active object, leaves an already written value as it is.
 */
using UnityEngine;
using Xunit;

public class LoadDataTests : SceneTest
{
    [Fact]
    public void FirstLaunchWritesTheStartingValuesOnce()
    {
        Assert.Equal(1, PlayerPrefs.GetInt("FirstGame"));
        Assert.Equal(new[] { 0, 1000 }, new[] { PlayerPrefs.GetInt("PaysCharacter0"), PlayerPrefs.GetInt("PaysCharacter1") });
        Assert.Equal(1500, PlayerPrefs.GetInt("TowerHealth1"));
        Assert.Equal(1, PlayerPrefs.GetInt("GunLevel3"));
        Assert.Equal(4, PlayerPrefs.GetInt("NumberTower"));

        PlayerPrefs.SetInt("TowerHealth1", 5);
        new GameObject("LoadData").AddComponent<LoadData>();
        Assert.Equal(5, PlayerPrefs.GetInt("TowerHealth1"));
    }
}
