namespace Wizard
{
	/// <summary>A card's life as a prediction expects it (0: the card leaves the board).</summary>
	public class LifeRecord
	{
		public int CurrentLife { get; set; }

		public LifeRecord( int life )
		{
			CurrentLife = life;
		}
	}
}
