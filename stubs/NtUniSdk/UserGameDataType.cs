// Stand-in for the platform SDK's C# side (not the real SDK): kinds of player data reports.
namespace NtUniSdk.Unity3d
{
    public enum UserGameDataType
    {
        ENTERGAME = 1,
        CREATEROLE = 2,
        LEVELUP = 3,
    }
}
