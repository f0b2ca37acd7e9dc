// Stand-in for the game's battle engine (not the real engine): the battle result screen.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result screen: a "BattleResult" object over the view with one label a reward ("name xN"),
/// closed by a tap on it. Nothing is drawn.
/// </summary>
public class BattleResultUIController
{
    readonly List<string> _rewardTexts = new List<string>();
    GameObject _screen;

    public bool IsClosed { get; private set; }

    public void AddReward(string name, int num)
    {
        _rewardTexts.Add(name + " x" + num);
    }

    public void Show()
    {
        _screen = new GameObject("BattleResult");
        _screen.transform.SetParent(UIManager.GetInstance().UIManagerRoot.transform, false);
        foreach (string text in _rewardTexts)
        {
            var label = new GameObject("Reward").AddComponent<UILabel>();
            label.transform.SetParent(_screen.transform, false);
            label.text = text;
        }
        UIEventListener.Get(_screen).onClick = go => Close();
    }

    void Close()
    {
        Object.Destroy(_screen);
        IsClosed = true;
    }
}
