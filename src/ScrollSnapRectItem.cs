using UnityEngine;

/// <summary>
/// The hero pages, one child a page; it opens on startingPage.
/// </summary>
public class ScrollSnapRectItem : MonoBehaviour
{
    public int startingPage;
    public int _currentPage;

    void Start()
    {
        _currentPage = startingPage;
    }

    public void NextScreen()
    {
        if (_currentPage < transform.childCount - 1)
        {
            _currentPage++;
        }
    }

    public void PreviousScreen()
    {
        if (_currentPage > 0)
        {
            _currentPage--;
        }
    }
}
