/// <summary>Kinds of a class character's faces, emotions and motions.</summary>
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
}
