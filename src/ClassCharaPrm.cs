/// <summary>Kinds of a class character's faces, emotions and motions, and one class's figures for the player: its wins.</summary>
public class ClassCharaPrm
{
	/// <summary>The skins a class character's skeleton wears for each face.</summary>
	/// <summary>The class icon's sprite, e.g. "icon_class_02" for ROYAL.</summary>
	public static string GetIconSpriteName(CardBasePrm.ClanType clan)
	{
		return "icon_class_" + ((int)clan).ToString("00");
	}

	/// <summary>The class's name, from system text "Class_Name_NN".</summary>
	public static string GetNameText(CardBasePrm.ClanType clan)
	{
		return Wizard.SystemText.Get("Class_Name_" + ((int)clan).ToString("00"));
	}

	/// <summary>Gives a label the class's outline colour.</summary>
	public static void SetClassLabelSetting(UILabel label, CardBasePrm.ClanType clan)
	{
		label.effectColor = GetClassColor(clan);
	}

	private static UnityEngine.Color GetClassColor(CardBasePrm.ClanType clan)
	{
		switch (clan) {
		case CardBasePrm.ClanType.ROYAL: return new UnityEngine.Color(0.8f, 0.7f, 0.1f);
		case CardBasePrm.ClanType.WITCH: return new UnityEngine.Color(0.3f, 0.3f, 0.9f);
		case CardBasePrm.ClanType.DRAGON: return new UnityEngine.Color(0.9f, 0.5f, 0.1f);
		case CardBasePrm.ClanType.NECRO: return new UnityEngine.Color(0.6f, 0.2f, 0.8f);
		case CardBasePrm.ClanType.VAMPIRE: return new UnityEngine.Color(0.8f, 0.1f, 0.2f);
		case CardBasePrm.ClanType.BISHOP: return new UnityEngine.Color(0.9f, 0.9f, 0.7f);
		case CardBasePrm.ClanType.NEMESIS: return new UnityEngine.Color(0.2f, 0.6f, 0.9f);
		default: return UnityEngine.Color.black;
		}
	}

	public enum FaceType
	{
		skin_01,
		skin_02,
		skin_03,
		skin_04,
	}

	public enum EmotionType
	{
		NONE,
		GREETING,
		THANKS,
		IDLE,
		NULL,
		GREET,
		THANK,
		APOLOGY,
		PRAISE,
		SURPRISE,
		CONFUSE,
		WORRY,
		PROVOCATION,
		EVOLUTION_1,
		SELECT,
	}

	public enum MotionType
	{
		IDLE,
		DAMAGE,
		EVOLVE,
	}

	private int m_Win;

	public ClassCharaPrm(int classId)
	{
		ClassId = classId;
	}

	public int ClassId { get; private set; }

	public int GetClassCharaWin()
	{
		return m_Win;
	}

	public void SetClassCharaWin(int win)
	{
		m_Win = win;
	}
}
