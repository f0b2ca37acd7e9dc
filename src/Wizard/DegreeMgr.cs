/*
 * Loads a degree's texture at once, by a path built from the degree id, sets it on the widget,
 * then runs onFinish if given.
 */
using System;
using Cute;

namespace Wizard
{
	/// <summary>Degree (title) pictures: puts a degree's texture on a widget.</summary>
	public class DegreeMgr
	{
		public void SetDegreeTextureOrMaterial(UITexture texture, int degreeId, PlayerStaticData.DegreeTexSize size, Action onFinish)
		{
			texture.mainTexture = Toolbox.ResourcesManager.LoadObject<UnityEngine.Texture>(Toolbox.ResourcesManager.GetAssetTypePath(degreeId.ToString(), ResourcesManager.AssetLoadPathType.Degree, true), true, false);
			// Clearing the material leaves mainTexture as what the widget draws.
			texture.material = null;
			if (onFinish != null) {
				onFinish();
			}
		}
	}
}
