/*
 * Builds the keyword filter dialog and reports changes to the checked keywords. Create wraps an
 * instantiated prefab in a close-only dialog and hands it the saved selection and the dictionary
 * of keyword ids that exist. Start then adds one category per master category list, dropping
 * keywords whose id is absent from that dictionary and categories left empty, and checks keywords
 * found in the saved selection. Toggle changes only raise a flag once building has finished;
 * Update turns that flag into a fresh selection and invokes OnChange only when it differs as a set
 * from the last one.
 */
using Cute;
using static Wizard.Data;
using System.Collections.Generic;
using UnityEngine;

public class CardDetailFilterDialog : MonoBehaviour
{
    private const int DIALOG_PANEL_DEPTH = 15;

    [SerializeField]
    private CardDetailFilterCategory _categoryOriginal;
    [SerializeField]
    private CardDetailFilterKeyWord _keywordOriginal;
    [SerializeField]
    private FlexibleGrid _grid;
    [SerializeField]
    private UIButton _resetButton;

    private List<CardDetailFilterCategory> _allCategory = new List<CardDetailFilterCategory>();
    /// <summary>
    /// Last reported selection of keyword ids; null stands for nothing checked, matching what
    /// GetFilterList returns.
    /// </summary>
    private List<string> _saveList;
    private bool _initializeFinish;
    /// <summary>
    /// Set by keyword callbacks and consumed in Update, so several toggles in one frame lead to a
    /// single comparison.
    /// </summary>
    private bool _isChanged;
    /// <summary>
    /// Only its keys are read; when null, no keyword is filtered out.
    /// </summary>
    private Dictionary<string, bool> _existKeyWordDictionary;

    public System.Action OnChange
    {
        get;
        set;
    }

    public DialogBase Dialog
    {
        get;
        private set;
    }

    /// <summary>
    /// The fields are assigned in the same call as the instantiation, so they are in place before
    /// Start builds the categories.
    /// </summary>
    public static CardDetailFilterDialog Create(GameObject prefab, List<string> saveList, Dictionary<string, bool> existKeyWordDictionary)
    {
        DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
        dialog.SetSize(DialogBase.Size.M);
        dialog.SetTitleLabel(SystemText.Get("Card_0227"));
        dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
        dialog.SetPanelDepth(DIALOG_PANEL_DEPTH, false);

        GameObject obj = GameObject.Instantiate(prefab);
        dialog.SetObj(obj);

        CardDetailFilterDialog filter = obj.GetComponent<CardDetailFilterDialog>();
        filter.Dialog = dialog;
        filter._saveList = saveList;
        filter._existKeyWordDictionary = existKeyWordDictionary;

        return filter;
    }

    private bool IsCheckedInSaveList(string keyword)
    {
        // With no saved selection, every keyword starts unchecked.
        if (_saveList == null)
        {
            return false;
        }

        return _saveList.Contains(keyword);
    }

    private void Start()
    {
        _categoryOriginal.gameObject.SetActive(false);
        _keywordOriginal.gameObject.SetActive(false);

        foreach (string category in Wizard.Data.Master.CardFilterKeyWord.CategoryList)
        {
            AddCategory(Wizard.Data.SystemText.Get(category), Wizard.Data.Master.CardFilterKeyWord.GetCategory(category));
        }

        _grid.Reposition();

        UIEventListener.Get(_resetButton.gameObject).onClick = g => { OnClickResetButton(); };

        // Set last so that checks applied from the saved selection while building do not count as
        // user changes.
        _initializeFinish = true;
    }
    
    private void AddCategory(string categoryName, List<string> keyList)
    {
        List<string> keywordList = new List<string>();
        foreach (string masterKey in keyList)
        {
            // The indexer throws if a master key has no entry in BattleKeyWordTitleDic.
            string id = Wizard.Data.Master.BattleKeyWordTitleDic[masterKey];
            if (_existKeyWordDictionary == null || _existKeyWordDictionary.ContainsKey(id))
            {
                keywordList.Add(masterKey);
            }
        }

        // A category whose keywords were all filtered out gets no row at all.
        if (keywordList.Count == 0)
        {
            return;
        }

        CardDetailFilterCategory category = NGUITools.AddChild(_grid.gameObject, _categoryOriginal.gameObject).GetComponent<CardDetailFilterCategory>();
        _allCategory.Add(category);
        category.name = "category_" + categoryName;
        category.gameObject.SetActive(true);
        category.Initialize(categoryName);

        foreach (string masterKey in keywordList)
        {
            string id = Wizard.Data.Master.BattleKeyWordTitleDic[masterKey];
            CardDetailFilterKeyWord keyword = GameObject.Instantiate(_keywordOriginal.gameObject).GetComponent<CardDetailFilterKeyWord>();
            keyword.gameObject.SetActive(true);
            keyword.Initialize(id);
            keyword.OnValueChange = () =>
            {
                if (_initializeFinish)
                {
                    _isChanged = true;
                }
            };

            category.AddChild(keyword);

            // Checked after AddChild so the keyword is already tracked by its category;
            // _initializeFinish is still false here, so no change is flagged.
            if (IsCheckedInSaveList(id))
            {
                keyword.SetChecked();
            }
        }
    }

    private void Update()
    {
        if (_isChanged)
        {
            _isChanged = false;
            List<string> list = GetFilterList();
            // OnChange fires only on a real difference, e.g. checking and then unchecking the same
            // keyword before the next Update reports nothing.
            if (IsSameList(_saveList, list) == false)
            {
                _saveList = list;
                OnChange.Call();
            }
        }
    }

    private int GetListCount(List<string> list)
    {
        if (list == null)
        {
            return 0;
        }

        return list.Count;
    }

    /// <summary>
    /// Compares as sets, ignoring order: null and an empty list are equal, ["a","b"] equals
    /// ["b","a"], and because counts are compared first, ["a","a","b"] against ["a","b","b"] (both
    /// count 3, each element found in the other) also returns true.
    /// </summary>
    private bool IsSameList(List<string> list1, List<string> list2)
    {
        if (GetListCount(list1) == 0 && GetListCount(list2) == 0)
        {
            return true;
        }

        if (GetListCount(list1) != GetListCount(list2))
        {
            return false;
        }

        // Reaching here means both counts are equal and non-zero, so neither list is null.
        foreach (string keyword in list1)
        {
            if (list2.Contains(keyword) == false)
            {
                return false;
            }
        }

        foreach (string keyword in list2)
        {
            if (list1.Contains(keyword) == false)
            {
                return false;
            }
        }

        return true;
    }

    private void OnClickResetButton()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);

        // Only the toggles are reset here; any resulting notification goes through the keyword
        // callbacks and Update.
        foreach (CardDetailFilterCategory category in _allCategory)
        {
            category.Reset();
        }
    }
    
    /// <summary>
    /// Collects enabled keyword ids in category order, then keyword order; returns null rather than
    /// an empty list when none are enabled.
    /// </summary>
    public List<string> GetFilterList()
    {
        List<string> list = null;

        foreach (CardDetailFilterCategory category in _allCategory)
        {
            foreach (CardDetailFilterKeyWord keyword in category.AllKeyWord)
            {
                if (keyword.IsEnableKeyWord)
                {
                    if (list == null)
                    {
                        list = new List<string>();
                    }

                    list.Add(keyword.KeyWord);
                }
            }
        }

        return list;
    }
}
