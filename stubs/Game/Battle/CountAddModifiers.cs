// Stand-in for the game's battle engine (not the real engine): modifiers that add to the action
// counts that skybound art, super skybound art and union burst need.
namespace Ram2
{
	public class SkyboundArtCountAddModifier
	{
		public int Add { get; private set; }
		public SkyboundArtCountAddModifier(int add) { Add = add; }
	}

	public class SuperSkyboundArtCountAddModifier
	{
		public int Add { get; private set; }
		public SuperSkyboundArtCountAddModifier(int add) { Add = add; }
	}

	public class UnionBurstCountAddModifier
	{
		public int Add { get; private set; }
		public UnionBurstCountAddModifier(int add) { Add = add; }
	}
}
