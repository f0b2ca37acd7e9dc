/// <summary>Which share text config a share uses.</summary>
public enum NgShareConfigTextId
{
	GaCha,
	CardList,
}
