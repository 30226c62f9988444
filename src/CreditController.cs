/*
 * Closes the credits panel: plays click and menu-in sounds, reopens the settings canvas, then
 * hides itself.
 */
using UnityEngine;

public class CreditController : MonoBehaviour
{

    public GameObject canvasSetting;

    public void ClosePanel()
    {
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.buttonClick);
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.canvasMenuIn);
        canvasSetting.SetActive(true);
        gameObject.SetActive(false);
    }
}
