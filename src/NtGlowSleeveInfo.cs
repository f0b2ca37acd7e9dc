/// <summary>One sleeve of the sleeve ticket festival.</summary>
public class NtGlowSleeveInfo
{
}
