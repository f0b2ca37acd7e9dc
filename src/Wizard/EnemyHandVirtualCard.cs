namespace Wizard
{
	/// <summary>A card the opponent took into its hand during the simulation, before the latest action: known to be there, not yet counted as drawn.</summary>
	public class EnemyHandVirtualCard : AIVirtualCard
	{
		public EnemyHandVirtualCard( BattleCardBase cardSource, AIVirtualField field ) : base( field, cardSource, false )
		{
			Attack = BaseAttack = cardSource.Atk;
			Life = MaxLife = BaseLife = cardSource.Life;
			Cost = BaseCost = cardSource.Cost;
		}
	}
}
