/*
 * Moves the tutorial by one page and shows that page's text; ShowPage ignores a page outside the
 * text array, so paging past either end leaves page and text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The help panel's tutorial pages: paging shows each page's text.
/// </summary>
public class ScrollSnapRect : MonoBehaviour
{
    public int _currentPage;
    public Text txtInformationTut;
    public string[] stringInformations;

    public void NextScreen()
    {
        ShowPage(_currentPage + 1);
    }

    public void PreviousScreen()
    {
        ShowPage(_currentPage - 1);
    }

    private void ShowPage(int page)
    {
        if (page >= 0 && page < stringInformations.Length)
        {
            _currentPage = page;
            txtInformationTut.text = stringInformations[page];
        }
    }
}
