using UnityEngine;

/// <summary>The page dots under a paged list: how many pages, and which one is shown (from 1).</summary>
public class UIPageIndicator : MonoBehaviour
{
	public int PageCount { get; private set; }
	public int CurrentPage { get; private set; }

	public void Init(int pageCount, int currentPage = 1)
	{
		PageCount = pageCount;
		CurrentPage = currentPage;
	}

	public void UpdateIndicator(int page)
	{
		CurrentPage = page;
	}
}
