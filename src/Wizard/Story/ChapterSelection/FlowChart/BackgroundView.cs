/*
 * Loads a section's chapter-select background texture and its 2D background effect at the same
 * time, then fits both to the screen once both are ready. InitCoroutine starts the two loader
 * coroutines on this component and counts them down through their callbacks. Only after both have
 * finished does it run the scale adjuster and report completion. Every asset either loader brings
 * in is recorded in one shared list, which is released as a group when the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using Cute;
using static Cute.Toolbox;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    /// <summary>
    /// 背景ビュー
    /// </summary>
    public class BackgroundView : MonoBehaviour
    {
        [SerializeField]
        private UITexture _bgTexture;
        [SerializeField]
        private BgScaleAdjuster _bgScaleAdjuster;
        [SerializeField]
        private GameObject _bgEffectRoot;

        /// <summary>
        /// Asset names from both loaders, released together by UnloadAssets.
        /// </summary>
        private readonly List<string> _loadedAssets = new List<string>();

        private void OnDestroy()
        {
            UnloadAssets();
        }

        private void UnloadAssets()
        {
            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadedAssets);
            // Cleared so that a later call does not remove the same group again.
            _loadedAssets.Clear();
        }

        public IEnumerator InitCoroutine(int sectionId, System.Action finishCallback)
        {
            // Each loader adds one before it starts and subtracts one in its callback.
            // Incrementing before StartCoroutine keeps the count above zero even if a loader
            // finishes before its first yield.
            int uninitializedCount = 0;

            // 背景を取得
            ++uninitializedCount;
            StartCoroutine(InitBgTextureCoroutine(sectionId, () => --uninitializedCount));

            // BG演出を取得
            ++uninitializedCount;
            StartCoroutine(InitBgEffectCoroutine(sectionId, () => --uninitializedCount));

            // Polls once per frame. The scale adjustment below reads the loaded texture's size, so
            // it has to wait for both loaders.
            while (uninitializedCount > 0)
            {
                yield return null;
            }

            // 背景(BG演出含む)のスケール調整
            _bgScaleAdjuster.Adjust();

            finishCallback.Call();
        }

        private IEnumerator InitBgTextureCoroutine(int sectionId, System.Action finishCallback)
        {
            // 画像の読み込みと解放 ※Fetch画像はロードしてキャッシュのみ
            string path = GetBgTexturePath(sectionId, false);
            yield return Cute.Toolbox.ResourcesManager.LoadAssetAsync(path);
            _loadedAssets.Add(path);

            // The displayed texture comes from the fetch variant of the same name. The as cast
            // leaves mainTexture null if the loaded object is not a Texture.
            _bgTexture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject(GetBgTexturePath(sectionId, true), true) as Texture;

            finishCallback.Call();
        }

        private IEnumerator InitBgEffectCoroutine(int sectionId, System.Action finishCallback)
        {
            yield return EffectMgr.LoadAndInstantiate2dEffectCoroutine(GetBgEffectName(sectionId),
                (createdEffect, loadedAssets) =>
                {
                    createdEffect.SetActive(true);
                    AttachEffect(_bgEffectRoot, createdEffect);
                    _loadedAssets.AddRange(loadedAssets);

                    finishCallback.Call();
                });
        }

        private static void AttachEffect(GameObject parent, GameObject effect)
        {
            Transform trans = effect.transform;
            var uiScale = UIManager.GetInstance().UIManagerRoot.transform.localScale;
            trans.parent = parent.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            // Inverting the UI root scale cancels it for the effect; for example, a root scale of
            // 0.5 gives a local scale of 2. Each root scale component must be nonzero.
            trans.localScale = new Vector3(1f / uiScale.x, 1f / uiScale.y, 1f / uiScale.z);
            UIManager.GetInstance().SetLayerRecursive(trans, parent.layer);
        }

        private static string GetBgTexturePath(int sectionId, bool isFetch)
        {
            // For sectionId 3 the asset name is bg_story_chapterselect_3; the effect name below
            // becomes scn_bg_story_chapterselect_3.
            return Cute.Toolbox.ResourcesManager.GetAssetTypePath($"bg_story_chapterselect_{sectionId}", Cute.ResourcesManager.AssetLoadPathType.Background, isFetch);
        }

        private static string GetBgEffectName(int sectionId)
        {
            return $"scn_bg_story_chapterselect_{sectionId}";
        }
    }
}
