/*
 * A running effect that can be updated, checked for removal and destroyed.
 */
namespace Wizard.Battle.View.Vfx
{
	public interface IEffectVfx
	{
		bool IsEffectEnd{ get; }
		void RemoveCheck();
        void DestroyEffect();
        void UpdateEffect();
    }
}
