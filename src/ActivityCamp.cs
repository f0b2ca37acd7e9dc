/// <summary>The sides of the cheer event, as the server numbers them.</summary>
public enum ActivityCamp
{
	NOT_CHOOSE,
	LEFT,
	RIGHT,
}
