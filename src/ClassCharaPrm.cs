/// <summary>Kinds of a class character's faces, emotions and motions, and one class's figures for the player: its wins.</summary>
public class ClassCharaPrm
{
	/// <summary>The skins a class character's skeleton wears for each face.</summary>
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
