/*
 * Each Call overload invokes its delegate with the given arguments only when the delegate is set,
 * so an unassigned callback field is skipped without a check at the call site.
 */
using System;

/// <summary>Null-safe calls of callbacks.</summary>
public static class DelegateExtensions
{
	public static void Call(this Action action)
	{
		// An extension method can be called on a null reference, so this test is what prevents the
		// NullReferenceException that invoking the delegate directly would throw.
		if (action != null) {
			action();
		}
	}

	/// <summary>The function's result, or the type's default for a null function.</summary>
	public static TResult Call<T, TResult>(this Func<T, TResult> func, T arg)
	{
		// For example, a null Func<string, int> gives 0.
		return func != null ? func(arg) : default(TResult);
	}

	public static void Call<T>(this Action<T> action, T arg)
	{
		if (action != null) {
			action(arg);
		}
	}

	public static void Call<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
	{
		if (action != null) {
			action(arg1, arg2);
		}
	}

	public static void Call<T1, T2, T3>(this Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
	{
		if (action != null) {
			action(arg1, arg2, arg3);
		}
	}

	public static void Call<T1, T2, T3, T4>(this Action<T1, T2, T3, T4> action, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
	{
		if (action != null) {
			action(arg1, arg2, arg3, arg4);
		}
	}
}
