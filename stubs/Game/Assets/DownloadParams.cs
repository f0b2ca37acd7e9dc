// Stand-in for the game's asset and download system (not the real one): what one patch archive download needs.
using System;
using Cute;

namespace UniSDK
{
    public class DownloadParams
    {
        public string mUrl;
        public string mSavePath;
        public long mFileSize;
        public string mMd5;
        public Action<long> mOnStart;
        public Action<long> mOnProgress;
        public Action<Code, long, string, int> mOnFinish;
        public AssetHandle mAssetsHanlder;

        public DownloadParams(string url, string savePath, long fileSize, string md5, Action<long> onStart, Action<long> onProgress, Action<Code, long, string, int> onFinish)
        {
            mUrl = url;
            mSavePath = savePath;
            mFileSize = fileSize;
            mMd5 = md5;
            mOnStart = onStart;
            mOnProgress = onProgress;
            mOnFinish = onFinish;
        }
    }
}
