using System;
using System.Collections.Generic;

/// <summary>Timers a screen updates once a frame, such as a pack's sale countdown.</summary>
public class TimerMgr
{
	private readonly List<Action> _timers = new List<Action>();

	public void Add(Action onUpdate)
	{
		_timers.Add(onUpdate);
	}

	public void Update()
	{
		foreach (Action timer in _timers.ToArray()) {
			timer();
		}
	}

	public void Dispose()
	{
		_timers.Clear();
	}
}
