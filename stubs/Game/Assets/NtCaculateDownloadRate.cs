// Stand-in for the game's asset and download system (not the real one): the download totals and progress shown while resources download.
using Cute;
using UnityEngine;

namespace TelreVan
{
    public static class NtCaculateDownloadRate
    {
        // The file being downloaded: its size and the bytes of it received so far.
        public static long mTotalSingleProgressCount;
        public static long mCurSingleProgressIndex;

        // Bytes of finished files since the last ResetDownloadInfo.
        public static long hasDownloadedBytes;

        static long s_TotalBytes;
        static long s_CurrentFileBytes;
        static float s_StartTime;
        static bool s_IsDirty;
        static bool s_IsUpdateFileProgress;

        public static void UpdateCurTime()
        {
            s_StartTime = Time.realtimeSinceStartup;
        }

        public static void SetDirtyFlag(bool flag)
        {
            s_IsDirty = flag;
        }

        public static void SetTotalBytes(long totalBytes)
        {
            s_TotalBytes = totalBytes;
            s_IsDirty = true;
        }

        public static void SetUpdateFileProgressFlag(bool flag)
        {
            s_IsUpdateFileProgress = flag;
        }

        public static void ResetDownloadInfo()
        {
            hasDownloadedBytes = 0;
            s_CurrentFileBytes = 0;
            ResetSigleProgressBar();
            s_IsDirty = true;
        }

        public static void ResetSigleProgressBar()
        {
            mTotalSingleProgressCount = 0;
            mCurSingleProgressIndex = 0;
        }

        // A file finished: its bytes move from the current file to the done total.
        public static void AddDonwloadBytes(long bytes)
        {
            hasDownloadedBytes += bytes;
            s_CurrentFileBytes = 0;
            s_IsDirty = true;
        }

        public static void UpdateCurrrenFileHasDownload(long bytes)
        {
            if (!s_IsUpdateFileProgress) return;
            s_CurrentFileBytes = bytes;
            s_IsDirty = true;
        }

        public static string GetFromatBytesStr(long bytes)
        {
            return AssetManager.GetSuffixByDigit(bytes);
        }
    }
}
