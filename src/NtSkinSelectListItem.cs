using System;
using UnityEngine;
using Wizard;

/// <summary>One skin of the skin select list's page: its thumbnail, name and selected/in-use marks.</summary>
public class NtSkinSelectListItem : MonoBehaviour
{
    public UITexture TexSkin;
    public UILabel TxtSkinName;
    public GameObject SelectedMark;
    public GameObject UsingMark;

    private NtSkinSelectList m_list;

    public void Init(NtSkinSelectList list)
    {
        m_list = list;
    }

    /// <summary>Shows item; a tap makes it the list's current skin, a drag turns the page.</summary>
    public void UpdateUI(NtSkinItem item, int curSkinId, int classId, Action<ClassCharacterMasterData, int> onClick, UIEventListener.VectorDelegate onDrag, UIEventListener.VoidDelegate onDragEnd)
    {
        int skinId = int.Parse(item.SkinID);
        TexSkin.mainTexture = m_list.GetTexture(item.FetchTexPath);
        TxtSkinName.text = item.CharaPrm.chara_name;
        SelectedMark.SetActive(skinId == curSkinId);
        UsingMark.SetActive(skinId == m_list.CurUseSkinID);
        UIEventListener listener = UIEventListener.Get(gameObject);
        listener.onClick = go => onClick(item.CharaPrm, skinId);
        listener.onDrag = onDrag;
        listener.onDragEnd = onDragEnd;
    }
}
