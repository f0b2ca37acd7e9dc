/*
 * Holds one labelled group of filter keyword toggles: each added keyword is moved under the
 * group's grid and tracked in AllKeyWord, and Reset forwards to each tracked keyword.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardDetailFilterCategory : MonoBehaviour
{
    [SerializeField]
    private UILabel _categoryName;
    [SerializeField]
    private UIGrid _grid;

    public List<CardDetailFilterKeyWord> AllKeyWord
    {
        get;
        private set;
    }

    private void Awake()
    {
        // Created in Awake, so AddChild and Reset rely on Awake having run before they are called.
        AllKeyWord = new List<CardDetailFilterKeyWord>();
    }

    public void Initialize(string name)
    {
        _categoryName.text = name;
    }

    public void Reset()
    {
        foreach (var keyword in AllKeyWord)
        {
            keyword.Reset();
        }
    }

    public void AddChild(CardDetailFilterKeyWord keyword)
    {
        keyword.transform.parent = _grid.transform;
        // Changing the parent keeps world scale, so the local scale is forced back to one to match
        // the grid.
        keyword.transform.localScale = Vector3.one;

        _grid.Reposition();

        AllKeyWord.Add(keyword);
    }
}
