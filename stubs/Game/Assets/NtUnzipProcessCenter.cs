// Stand-in for the game's asset and download system (not the real one): what follows a patch archive's unzip.
using Cute;
using UnityEngine;

namespace TelreVan
{
    public class NtUnzipProcessCenter
    {
        static NtUnzipProcessCenter s_Instance;

        public static NtUnzipProcessCenter GetInstance()
        {
            if (s_Instance == null) s_Instance = new NtUnzipProcessCenter();
            return s_Instance;
        }

        // The archive replaced local files, so every asset's local hash is read again.
        public void OnUnzipSuccess(AssetHandle xPatch)
        {
            Debug.Log("Unzipped " + xPatch.filename);
            if (Toolbox.AssetManager == null) return;
            foreach (AssetHandle handle in Toolbox.AssetManager.GetAssetHandelDict().Values)
            {
                handle.ResetCheckAssetHanldeFlag();
            }
        }
    }
}
