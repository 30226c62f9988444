/*
 * On enable, plays menu-in and resets the child tutorial scroller to page 0 and its first text. On
 * disable, plays menu-out, hides the background child at LoadData.THIS.randomBackGround and
 * reopens the main play canvas.
 */
using UnityEngine;

public class HelpPanelController : MonoBehaviour
{
    public GameObject backGround;
    public GameObject mainCanvasPlay;

    void OnEnable()
    {
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.canvasMenuIn);
        ScrollSnapRect tutorial = GetComponentInChildren<ScrollSnapRect>();
        tutorial._currentPage = 0;
        tutorial.txtInformationTut.text= tutorial.stringInformations[0];
    }

    void OnDisable()
    {
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.canvasMenuOut);
        if(backGround != null)
        {
            // That index must be within backGround's child count.
            backGround.transform.GetChild(LoadData.THIS.randomBackGround).gameObject.SetActive(false);
        }
        mainCanvasPlay.SetActive(true);
    }
}
