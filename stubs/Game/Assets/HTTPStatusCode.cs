// Stand-in for the game's asset and download system (not the real one): the HTTP status codes the download checks.
namespace UniSDK
{
    public enum HTTPStatusCode
    {
        _200_OK = 200,
        _301_Moved_Permanently = 301,
        _302_Temporary_Redirect = 302,
    }
}
