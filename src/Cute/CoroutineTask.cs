namespace Cute
{
	/// <summary>A coroutine run as a task: whether it waits a frame before it may be cancelled, and what it does when it ends.</summary>
	public class CoroutineTask
	{
		public enum VBlankCancel
		{
			None,
		}

		public enum EndBehaviour
		{
			None,
		}
	}
}
