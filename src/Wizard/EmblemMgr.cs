using System;
using Cute;

namespace Wizard
{
	/// <summary>Emblem pictures: puts an emblem's texture on a widget.</summary>
	public class EmblemMgr
	{
		public void SetEmblemTextureOrMaterial(UITexture texture, long emblemId, PlayerStaticData.EmblemTexSize size, Action onFinish)
		{
			texture.mainTexture = Toolbox.ResourcesManager.LoadObject<UnityEngine.Texture>(Toolbox.ResourcesManager.GetAssetTypePath(emblemId.ToString(), ResourcesManager.AssetLoadPathType.Emblem_M, true), true, false);
			texture.material = null;
			if (onFinish != null) {
				onFinish();
			}
		}
	}
}
