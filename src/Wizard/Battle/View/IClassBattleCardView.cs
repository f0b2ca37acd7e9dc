/*
 * Extends the battle card view with its class character, frame in and out transitions, and queries
 * on the currently playing motion clip.
 */
using Wizard.Battle.Player.ClassCharacter;

namespace Wizard.Battle.View
{
	public interface IClassBattleCardView
	: IBattleCardView
	{
		IClassCharacter ClassCharacter { get; }
		void StartOutFrame();
		void StartIntoFrame();
		float GetCurrentClipTime();
		bool GetCurrentClipIsName( ClassCharaPrm.MotionType motionType );
		void ClearSpineObject();
	}
}
