using System;
using Cute;

namespace Wizard
{
	/// <summary>Emblem pictures: puts an emblem's texture on a widget.</summary>
	public class EmblemMgr
	{
		/// <summary>The emblems of the master data, by id.</summary>
		public System.Collections.Generic.Dictionary<long, Emblem> EmblemDic = new System.Collections.Generic.Dictionary<long, Emblem>();

		/// <summary>The emblem of id; an unknown id gives a plain emblem of that id.</summary>
		public Emblem Get(long id)
		{
			Emblem emblem;
			if (!EmblemDic.TryGetValue(id, out emblem)) {
				emblem = new Emblem { _id = id };
			}
			return emblem;
		}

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
