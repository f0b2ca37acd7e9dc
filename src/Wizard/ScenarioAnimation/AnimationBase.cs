using UnityEngine;

namespace Wizard.ScenarioAnimation
{
	/// <summary>A scenario animation prefab's script: loads its resources when created, unloads them when destroyed, plays on command.</summary>
	public class AnimationBase : MonoBehaviour
	{
		public virtual void LoadResources()
		{
		}

		public virtual void UnloadResources()
		{
		}

		public virtual void Play()
		{
			gameObject.SetActive(true);
		}
	}
}
