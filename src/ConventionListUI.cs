/*
 * Creates one ConventionListPlate per convention and relays a selection from any plate to
 * OnSelect, after which every plate fades out. With one or two conventions the plates go into
 * fixed layout slots; otherwise they go under the grid root, and the background shows only when
 * there are more than three.
 */
using Cute;
using System.Collections.Generic;
using UnityEngine;

public class ConventionListUI : UIBase
{
    private const int SCROLL_CONVENTION_COUNT = 3;

    [SerializeField]
    private ConventionListPlate _conventionItemOriginal;
    [SerializeField]
    private UIScrollView _scrollView;
    [SerializeField]
    private UIGrid _grid;
    [SerializeField]
    private GameObject _conventionListPlateRoot;
    [SerializeField]
    private GameObject _backGround;
    [SerializeField]
    private GameObject _layout1;
    [SerializeField]
    private GameObject[] _layout2;
    [SerializeField]
    private GameObject _scrollBar;

    /// <summary>
    /// Show appends to this list without clearing it, so every plate created so far fades on
    /// selection.
    /// </summary>
    private List<ConventionListPlate> _plateList = new List<ConventionListPlate>();

    public System.Action<ConventionInfo> OnSelect
    {
        get;
        set;
    }

    void Awake()
    {
        // The template is kept inactive; each copy is activated right after it is added.
        _conventionItemOriginal.gameObject.SetActive(false);
    }

    public void Show(ConventionList conventionList)
    {
        var list = conventionList.List;
        int n = 0;
        foreach (var convention in list)
        {
            GameObject root = _conventionListPlateRoot;
            // With two conventions n runs 0 then 1, placing them in _layout2[0] and _layout2[1];
            // with three or more every plate goes under _conventionListPlateRoot.
            switch (list.Count)
            {
                case 1:
                    root = _layout1;
                    break;
                case 2:
                    root = _layout2[n];
                    break;
            }
            n++;

            var obj = NGUITools.AddChild(root, _conventionItemOriginal.gameObject);

            obj.SetActive(true);

            var listPlate = obj.GetComponent<ConventionListPlate>();
            listPlate.Initialize(convention);
            listPlate.OnSelect = OnSelectConvention;
            _plateList.Add(listPlate);
        }

        // For example, four conventions show the background, while three do not.
        _backGround.SetActive(list.Count > SCROLL_CONVENTION_COUNT);

        _grid.Reposition();

        _scrollView.ResetPosition();
    }

    private void OnSelectConvention(ConventionInfo convention)
    {
        // Listeners are notified before the plates start fading out.
        OnSelect.Call(convention);

        // フェードアウトする
        foreach (var plate in _plateList)
        {
            plate.FadeOutHide();
        }
    }

    public void Hide()
    {
        _backGround.SetActive(false);
        _scrollBar.SetActive(false);
    }
}
