// Stand-in for the game's battle engine (not the real engine): modifiers of a card's attack and life.
public interface ICardOffenseModifier
{
	int Modify(int offense);
}

public interface ICardLifeModifier
{
	int Modify(int life);
}

public class CardOffenseAddModifier : ICardOffenseModifier
{
	private readonly int _add;
	public CardOffenseAddModifier(int add) { _add = add; }
	public int Modify(int offense) { return offense + _add; }
}

public class CardLifeAddModifier : ICardLifeModifier
{
	private readonly int _add;
	public CardLifeAddModifier(int add) { _add = add; }
	public int Modify(int life) { return life + _add; }
}
