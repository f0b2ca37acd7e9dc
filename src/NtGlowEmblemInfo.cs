/// <summary>One emblem of the emblem ticket festival.</summary>
public class NtGlowEmblemInfo
{
}
