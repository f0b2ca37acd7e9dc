/// <summary>The project's object layers by number.</summary>
public enum Layer
{
	Default = 0,
	UI = 5,
	ForeGround11 = 11,
}
