using System;

/// <summary>Null-safe calls of callbacks.</summary>
public static class DelegateExtensions
{
	public static void Call(this Action action)
	{
		if (action != null) {
			action();
		}
	}

	public static void Call<T>(this Action<T> action, T arg)
	{
		if (action != null) {
			action(arg);
		}
	}
}
