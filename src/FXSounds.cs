using UnityEngine;

/// <summary>
/// The game's sound board: one audio source and the clips the scripts play through it.
/// </summary>
public class FXSounds : MonoBehaviour
{
    public static FXSounds THIS;
    public AudioSource fxSound;
    public AudioClip buttonClick, canvasMenuIn, canvasMenuOut, showPopup, buyCashDone;
    public AudioClip iceDown, iceUp, poisionUp, poisonDown, shieldUp, shieldDown, healing, shieldHit;
    public AudioClip[] characterSelecteds;
    public AudioClip[] towerFloorHits;
    public AudioClip[] towerBreaks;

    void Awake()
    {
        THIS = this;
    }
}
