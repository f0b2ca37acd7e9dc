/// <summary>Ids of the common sound effects.</summary>
public static class SoundDefine
{
	public enum SE_ID
	{
		SE_CMN_NOTICE_PINK_YES_NO_YES,
		SE_CMN_NOTICE_PINK_YES_NO_NO,
	}
}
