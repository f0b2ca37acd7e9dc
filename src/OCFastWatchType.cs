/// <summary>How a fast competition battle is watched: as a normal viewer or as the competition's staff.</summary>
public enum OCFastWatchType
{
	NORMAL,
	ADMIN,
}
