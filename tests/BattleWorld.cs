using System.Collections.Generic;
using UnityEngine;

/// <summary>A battle of the engine stand-in with the game's managers, for the battle view and UI.</summary>
public abstract class BattleWorld : TestWorld
{
    private static int _nextCardId = 800000;

    protected BattleManagerBase Mgr;
    protected BattlePlayer Me;
    protected BattleEnemy Foe;

    protected BattleWorld()
    {
        BuildGameManagers();
        BattleLogManager.Reset();
        Mgr = new SingleBattleMgr(null);
        Mgr.SetupBattlePlayers();
        Me = Mgr.BattlePlayer;
        Foe = Mgr.BattleEnemy;
    }

    protected static BattleCardBase Card(BattlePlayerBase player, List<BattleCardBase> zone, CardBasePrm.CharaType type = CardBasePrm.CharaType.UNIT, int cost = 3)
    {
        var prm = new Wizard.CardParameter { CardId = ++_nextCardId, BaseCardId = _nextCardId, Atk = 2, Life = 3, Cost = cost, CharType = type };
        CardBasePrm.Register(prm);
        var card = player.CreateNextIndexCard(prm.CardId);
        if (zone != null) zone.Add(card);
        return card;
    }

    /// <summary>A prefab whose children are named, each with the components given.</summary>
    protected static void Prefab(string path, params (string name, System.Type[] components)[] children)
    {
        Resources.RegisterPrefab(path, () =>
        {
            var root = new GameObject(path);
            foreach (var (name, components) in children)
            {
                var child = name == "" ? root : new GameObject(name);
                if (child != root) child.transform.SetParent(root.transform, false);
                foreach (var c in components) child.AddComponent(c);
            }
            return root;
        });
    }

    protected static System.Type[] With(params System.Type[] components) { return components; }
}
