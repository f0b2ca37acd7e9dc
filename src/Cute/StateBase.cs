using UnityEngine;

namespace Cute
{
	/// <summary>A state driven by SceneState: entered, run each frame while active, exited.</summary>
	public abstract class StateBase : MonoBehaviour
	{
		public virtual void Enter(string beforeState)
		{
		}

		public virtual void Exec()
		{
		}

		public virtual void Exit(string nextState)
		{
		}
	}
}
