/*
 * Title panel for a chapter list headed by one character. Init fills the class info parts at once,
 * then starts a coroutine that loads the character's story texture asset and assigns it.
 * IsFinishInit turns true only after that, so callers can poll it. Asset paths loaded here are
 * kept until OnDestroy releases them as a group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cute;
using static Cute.Toolbox;

namespace Wizard.Story.ChapterSelection
{
  public class CharaInfoPanel : TitlePanelBase
  {
    [SerializeField]
    private UITexture _charaTexture;
    [SerializeField]
    private ClassInfoParts _charaInfo;
    /// <summary>
    /// Paths passed to LoadAssetAsync, released together on destroy; each Init call appends one
    /// more entry.
    /// </summary>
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

    public void Init(int charaId)
    {
      this._isFinishInit = false;
      this._charaInfo.InitByCharaId(charaId);
      this.StartCoroutine(this.InitCoroutine(charaId));
    }

    private IEnumerator InitCoroutine(int charaId)
    {
      string strCharaId = charaId.ToString();
      string asset = Cute.Toolbox.ResourcesManager.GetAssetTypePath(strCharaId, Cute.ResourcesManager.AssetLoadPathType.ClassCharaStory, false);
      yield return Cute.Toolbox.ResourcesManager.LoadAssetAsync(asset, null);
      this._loadedAssets.Add(asset);
      this._charaTexture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(strCharaId, Cute.ResourcesManager.AssetLoadPathType.ClassCharaStory, true), true, false);
      this._isFinishInit = true;
    }
  }
}
