/*
 * SceneState runs only its active StateBase component, and only once a BootSystem exists. Changes
 * requested with ChangeState take effect at the next update. The two state classes append each
 * call to the static Trail, which each test clears first, so the order of Exit, Enter and Exec can
 * be asserted.
 */
using System.Collections.Generic;
using Cute;
using UnityEngine;
using Xunit;

public class SceneStateTests : TestWorld
{
    /// <summary>
    /// Static so the state components write to it without a reference to the test; both tests share
    /// it.
    /// </summary>
    public static readonly List<string> Trail = new List<string>();

    public class FirstState : StateBase
    {
        public override void Enter(string before) { Trail.Add("enter1<" + before); }
        public override void Exec() { Trail.Add("exec1"); }
        public override void Exit(string next) { Trail.Add("exit1>" + next); }
    }

    public class SecondState : StateBase
    {
        public override void Enter(string before) { Trail.Add("enter2<" + before); }
        public override void Exec() { Trail.Add("exec2"); }
        public override void Exit(string next) { Trail.Add("exit2>" + next); }
    }

    [Fact]
    public void OnlyActiveStateRunsAndChangeTakesEffectNextUpdate()
    {
        Trail.Clear();
        new GameObject("BootSystem").AddComponent<BootSystem>();
        var go = new GameObject("StateMachine");
        var first = go.AddComponent<FirstState>();
        var second = go.AddComponent<SecondState>();
        var machine = go.AddComponent<SceneState>();
        // The active state is named by its type's full name.
        machine.ActiveState = typeof(FirstState).ToString();

        Engine.RunFrames(3);
        Assert.True(first.enabled);
        Assert.False(second.enabled);
        // The first change has the active state as both old and new, so it is exited and entered.
        Assert.Equal(new[] { "exit1>" + typeof(FirstState), "enter1<" + typeof(FirstState), "exec1" }, Trail);

        Trail.Clear();
        // The request leaves Trail empty until frames run; the exit then receives the new state's
        // name, the enter the old one, and enabled moves to the second state.
        machine.ChangeState(typeof(SecondState).ToString());
        Assert.Empty(Trail);
        Engine.RunFrames(2);

        Assert.Equal(new[] { "exit1>" + typeof(SecondState), "enter2<" + typeof(FirstState), "exec2" }, Trail);
        Assert.False(first.enabled);
        Assert.True(second.enabled);
    }

    [Fact]
    public void NothingRunsBeforeBootRegisters()
    {
        Trail.Clear();
        var go = new GameObject("StateMachine");
        go.AddComponent<FirstState>();
        var machine = go.AddComponent<SceneState>();
        // With no BootSystem the machine stays idle for all three frames.
        machine.ActiveState = typeof(FirstState).ToString();

        Engine.RunFrames(3);
        Assert.Empty(Trail);
    }
}
