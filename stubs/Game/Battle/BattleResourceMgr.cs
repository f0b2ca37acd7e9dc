// Stand-in for the game's battle engine (not the real engine): card art is a blank material, made once a card and form.
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.Resource
{
	public class BattleResourceMgr : IBattleResourceMgr
	{
		private readonly Dictionary<string, Material> _materials = new Dictionary<string, Material>();

		public VfxBase LoadCardImageMaterial(int cardId, bool isEvolve, bool isBattle)
		{
			return InstantVfx.Create(() => GetCardImageMaterial(cardId, isEvolve, isBattle));
		}

		public Material GetCardImageMaterial(int cardId, bool isEvolve, bool isBattle)
		{
			string key = cardId + (isEvolve ? "_evo" : "");
			Material material;
			if (!_materials.TryGetValue(key, out material))
			{
				material = new Material((Shader)null) { name = key };
				_materials[key] = material;
			}
			return material;
		}
	}
}
