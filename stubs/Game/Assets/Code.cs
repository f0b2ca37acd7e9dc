// Stand-in for the game's asset and download system (not the real one): the results a patch download and unzip end with.
namespace UniSDK
{
    public enum Code
    {
        UnZipSucess = 0,
        InvalidParams = 1,
        CreateFolderError = 2,
        SpaceNotEnough = 3,
        Cancel = 4,
        UnknownError = 5,
        DownloadZipManifsetError = 100,
        // 101 to 107: the transfer itself failed.
        LinkError = 101,
        TimeOut = 102,
        ReadContentTimeout = 103,
        RedirectError = 104,
        SizeError = 105,
        MD5Error = 106,
        WriteFileError = 201,
        UnZipFail = 301,
        UnZipHanlderError = 302,
        UnZipFileNameError = 303,
        UnZipOpenFileError = 304,
        UnZipFileDataError = 305,
        UnZipFileStreamError = 306,
    }
}
