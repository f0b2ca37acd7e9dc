// Stand-in for the game's battle engine (not the real engine): the battle scene's controller.
public class BattleControl : BattleController
{
}

public class BattleController
{
    /// <summary>The scene that the last BattleEnd asked to go to.</summary>
    public UIManager.ViewScene EndedTo { get; private set; }

    public void BattleEnd(UIManager.ViewScene nextScene, object param1, object param2, object param3 = null)
    {
        EndedTo = nextScene;
    }

    /// <summary>Ends a fast battle and runs onEnd.</summary>
    public void BattleEndOCFast(System.Action onEnd)
    {
        onEnd?.Invoke();
    }

    /// <summary>True once the battle running has been ended.</summary>
    public bool IsBattleEnded { get; private set; }

    /// <summary>Ends the battle running, over a frame, then calls back.</summary>
    public System.Collections.IEnumerator BattleEnd(System.Action callback)
    {
        yield return null;
        IsBattleEnded = true;
        if (callback != null) callback();
    }
}
