// Stand-in for the game's battle engine (not the real engine): what a reflection sends back and how.
public class ReflectionInfo
{
	public string Target { get; private set; }
	public string Type { get; private set; }

	public ReflectionInfo(string target, string type)
	{
		Target = target;
		Type = type;
	}
}
