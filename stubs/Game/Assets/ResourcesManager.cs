// Stand-in for the game's asset and download system (not the real one): fetches groups of assets named in the manifest into their local files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TelreVan;
using UnityEngine;
using UnityEngine.Networking;

namespace Cute
{
    public class ResourcesManager
    {
        public enum BackgroundDownloadState
        {
            None,
            Init,
            Download,
        }

        /// <summary>Folders of the kinds of asset.</summary>
        public enum AssetLoadPathType
        {
            Emblem_S,
            StoryText,
            StortyParam,
            StoryParamDiff,
            StoryItem,
            SleeveTexture,
            DeckListTexture,
            NtDeckClassCharaButton,
            ClassCharaBase,
            StoryBackground,
            Effect2D,
            ClassCharaTexture,
            ClassCharaMaterial,
            ClassCharaSpine,
            NtActivity,
            Master,
            Item,
            Emblem_M,
            Degree,
            ClassCharaSkinThumbnail,
            ClassChara3D,
            ClassCharaIconLevel,
            Exchange,
            ExchangeCurrency,
            ExchangeItem,
            ExchangeEmotionItem,
            RankIcon_S,
            RankIcon_M,
            RankIcon_L,
            CardMenu,
            Background,
            UiDownLoad,
            Degree_S,
            Country_S,
            UnitCardMaterial,
            SpellCardMaterial,
            UnitHeader,
            OtherHeader,
            ShopCardPack,
            Degree_M,
            ExchangeTicketItem,
            QuestAtlas,
            Bingo,
            ClassCharaHeader,
            StorySubChapterBtnTexture,
            ClassCharaStory,
            StoryChapterHeader,
        }

        int m_LoadCount;

        /// <summary>Paths of the card art the card manager loaded last; their users take and release them.</summary>
        public List<string> CardListAssetPathList = new List<string>();
        public List<string> Card2DAssetPathList = new List<string>();

        /// <summary>Loads a group of assets; assets are local here, so it calls back at once.</summary>
        public void StartCoroutine_LoadAssetGroupAsync(List<string> assetList, Action callback, bool isAsync = false)
        {
            callback?.Invoke();
        }

        /// <summary>The same, loaded in one go.</summary>
        public void StartCoroutine_LoadAssetGroupSync(List<string> assetList, Action callback, bool isSync = false)
        {
            callback?.Invoke();
        }

        public BackgroundDownloadState BgDownloadState { get; set; }

        public void ClearLoadCount()
        {
            m_LoadCount = 0;
        }

        // The folders that hold pictures only.
        static readonly string[] PictureFolders = { "RankIcon/", "CardMenu/", "UiDownLoad/", "Emblem/", "ClassChara/Textures/", "ClassChara/Header/", "Card/Header/" };

        // Assets are read through Resources: text files from Resources.RootPath, a picture's path as a blank texture, other art as blanks.
        public UnityEngine.Object LoadObject(string path, bool isResources = false, bool isAsync = false)
        {
            if (path != null && Array.Exists(PictureFolders, path.StartsWith))
            {
                return Resources.Load<Texture2D>(path);
            }
            return Resources.Load(path);
        }

        public T LoadObject<T>(string path, bool isResources = false, bool isAsync = false) where T : UnityEngine.Object
        {
            return Resources.Load<T>(path);
        }

        // The folder of each asset kind, then the asset's name.
        public string GetAssetTypePath(string name, AssetLoadPathType type, bool isLocal = false)
        {
            switch (type)
            {
                case AssetLoadPathType.Emblem_S: return "Emblem/S/" + name;
                case AssetLoadPathType.StoryText: return "Story/Text/" + name;
                case AssetLoadPathType.StortyParam: return "Story/Param/" + name;
                case AssetLoadPathType.StoryParamDiff: return "Story/ParamDiff/" + name;
                case AssetLoadPathType.StoryItem: return "Story/Item/" + name;
                case AssetLoadPathType.StoryBackground: return "Story/Background/" + name;
                case AssetLoadPathType.Effect2D: return "Effect/2D/" + name;
                case AssetLoadPathType.ClassCharaTexture: return "ClassChara/Textures/" + name;
                case AssetLoadPathType.ClassCharaMaterial: return "ClassChara/Materials/" + name;
                case AssetLoadPathType.ClassCharaSpine: return "ClassChara/Spine/" + name;
                case AssetLoadPathType.NtActivity: return "NtActivity/" + name;
                case AssetLoadPathType.Master: return "Master/" + name;
                case AssetLoadPathType.RankIcon_S: return "RankIcon/S/" + name;
                case AssetLoadPathType.RankIcon_M: return "RankIcon/M/" + name;
                case AssetLoadPathType.RankIcon_L: return "RankIcon/L/" + name;
                case AssetLoadPathType.UnitHeader: return "Card/Header/Unit/" + name;
                case AssetLoadPathType.OtherHeader: return "Card/Header/Other/" + name;
                case AssetLoadPathType.ClassCharaHeader: return "ClassChara/Header/" + name;
                case AssetLoadPathType.UnitCardMaterial: return "Card/Material/Unit/" + name;
                case AssetLoadPathType.SpellCardMaterial: return "Card/Material/Spell/" + name;
                case AssetLoadPathType.UiDownLoad: return "UiDownLoad/" + name;
                default: return name;
            }
        }

        // A background download starts only when no asset group is being fetched.
        public bool CanStartBgDownload()
        {
            return m_LoadCount <= 0;
        }

        // Fetches each named asset from its URL into its local file, one a frame, then calls back. With xIfIsDownLoadManifest a file
        // whose MD5 differs from the manifest's hash is not kept. A failed asset is logged and skipped.
        public IEnumerator DownloadAssetGroup(List<string> xAssetList, Action xCallback, bool xIfIsDownLoadManifest = false)
        {
            m_LoadCount++;
            try
            {
                foreach (string name in xAssetList ?? new List<string>())
                {
                    AssetHandle handle = Find(name);
                    string url = handle != null ? handle.BuildURL() : AssetManager.ResourceServerUrl + "a/" + name;
                    string path = handle != null ? handle.LocalPath : AssetManager.AssetFileDirectory + "/" + name;
                    UnityWebRequest request = UnityWebRequest.Get(url);
                    yield return request.SendWebRequest();
                    if (request.isNetworkError || request.isHttpError)
                    {
                        Debug.LogError("DownloadAssetGroup " + url + ": " + request.error);
                        continue;
                    }
                    byte[] data = request.downloadHandler.data ?? new byte[0];
                    NtAssetBundleDownloadHandler.GlobleByteData = data;
                    if (xIfIsDownLoadManifest && handle != null && handle.curManifestDataHash.Length > 0
                        && !Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(data)).Equals(handle.curManifestDataHash, StringComparison.OrdinalIgnoreCase))
                    {
                        Debug.LogError("DownloadAssetGroup " + url + ": hash differs from the manifest");
                        continue;
                    }
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        File.WriteAllBytes(path, data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("DownloadAssetGroup " + path + ": " + e.Message);
                        continue;
                    }
                    if (handle != null) handle.ResetCheckAssetHanldeFlag();
                    NtCaculateDownloadRate.AddDonwloadBytes(data.Length);
                }
            }
            finally
            {
                m_LoadCount--;
            }
            xCallback?.Invoke();
        }

        // Movies are listed as "m/name" while the manifest may name them without the folder.
        static AssetHandle Find(string name)
        {
            Dictionary<string, AssetHandle> handles = Toolbox.AssetManager?.GetAssetHandelDict();
            if (handles == null) return null;
            AssetHandle handle;
            if (handles.TryGetValue(name, out handle)) return handle;
            if (name.StartsWith("m/") && handles.TryGetValue(name.Substring(2), out handle)) return handle;
            return null;
        }

        /// <summary>Loads an asset group; assets are local here, so it calls back at once.</summary>
        public void StartCoroutine_LoadAssetGroupAsync(string asset, Action callback)
        {
            callback?.Invoke();
        }

        /// <summary>Loads a group of assets at once; they are local here, so it calls back at once.</summary>
        public void StartCoroutine_LoadAssetGroupSync(List<string> assetList, Action callback)
        {
            callback?.Invoke();
        }

        readonly HashSet<string> m_LoadedAssets = new HashSet<string>();

        /// <summary>The assets loaded for the battle, released when it ends.</summary>
        public List<string> BattleListAssetPathList { get; } = new List<string>();

        /// <summary>Loads one asset, then calls back; assets are local here, so it is ready the next frame.</summary>
        public IEnumerator LoadAssetAsync(string asset, Action callback = null)
        {
            yield return null;
            m_LoadedAssets.Add(asset);
            callback?.Invoke();
        }

        /// <summary>True for an asset loaded before.</summary>
        public bool IsLoadedAssetBundleAndObjectArrayExist(string asset)
        {
            return m_LoadedAssets.Contains(asset);
        }

        /// <summary>Loads a group of assets; they are local here, so it ends the next frame.</summary>
        public IEnumerator LoadAssetGroupAsync(List<string> assetList, Action callback = null, bool isAsync = false)
        {
            yield return null;
            callback?.Invoke();
        }

        /// <summary>Releases a group of assets loaded before.</summary>
        public void RemoveAssetGroup(List<string> assetList)
        {
        }

        /// <summary>The sleeve whose art exists for sleeveId; all art is blank here, so the id itself.</summary>
        public long GetExistingSleeveId(long sleeveId)
        {
            return sleeveId;
        }

        /// <summary>A movie or the main download stops the background download.</summary>
        public void RequestDownloadStopForMovie()
        {
            BgDownloadState = BackgroundDownloadState.None;
        }

        public void RequestDownloadStopForMainDownload()
        {
            BgDownloadState = BackgroundDownloadState.None;
        }

        /// <summary>A download can start when no asset group is being fetched and no process holds the lock.</summary>
        public bool CanStartDownload()
        {
            return m_LoadCount <= 0 && !IsDownloadProcessLock;
        }

        public bool IsDownloadProcessLock { get; private set; }

        public void SetDownloadProcessLock(bool isLock)
        {
            IsDownloadProcessLock = isLock;
        }

        /// <summary>Releases an asset loaded before.</summary>
        public void RemoveAsset(string asset)
        {
        }
    }
}
