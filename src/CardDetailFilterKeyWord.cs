/*
 * A toggleable keyword in a card-detail filter. Initialize shows the keyword and hooks the
 * toggle's change event, which plays an on or off sound only when the value differs from the
 * cached state, then calls OnValueChange. Reset and SetChecked update the cache before the toggle,
 * so the handler sees matching values and plays no sound.
 */
using System;
using Cute;
using UnityEngine;
using UnityEngine.UI;


public class CardDetailFilterKeyWord : MonoBehaviour
{
    [SerializeField] private UIToggle _toggle;
    [SerializeField] private UILabel _label;

    public bool IsEnableKeyWord
    {
        get { return _toggle.value; }
    }
    
    public string KeyWord { get; private set; }

    public Action OnValueChange { get; set; }

    private bool _checkedCache;

    private void Start()
    {
    }

    public void Reset()
    {
        _checkedCache = false;
        _toggle.value = false;
    }

    public void SetChecked()
    {
        _checkedCache = true;
        _toggle.value = true;
    }

    public void Initialize(string keyword)
    {
        EventDelegate.Add(_toggle.onChange, delegate
        {
            // A user click differs from the cache, so it updates the cache and plays a sound.
            if ( _toggle.value != _checkedCache )
            {
                _checkedCache = _toggle.value;
                GameMgr.GetIns().GetSoundMgr().PlaySe(_toggle.value ? Se.TYPE.SYS_FILTER_KEYWORD_ON : Se.TYPE.SYS_FILTER_KEYWORD_OFF);
            }
            this.OnValueChange.Call();
        });

        this._label.text = keyword;
        KeyWord = keyword;
    }
}
