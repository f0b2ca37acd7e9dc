// Stands in for the battle engine's card (BattleCardBase): a card holds its id and numbers.
public class BattleCardBase
{
    public int CardId { get; set; }
    public int Index { get; set; }
    public bool IsUnit { get; set; }
    public bool IsField { get; set; }
}
