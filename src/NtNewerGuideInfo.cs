/// <summary>One entry of the beginner's guide.</summary>
public class NtNewerGuideInfo
{
}
