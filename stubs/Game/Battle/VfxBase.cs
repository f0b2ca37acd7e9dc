// Stand-in for the game's battle engine (not the real engine): a visual step. Nothing is drawn;
// Play runs the step's work at once.
namespace Wizard.Battle.View.Vfx
{
	public class VfxBase
	{
		/// <summary>Set by steps that say when they have finished.</summary>
		public bool IsEnd { get; protected set; }

		public virtual void Play()
		{
		}
	}
}
