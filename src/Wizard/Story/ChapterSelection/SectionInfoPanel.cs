/*
 * Title panel for a section without a single character. Init writes the section name into the
 * label immediately, then a coroutine loads a shared base texture and assigns it before
 * IsFinishInit turns true. Loaded asset paths are kept and released as a group in OnDestroy, the
 * same way the character panel does it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cute;
using static Cute.Toolbox;

namespace Wizard.Story.ChapterSelection
{
  public class SectionInfoPanel : TitlePanelBase
  {
    /// <summary>
    /// Fixed id used as the asset key for the base texture, looked up under the same
    /// ClassCharaStory load path type as the character textures.
    /// </summary>
    private static readonly string BASE_TEXTURE_ID = "0";
    [SerializeField]
    private UITexture _baseTexture;
    [SerializeField]
    private UILabel _sectionNameLabel;
    private readonly List<string> _loadedAssets = new List<string>();
    private bool _isFinishInit;

    public override bool IsFinishInit
    {
      get
      {
        return this._isFinishInit;
      }
    }

    private void OnDestroy()
    {
      this.UnloadAssets();
    }

    private void UnloadAssets()
    {
      Cute.Toolbox.ResourcesManager.RemoveAssetGroup(this._loadedAssets);
      this._loadedAssets.Clear();
    }

    public void Init(string sectionName)
    {
      this._isFinishInit = false;
      this._sectionNameLabel.text = sectionName;
      this.StartCoroutine(this.InitCoroutine());
    }

    private IEnumerator InitCoroutine()
    {
      string asset = Cute.Toolbox.ResourcesManager.GetAssetTypePath(SectionInfoPanel.BASE_TEXTURE_ID, Cute.ResourcesManager.AssetLoadPathType.ClassCharaStory, false);
      yield return Cute.Toolbox.ResourcesManager.LoadAssetAsync(asset, null);
      this._loadedAssets.Add(asset);
      this._baseTexture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(SectionInfoPanel.BASE_TEXTURE_ID, Cute.ResourcesManager.AssetLoadPathType.ClassCharaStory, true), true, false);
      this._isFinishInit = true;
    }
  }
}
