/*
 * A button that shows a keyword and passes that keyword to OnClick when clicked.
 */
using System;
using Cute;
using UnityEngine;
using UnityEngine.UI;

public class CardDetailFilterOffButton : MonoBehaviour
{
    [SerializeField] private UILabel _label;
    [SerializeField] private UIButton _button;
    [SerializeField] private UISprite _backGround;

    public Action<string> OnClick { get; set; }

    private string _keyword;

    // Use this for initialization
    private void Start()
    {
        EventDelegate.Add(this._button.onClick, delegate
        {
            this.OnClick.Call(this._keyword);
        });
    }

    public void Initialize(string text)
    {
        _keyword = text;
        this._label.text = text;
        this._label.InitializeFont();
        this._label.ProcessText();
        // Runs after the label text is processed, so the background anchors follow the new label
        // size.
        _backGround.ResetAndUpdateAnchors();
    }
}
