using System.Collections.Generic;
using System.Linq;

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

    /// <summary>A tap on a card's or the field's collider.</summary>
    protected void Tap(UnityEngine.GameObject root)
    {
        Mgr.TouchControl.Touch(new UnityEngine.RaycastHit { collider = root.transform.Find(root.name == "Field" ? "FieldCollider" : "Collider").GetComponent<UnityEngine.BoxCollider>() });
    }

    /// <summary>The player plays what it can and ends its turns until done holds.</summary>
    protected bool PlayUntil(BattleControl view, System.Func<bool> done)
    {
        return UnityEngine.Engine.RunUntil(() =>
        {
            if (done()) return true;
            if (Mgr.TurnPlayer != Me || Mgr.IsBattleEnd) return false;
            foreach (var hand in Me.HandCardList.Where(c => Mgr.CanPlay(c)).ToList())
            {
                Tap(hand.BattleCardView.GameObject);
                Tap(Me.Field);
            }
            view.TurnEndButton.SendMessage("OnClick");
            return false;
        }, 20000);
    }

    /// <summary>The game server stand-in the program talks to once StartServer made it.</summary>
    protected GameServer.GameServerStandIn Server;

    public override void Dispose()
    {
        Server?.Dispose();
        base.Dispose();
    }

    protected void StartServer()
    {
        Server = new GameServer.GameServerStandIn();
        Cute.CustomPreference.SetApplicationServerURL(Server.Url);
        new UnityEngine.GameObject("NetworkManager").AddComponent<Cute.NetworkManager>();
    }

    /// <summary>The battle scene opened as a practice battle does, the player leading class classId; the world's battle becomes its.</summary>
    protected BattleControl OpenBattle(int classId)
    {
        Wizard.Data.Master.ClassCharacterList.Clear();
        Wizard.Data.Master.ClassCharacterList.Add(new Wizard.ClassCharacterMasterData { chara_id = 11, class_id = classId, skin_id = 100, chara_name = "Arisa" });
        StartServer();
        LoadCardMaster();
        var dataMgr = GameMgr.GetIns().GetDataMgr();
        dataMgr.m_BattleType = DataMgr.BattleType.None;
        dataMgr.SetPlayerCharaId(11);
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle);
        Mgr = BattleManagerBase.GetIns();
        Me = Mgr.BattlePlayer;
        Foe = Mgr.BattleEnemy;
        return (BattleControl)UIManager.GetInstance().GetUiBaseOfCurrentScene();
    }
}
