/// <summary>
/// プレイ回数の変化をサーバーに送る登録
/// </summary>
public class RegisterPlayCountChange
{
    public bool IsPlayer { get; private set; }
    public int AddCount { get; private set; }

    /// <summary>
    /// Both values are fixed here; the private setters leave no other way to change them.
    /// </summary>
    public RegisterPlayCountChange(bool isPlayer, int addCount)
    {
        IsPlayer = isPlayer;
        AddCount = addCount;
    }
}
