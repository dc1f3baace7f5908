// Stand-in for the ScrollSnapRect paging scroll script (a page-snapping scroll view; no namespace, as shipped).
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnapRect : MonoBehaviour
{
	// Page shown when the view starts, and the page it rests on.
	public int startingPage = 0;
	public int _currentPage;

	void Start()
	{
		_currentPage = startingPage;
	}

	// The view's next/previous page buttons (or a swipe one page to the side); the pages are the
	// children of the scroll view's content.
	public void NextScreen()
	{
		ScrollRect scroll = GetComponent<ScrollRect>();
		if (scroll == null || scroll.content == null || _currentPage < scroll.content.childCount - 1)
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
