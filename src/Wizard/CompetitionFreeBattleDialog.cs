/*
 * Shows a free-battle explanation image: Init loads the named texture from the UI download asset
 * path through the resources manager.
 */
using UnityEngine;

namespace Wizard
{
	public class CompetitionFreeBattleDialog : MonoBehaviour
	{
		/// <summary>フリーバトルの解説用画像</summary> 
		[SerializeField]
		private UITexture _texture;

		/// <summary>
		/// フリーバトルの解説を行う用の解説広告
		/// </summary>
		/// <param name="textureName">読み込む画像の名前</param>
		public void Init(string textureName)
		{
			var resourcesManager = Cute.Toolbox.ResourcesManager;
			// If the loaded object is not a Texture, the as cast leaves mainTexture null.
			this._texture.mainTexture = resourcesManager.LoadObject(
				resourcesManager.GetAssetTypePath(textureName, Cute.ResourcesManager.AssetLoadPathType.UiDownLoad))
				as Texture;
		}
	}
}
