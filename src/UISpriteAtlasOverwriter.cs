using UnityEngine;

/// <summary>Puts one atlas on the sprites under the target objects, so a screen can restyle shared parts.</summary>
public class UISpriteAtlasOverwriter : MonoBehaviour
{
	/// <summary>An object whose sprites get the atlas, with (isRecursive) or without its children.</summary>
	public class TargetObject
	{
		public GameObject Target { get; private set; }
		public bool IsRecursive { get; private set; }

		public TargetObject(GameObject target, bool isRecursive)
		{
			Target = target;
			IsRecursive = isRecursive;
		}
	}

	public void Init(UIAtlas atlas, TargetObject[] targets)
	{
		foreach (TargetObject target in targets) {
			if (target.Target == null) {
				continue;
			}
			UISprite[] sprites = target.IsRecursive ? target.Target.GetComponentsInChildren<UISprite>() : target.Target.GetComponents<UISprite>();
			foreach (UISprite sprite in sprites) {
				sprite.atlas = atlas;
			}
		}
	}
}
