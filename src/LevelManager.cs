using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The running round: its state, the towers and their total health, the item powers and the damage
/// of the enemy bullets.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager THIS;
    public GameState gameState;
    public List<TowerPlayerController> listTowerPlayerControllers = new List<TowerPlayerController>();
    public List<int> listPlayersLiving = new List<int>();
    public bool useItemPower;
    public TypeItem itemUsing;
    public bool resetUpPowerItem;
    public Animator animPlayerCharacter;
    public Animator itemPowerAnim;
    public AudioClip[] playerAudioClips;
    // Damage of the enemy bullets: machine, canon, flame, rocket, laser, tesla, plasma.
    public int[] dameEnemyGuns = { 10, 50, 20, 80, 5, 8, 120 };
    public int numberShake;
    public Text txtHealthPlayer;
    public GameObject[] itemShows;
    private int healthPlayer;

    void Awake()
    {
        THIS = this;
    }

    void Start()
    {
        foreach (TowerPlayerController tower in listTowerPlayerControllers)
        {
            CaculatorHealthPlayer(-tower.maxHealth);
        }
    }

    /// <summary>
    /// Takes damage off the players' total health; a negative damage gives health back.
    /// </summary>
    public void CaculatorHealthPlayer(int damage)
    {
        healthPlayer -= damage;
        txtHealthPlayer.text = healthPlayer + "";
    }

    /// <summary>
    /// Hides the item icons shown since an item was picked.
    /// </summary>
    public void ResetDefaultItemShow()
    {
        foreach (GameObject item in itemShows)
        {
            item.SetActive(false);
        }
    }
}
