// Stand-in for the game's asset and download system (not the real one): one asset of the manifest, its hashes, size and addresses.
using System;
using System.IO;
using System.Security.Cryptography;

namespace Cute
{
    public class AssetHandle
    {
        public enum AssetType
        {
            AssetBundle,
            Manifest,
            Sound,
            Movie,
            TemporarySound,
        }

        const int FlagPreDownload = 1;
        const int FlagTutorial = 2;
        const int FlagSmallResource = 4;

        public string filename;
        public string curManifestDataHash;
        public string curPatchManifestName;
        public long fileSize;
        public AssetType assetType;
        public bool isPreDownload;
        public bool isTutorialDownload;
        public bool isSmallResource;

        string m_DataHash;
        bool m_IsChecked;

        // xDataHash is the local file's hash when known ("" to read it from the file); xFlags is the sum of 1 pre-download, 2 tutorial, 4 small resource.
        public AssetHandle(string xFileName, string xManifestHash, string xDataHash, string xFileSize, string xPatchManifestName, string xFlags)
        {
            filename = xFileName ?? "";
            curManifestDataHash = xManifestHash ?? "";
            curPatchManifestName = xPatchManifestName ?? "";
            long size;
            if (long.TryParse(xFileSize, out size)) fileSize = size;
            int flags;
            int.TryParse(xFlags, out flags);
            isPreDownload = (flags & FlagPreDownload) != 0;
            isTutorialDownload = (flags & FlagTutorial) != 0;
            isSmallResource = (flags & FlagSmallResource) != 0;
            assetType = TypeOf(filename);
            if (!string.IsNullOrEmpty(xDataHash))
            {
                m_DataHash = xDataHash;
                m_IsChecked = true;
            }
        }

        static AssetType TypeOf(string name)
        {
            if (name.EndsWith("manifest", StringComparison.OrdinalIgnoreCase)) return AssetType.Manifest;
            if (name.StartsWith("v/t/")) return AssetType.TemporarySound;
            if (name.EndsWith(".acb") || name.EndsWith(".awb")) return AssetType.Sound;
            if (name.EndsWith(".usm")) return AssetType.Movie;
            return AssetType.AssetBundle;
        }

        // MD5 of the local file ("" when it is missing), read once until ResetCheckAssetHanldeFlag.
        public string dataHash
        {
            get
            {
                if (!m_IsChecked)
                {
                    m_DataHash = File.Exists(LocalPath) ? FileMd5(LocalPath) : "";
                    m_IsChecked = true;
                }
                return m_DataHash;
            }
        }

        public string AssetName => filename;

        /// <summary>The size the manifest gives.</summary>
        public long manifestDataSize => fileSize;

        public string LocalPath => AssetManager.AssetFileDirectory + "/" + filename;

        internal static string FileMd5(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return Convert.ToHexStringLower(MD5.HashData(stream));
            }
        }

        public bool IsManifests()
        {
            return assetType == AssetType.Manifest;
        }

        // True when the asset must be fetched: its local file is missing or differs from the manifest. A small-resource client needs only small-resource assets.
        public bool isReDownloadAsset(bool xIsNormalResource)
        {
            if (!xIsNormalResource && !isSmallResource) return false;
            string local = dataHash;
            return local.Length == 0 || (curManifestDataHash.Length > 0 && !local.Equals(curManifestDataHash, StringComparison.OrdinalIgnoreCase));
        }

        // Forgets the local hash, so the asset counts as not downloaded.
        public void ResetDataHash()
        {
            m_DataHash = "";
            m_IsChecked = true;
        }

        // The local file is read again the next time its hash is asked for.
        public void ResetCheckAssetHanldeFlag()
        {
            m_IsChecked = false;
        }

        public string BuildURL()
        {
            return AssetManager.ResourceServerUrl + "a/" + filename;
        }

        public string BuildZipURL()
        {
            return AssetManager.ResourceServerUrl + "zip/" + filename;
        }

        // The archive's local path without extension; the download adds ".v{hash}.zip".
        public string BuildZipLocalPath()
        {
            string name = filename;
            int dot = name.IndexOf('.');
            return AssetManager.ZipFileDirectory + "/" + (dot > 0 ? name.Substring(0, dot) : name);
        }
    }
}
