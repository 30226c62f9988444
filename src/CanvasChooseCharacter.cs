/*
 * Drives the character-select carousel and buys or selects the character on the current page.
 * OnEnable loads six per-character prices from PlayerPrefs and opens the carousel on the saved
 * hero. Update polls the scroller's current page and refreshes the name and price labels when it
 * changes. ClickChooseCharacter charges that page's price from YourCoins, records the hero and
 * zeroes its price, then plays the exit animation. The isBackClick flag is shared by back and
 * purchase so only one exit animation starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasChooseCharacter : MonoBehaviour
{
    public string[] topNameCharacters;
    public string[] botNameCharacters;
    /// <summary>
    /// Filled fresh on each enable from keys PaysCharacter0 to PaysCharacter5; a purchase writes 0
    /// to the key, so that character costs nothing afterwards.
    /// </summary>
    private int[] coinsBuyCharacters;
    public Text txtTopName, txtBottomName, txtCoinsBuy;
    public ScrollSnapRectItem scr;
    private int oldPageSelect;
    private bool isBackClick;
    private Animator anim;
    public GameObject popUp;

    void OnEnable()
    {
        coinsBuyCharacters = new int[6];
        for(int i = 0; i < 6; i++)
        {
            coinsBuyCharacters[i] = PlayerPrefs.GetInt("PaysCharacter" + i);
        }
        anim = GetComponent<Animator>();
        // -1 differs from every valid array index, so the first Update always fills the labels.
        oldPageSelect = -1;
        // The carousel opens on the page of the hero stored under Hero.
        scr.startingPage = PlayerPrefs.GetInt("Hero");
        isBackClick = false;

    }

    void Update()
    {
        // The labels are rewritten only when the page changes. Each of the three arrays needs an
        // entry for every page index.
        if (oldPageSelect != scr._currentPage)
        {
            oldPageSelect = scr._currentPage;
            txtTopName.text = topNameCharacters[oldPageSelect];
            txtBottomName.text = botNameCharacters[oldPageSelect];
            txtCoinsBuy.text = coinsBuyCharacters[oldPageSelect] + "";
        }
    }

    public void BackClicked()
    {
        // Once the flag is set, further back or buy clicks do nothing until the canvas is enabled
        // again.
        if(!isBackClick)
        {
            FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.buttonClick);
            FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.canvasMenuOut);
            isBackClick = !isBackClick;
            anim.Play("CanvasChooseCharacterOut");
        }
    }

    public void SetActiveFalse()
    {
        // Hides the whole canvas; OnEnable resets its state on the next show.
        gameObject.SetActive(false);
    }

    public void ClickChooseCharacter()
    {
        // Page 2 is locked until CurrentLevel reaches 10; below that, info popup 5 opens and no
        // coins are checked.
        if(oldPageSelect == 2)
        {
            if(PlayerPrefs.GetInt("CurrentLevel") < 10)
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.showPopup);
                popUp.GetComponent<PopUpController>().ShowInfomationPopUp(5);
                popUp.SetActive(true);
            }
            else
            {
                // Example: 500 coins and a price of 300 leave 200, so the purchase goes through; a
                // price of 600 leaves -100 and popup 2 opens instead.
                int remainingCoins = PlayerPrefs.GetInt("YourCoins") - coinsBuyCharacters[oldPageSelect];
                if (remainingCoins >= 0)
                {
                    if (!isBackClick)
                    {
                        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.buyCashDone);
                        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.characterSelecteds[2]);
                        PlayerPrefs.SetInt("Hero", oldPageSelect);
                        // A zero price lets this character be chosen again later for free.
                        PlayerPrefs.SetInt("PaysCharacter" + oldPageSelect, 0);
                        isBackClick = !isBackClick;
                        PlayerPrefs.SetInt("YourCoins", remainingCoins);
                        // Save runs before the exit animation so the hero and coin balance persist
                        // even if the scene changes.
                        PlayerPrefs.Save();
                        anim.Play("CanvasChooseCharacterOut");
                    }
                }
                else
                {
                    FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.showPopup);
                    popUp.GetComponent<PopUpController>().ShowInfomationPopUp(2);
                    popUp.SetActive(true);
                }
            }
        }
        else
        {
            // Every other page follows the same charge-and-select steps, with the selection sound
            // taken from characterSelecteds at the page index.
            int remainingCoins = PlayerPrefs.GetInt("YourCoins") - coinsBuyCharacters[oldPageSelect];
            if (remainingCoins >= 0)
            {
                if (!isBackClick)
                {
                    FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.buyCashDone);
                    FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.characterSelecteds[oldPageSelect]);
                    PlayerPrefs.SetInt("Hero", oldPageSelect);
                    PlayerPrefs.SetInt("PaysCharacter" + oldPageSelect, 0);
                    isBackClick = !isBackClick;
                    PlayerPrefs.SetInt("YourCoins", remainingCoins);
                    PlayerPrefs.Save();
                    anim.Play("CanvasChooseCharacterOut");
                }
            }
            else
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.showPopup);
                popUp.GetComponent<PopUpController>().ShowInfomationPopUp(2);
                popUp.SetActive(true);
            }
        }

    }
}
