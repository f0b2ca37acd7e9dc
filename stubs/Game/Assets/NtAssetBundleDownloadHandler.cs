// Stand-in for the game's asset and download system (not the real one): the buffer that holds the
// bytes of the last asset downloaded, which the title clears once downloads are over.
namespace Cute
{
    public static class NtAssetBundleDownloadHandler
    {
        public static byte[] GlobleByteData;
    }
}
