// Stand-in for the game's battle engine (not the real engine): the battle's resource loader.
using UnityEngine;
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.Resource
{
	public interface IBattleResourceMgr
	{
		VfxBase LoadCardImageMaterial(int cardId, bool isEvolve, bool isBattle);
		Material GetCardImageMaterial(int cardId, bool isEvolve, bool isBattle);
	}
}
