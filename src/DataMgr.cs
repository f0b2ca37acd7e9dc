using Wizard;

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

	private Format m_SelectDeckFormat = Format.Rotation;

	/// <summary>Starts the deck data anew.</summary>
	public void Load()
	{
		m_RecoveryData = null;
	}

	/// <summary>The class character that wears the skin, or null.</summary>
	public ClassCharacterMasterData GetCharaPrmBySkinId(int skinId)
	{
		return Data.Master.ClassCharacterList.Find(x => x.skin_id == skinId);
	}

	/// <summary>The format of the deck the player picked last.</summary>
	public Format GetSelectDeckFormat()
	{
		return m_SelectDeckFormat;
	}

	public void SetRecoveryData(object recoveryData)
	{
		m_RecoveryData = recoveryData;
	}
}
