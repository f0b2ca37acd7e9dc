/// <summary>
/// ネットワーク対戦の定数
/// </summary>
public static partial class NetworkBattleDefine
{
    /// <summary>
    /// カードの場所
    /// </summary>
    public enum NetworkCardPlaceState
    {
        None,
        Deck,
        Hand,
        Field,
        Cemetery,
        Banish,
    }
}
