/// <summary>The game's data for the coming battle: its kind and the recovery data.</summary>
public class DataMgr
{
	public enum BattleType
	{
		None,
		Story,
		RankBattle,
	}

	public BattleType m_BattleType;

	private object m_RecoveryData;

	/// <summary>Starts the deck data anew.</summary>
	public void Load()
	{
		m_RecoveryData = null;
	}

	public void SetRecoveryData(object recoveryData)
	{
		m_RecoveryData = recoveryData;
	}
}
