/// <summary>Base of the reply data classes that the server's JSON is read into.</summary>
public class HeaderData
{
}
