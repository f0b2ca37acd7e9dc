/*
 * Fills one banner item: SetData clears the title and shows the new mark only for TagType 1.
 * Showing the mark loads a 2D effect asset asynchronously and instantiates it under the mark
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Cute;

public class NtMyPageBannerItem : MonoBehaviour
{
    public UILabel title;
    public GameObject newText;

    public void SetData(NtMyPageBannerListWrap.BannerInfo data)
    {
		title.text = "";
		if(data.TagType == 1)
		{
			SetActiveNewMark(newText, true);
		}
		else
		{
			SetActiveNewMark(newText, false);
		}
    }

	public void SetActiveNewMark(GameObject parentObj, bool isActive)
    {
        if(parentObj == null)
        {
            return;
        }
        if(parentObj.activeSelf != isActive)
        {
            parentObj.SetActive(isActive);
        }

        if(isActive) // 惰性加载 要显示才去加载一次
        {
            // Old children are destroyed first so each activation leaves one effect. Destroy is
            // deferred to the end of the frame.
            for(int i = 0; i < parentObj.transform.childCount; ++i)
            {
                GameObject.Destroy(parentObj.transform.GetChild(i).gameObject);
            }

            var resMgr = Toolbox.ResourcesManager;
            var list_effects = new System.Collections.Generic.List<string>();
            list_effects.Add(resMgr.GetAssetTypePath("cmn_shop_icon_1", Cute.ResourcesManager.AssetLoadPathType.Effect2D, false));
            // The callback runs once the asset group has loaded. The effect is parented at the
            // mark's local origin and given the UI particle shader before it is activated.
            resMgr.StartCoroutine_LoadAssetGroupAsync(list_effects, () =>
            {
                GameObject effectObj = UnityEngine.Object.Instantiate(Cute.Toolbox.ResourcesManager.LoadObject(Cute.Toolbox.ResourcesManager.GetAssetTypePath("cmn_shop_icon_1", Cute.ResourcesManager.AssetLoadPathType.Effect2D, true), true, false) as GameObject) as GameObject;
                effectObj.transform.SetParent(parentObj.transform);
                effectObj.transform.localPosition = Vector3.zero;
                GameMgr.GetIns().GetEffectMgr().SetUIParticleShader(effectObj, () => { }, false, false);
                effectObj.SetActive(true);
            }, true);
        }
    }
}
