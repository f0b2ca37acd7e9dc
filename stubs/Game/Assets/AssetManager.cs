// Stand-in for the game's asset and download system (not the real one): the manifest is a dictionary of AssetHandle kept in memory, files live under Application.persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Cute
{
    public class AssetManager
    {
        // The manifest read by InitializeManifest: one asset a line, "name,hash,size,flags[,patch]" (flags: 1 pre-download, 2 tutorial, 4 small resource).
        public const string ManifestFileName = "manifest.csv";

        const string DefaultResourceServerUrl = "http://localhost:8081/";

        readonly Dictionary<string, AssetHandle> m_AssetHandles = new Dictionary<string, AssetHandle>();

        // The resource server: the environment variable RESOURCE_SERVER_URL, or the local default.
        public static string ResourceServerUrl
        {
            get
            {
                string url = Environment.GetEnvironmentVariable("RESOURCE_SERVER_URL");
                if (string.IsNullOrEmpty(url)) url = DefaultResourceServerUrl;
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        public static string AssetFileDirectory => Application.persistentDataPath + "/a";
        public static string ZipFileDirectory => Application.persistentDataPath + "/zip";
        public static string AssetBundleCacheDirectory => Application.temporaryCachePath + "/bundle";
        public static string ManifestPath => Application.persistentDataPath + "/" + ManifestFileName;

        public static string TemporaryVoiceDirectory => Application.persistentDataPath + "/tmp_voice";

        public bool IsBgDownload { get; private set; }

        // Unloads the bundle of an asset loaded before; assets are plain files here, so there is nothing held.
        /// <summary>Cancels the asset downloads started in the background; downloads here run to their end in their coroutine.</summary>
        public void CancelDownloadAsyncJob()
        {
        }

        public void UnloadAsset(string assetPath)
        {
        }

        // Deletes the voice files kept only for the time being (those of a story's temporary download).
        public void ClearTemporaryVoiceFile()
        {
            if (Directory.Exists(TemporaryVoiceDirectory)) Directory.Delete(TemporaryVoiceDirectory, true);
        }

        // Reads the manifest file if there is one (else the manifest stays empty), then calls back.
        public IEnumerator InitializeManifest(Action xCallback, bool xIsTutorial)
        {
            m_AssetHandles.Clear();
            if (File.Exists(ManifestPath))
            {
                foreach (string line in File.ReadAllLines(ManifestPath))
                {
                    if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                    string[] items = line.Split(',');
                    var handle = new AssetHandle(items[0].Trim(), Item(items, 1), "", Item(items, 2), Item(items, 4), Item(items, 3));
                    m_AssetHandles[handle.filename] = handle;
                }
            }
            yield return null;
            xCallback?.Invoke();
        }

        static string Item(string[] items, int index)
        {
            return items.Length > index ? items[index].Trim() : "";
        }

        /// <summary>The manifest's handle of name, or null when the manifest does not list it.</summary>
        public AssetHandle GetAssetHandle(string name, bool isNoLog = false)
        {
            AssetHandle handle;
            return m_AssetHandles.TryGetValue(name, out handle) ? handle : null;
        }

        /// <summary>A voice is temporary when the manifest lists it among the temporary voices (v/t/).</summary>
        public bool IsTemporaryVoice(string voiceName)
        {
            return m_AssetHandles.ContainsKey("v/t/" + voiceName + ".acb");
        }

        public Dictionary<string, AssetHandle> GetAssetHandelDict()
        {
            return m_AssetHandles;
        }

        // Bytes still to fetch for the pre-download assets.
        public long GetDownloadSize(bool xIsNormalResource)
        {
            long size;
            Collect(h => h.isPreDownload, xIsNormalResource, out size);
            return size;
        }

        public List<string> GetPreDownloadList(out long xTotalSize, bool xExcludeTutorial)
        {
            return Collect(h => h.isPreDownload && !(xExcludeTutorial && h.isTutorialDownload), true, out xTotalSize);
        }

        public List<string> GetTutorialDownloadList(bool xIsNormalResource, out long xTotalSize)
        {
            return Collect(h => h.isTutorialDownload, xIsNormalResource, out xTotalSize);
        }

        // The lists are worked out at once and the callback runs before this returns; the result may be started as a coroutine or dropped.
        public IEnumerator PreDownloadListCoroutine(Action<List<string>, List<string>> xOnFinish)
        {
            long size;
            List<string> normal = Collect(h => h.isPreDownload, true, out size);
            List<string> small = Collect(h => h.isPreDownload, false, out size);
            xOnFinish?.Invoke(normal, small);
            return Done();
        }

        public IEnumerator PreDownloadListCoroutine(Action<List<string>, List<string>, float, float> xOnFinish, bool xExcludeTutorial)
        {
            long normalSize, smallSize;
            Func<AssetHandle, bool> pick = h => h.isPreDownload && !(xExcludeTutorial && h.isTutorialDownload);
            List<string> normal = Collect(pick, true, out normalSize);
            List<string> small = Collect(pick, false, out smallSize);
            xOnFinish?.Invoke(normal, small, normalSize, smallSize);
            return Done();
        }

        static IEnumerator Done()
        {
            yield break;
        }

        // Names of the picked assets (not manifests, not temporary sounds) whose local file is missing or out of date.
        List<string> Collect(Func<AssetHandle, bool> pick, bool isNormalResource, out long totalSize)
        {
            var list = new List<string>();
            totalSize = 0;
            foreach (AssetHandle handle in m_AssetHandles.Values)
            {
                if (handle.IsManifests() || handle.assetType == AssetHandle.AssetType.TemporarySound || !pick(handle)) continue;
                if (!handle.isReDownloadAsset(isNormalResource)) continue;
                list.Add(handle.filename);
                totalSize += handle.fileSize;
            }
            return list;
        }

        public static string GetSuffixByDigit(float xBytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double value = xBytes;
            int unit = 0;
            while (value >= 1024.0 && unit < units.Length - 1)
            {
                value /= 1024.0;
                unit++;
            }
            return value.ToString(unit == 0 ? "0" : "0.0", CultureInfo.InvariantCulture) + units[unit];
        }

        public void SetDownloadAsBg(bool xIsBGDownload)
        {
            IsBgDownload = xIsBGDownload;
        }

        public bool CreateLocalFileCacheDirectories()
        {
            try
            {
                Directory.CreateDirectory(AssetFileDirectory);
                Directory.CreateDirectory(ZipFileDirectory);
                Directory.CreateDirectory(AssetBundleCacheDirectory);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("CreateLocalFileCacheDirectories: " + e.Message);
                return false;
            }
        }

        // Deletes every downloaded file and patch archive.
        public void ClearAllAssetFile()
        {
            DeleteDirectory(AssetFileDirectory);
            DeleteDirectory(ZipFileDirectory);
            foreach (AssetHandle handle in m_AssetHandles.Values) handle.ResetCheckAssetHanldeFlag();
        }

        public void ClearAssetCacheAssetBundle()
        {
            DeleteDirectory(AssetBundleCacheDirectory);
        }

        /// <summary>How many times every loaded asset was unloaded.</summary>
        public int UnloadAllCount { get; private set; }

        public void UnloadAssetAll()
        {
            UnloadAllCount++;
            Resources.UnloadUnusedAssets();
        }

        static void DeleteDirectory(string path)
        {
            try
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            catch (Exception e)
            {
                Debug.LogError("Delete " + path + ": " + e.Message);
            }
        }
    }
}
