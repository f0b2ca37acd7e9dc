using System;

namespace Cute
{
	/// <summary>Null-safe calls of callbacks, called as EventExtension.Call(callback, ...).</summary>
	public static class EventExtension
	{
		public static void Call(Action action)
		{
			action.Call();
		}

		public static void Call<T>(Action<T> action, T arg)
		{
			action.Call(arg);
		}
	}
}
