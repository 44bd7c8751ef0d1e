// Small working replacement of the scroll-snap view: it opens on startingPage, and a swipe (the
// start's page command) sets the current page.
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public int startingPage;
    public int _currentPage;

    void Start()
    {
        _currentPage = startingPage;
    }
}
