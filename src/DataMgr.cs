using System.Collections.Generic;
using Wizard;

/// <summary>The game's data for the coming battle: its kind and the recovery data.</summary>
public class DataMgr
{
	public enum BattleType
	{
		None,
		Story,
		RankBattle,
		FreeBattle,
		RoomBattle,
		RoomTwoPick,
		ColosseumNormal,
		ColosseumHof,
		TwoPick,
		Practice,
		TwoPickBackdraft,
		Competition,
		ColosseumTwoPick,
		ColosseumWindFall,
	}

	public BattleType m_BattleType;

	private object m_RecoveryData;

	/// <summary>The decks the game recommends, by deck id.</summary>
	public Dictionary<int, DeckData> m_RecommendDeckDataDict = new Dictionary<int, DeckData>();

	private int m_SelectDeckId;

	private Format m_SelectDeckFormat = Format.Rotation;

	/// <summary>The classes 1 to 8 by id.</summary>
	public const int CLASS_NUM = 8;

	private readonly Dictionary<int, ClassCharaPrm> m_ClassPrmDictionary = new Dictionary<int, ClassCharaPrm>();

	/// <summary>Each class's figures by class id, 1 to CLASS_NUM.</summary>
	public IDictionary<int, ClassCharaPrm> GetClassPrmDictionary()
	{
		if (m_ClassPrmDictionary.Count == 0) {
			for (int i = 1; i <= CLASS_NUM; i++) {
				m_ClassPrmDictionary[i] = new ClassCharaPrm(i);
			}
		}
		return m_ClassPrmDictionary;
	}

	/// <summary>Starts the deck data anew.</summary>
	public void Load()
	{
		m_RecoveryData = null;
	}

	/// <summary>Cards the player got for the first time and has not looked at yet.</summary>
	public HashSet<int> NewCardIds = new HashSet<int>();

	public bool IsNewCard(int cardId)
	{
		return NewCardIds.Contains(cardId);
	}

	/// <summary>The sub class id that stands for no sub class.</summary>
	public const int NO_SUB_CLASS = 10;

	/// <summary>The classes of both sides in the coming battle.</summary>
	public int m_PlayerClassId;
	public int m_PlayerSubClassId = NO_SUB_CLASS;
	public int m_EnemySubClassId = NO_SUB_CLASS;

	public int GetPlayerClassId() { return m_PlayerClassId; }
	public int GetPlayerSubClassId() { return m_PlayerSubClassId; }
	/// <summary>The enemy's class: a story battle's from the story, any other's from its leader.</summary>
	public int GetEnemyClassId() { return m_BattleType == BattleType.Story ? StoryEnemyClassId : EnemyClassId; }
	public int GetEnemySubClassId() { return m_EnemySubClassId; }

	/// <summary>The class's name, from the system text "Clan_" and its id.</summary>
	public string GetClanNameByKey(int clanId)
	{
		return SystemText.Get("Clan_" + clanId);
	}

	/// <summary>The class character that wears the skin, or null.</summary>
	public ClassCharacterMasterData GetCharaPrmBySkinId(int skinId)
	{
		return Data.Master.ClassCharacterList.Find(x => x.skin_id == skinId);
	}

	/// <summary>The emotions a skin has, with their motions; none for an unknown skin.</summary>
	public Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData> GetEmotionDataBySkinId(string skinId)
	{
		Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData> dic;
		return Data.Master.SkinEmotionDic.TryGetValue(skinId, out dic) ? dic : new Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData>();
	}

	/// <summary>The format of the deck the player picked last.</summary>
	public Format GetSelectDeckFormat()
	{
		return m_SelectDeckFormat;
	}

	/// <summary>Remembers the deck picked for the coming battle.</summary>
	public void SetSelectDeck(Format format, int deckId)
	{
		m_SelectDeckFormat = format;
		m_SelectDeckId = deckId;
	}

	public int GetSelectDeckId()
	{
		return m_SelectDeckId;
	}

	/// <summary>The deck chosen last for a battle, as the deck choice gave it; null before any.</summary>
	public DeckData SelectDeckData { get; set; }

	public void SetRecoveryData(object recoveryData)
	{
		m_RecoveryData = recoveryData;
	}

	/// <summary>The deck list as the deck info API last gave it.</summary>
	public DeckGroupListData CurrentDeckListParamData { get; set; }

	public int EnemyCharaId { get; private set; }

	/// <summary>The difficulty of the coming practice battle.</summary>
	public int PracticeDifficultyDegreeId { get; set; }

	/// <summary>The class the enemy leader stands for.</summary>
	public int EnemyClassId { get; private set; }

	/// <summary>The leaders, emotions and sleeves of the coming battle.</summary>
	public int PlayerCharaId { get; private set; }
	public string PlayerEmotionId { get; private set; }
	public string EnemyEmotionId { get; private set; }
	public long PlayerSleeveId { get; private set; }
	public long EnemySleeveId { get; private set; }
	/// <summary>The class, AI, field and BGM of a story battle's enemy.</summary>
	public int StoryEnemyClassId;
	public int StoryEnemyAiId { get; private set; }
	public int SoroPlay3DFieldId { get; private set; }
	public string StoryBgmId { get; private set; }

	/// <summary>The AI decks read from the shipped AI data.</summary>
	public AIDataLibrary m_AIDataLibrary = new AIDataLibrary();

	/// <summary>Ids of the cards under maintenance, as the server sent them.</summary>
	public System.Collections.Generic.List<int> MaintenanceCardIdList = new System.Collections.Generic.List<int>();

	public ClassCharacterMasterData GetCharaPrmByCharaId(int charaId)
	{
		return Data.Master.ClassCharacterList.Find(x => x.chara_id == charaId);
	}

	/// <summary>The class's own leader (the first of the class in the master).</summary>
	public ClassCharacterMasterData GetCharaPrmByClassId(int classId, bool isDefault = false)
	{
		return Data.Master.ClassCharacterList.Find(x => x.class_id == classId);
	}

	public bool IsMaintenanceCard(int cardId)
	{
		return MaintenanceCardIdList.Contains(cardId);
	}

	public void SetPlayerCharaId(int charaId)
	{
		PlayerCharaId = charaId;
	}

	public void SetEnemyCharaId(int charaId)
	{
		EnemyCharaId = charaId;
	}

	public void SetPlayerEmotionId(string emotionId)
	{
		PlayerEmotionId = emotionId;
	}

	public void SetEnemyEmotionId(string emotionId)
	{
		EnemyEmotionId = emotionId;
	}

	public void SetPlayerSleeveId(long sleeveId)
	{
		PlayerSleeveId = sleeveId;
	}

	public void SetEnemySleeveId(long sleeveId)
	{
		EnemySleeveId = sleeveId;
	}

	/// <summary>The story enemy's class and AI setting, whose deck the enemy plays.</summary>
	public void SetStoryAILogicAndDeckData(int enemyClassId, int enemyAiId)
	{
		StoryEnemyClassId = enemyClassId;
		StoryEnemyAiId = enemyAiId;
	}

	/// <summary>Reads the enemy's class character for the set enemy leader.</summary>
	public void LoadEnemyClassData()
	{
		ClassCharacterMasterData enemy = GetCharaPrmByCharaId(EnemyCharaId);
		if (enemy != null) {
			EnemyClassId = enemy.class_id;
		}
	}

	public void SetSoroPlay3DFieldID(int fieldId)
	{
		SoroPlay3DFieldId = fieldId;
	}

	public void SetStoryBgmID(string bgmId)
	{
		StoryBgmId = bgmId;
	}

	/// <summary>True when the story battle's result screen was skipped: the scenario after it shows the rewards.</summary>
	public bool SkipStorySpecialBatlleResult { get; private set; }

	public void ResetStorySpecialBattleResultSkipFlag()
	{
		SkipStorySpecialBatlleResult = false;
	}

	/// <summary>Drops the story battle's own enemy AI and field.</summary>
	public void ClearSpecialBattleSettingInfo()
	{
		StoryEnemyAiId = 0;
		SoroPlay3DFieldId = 0;
	}
}
