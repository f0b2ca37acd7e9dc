using UnityEngine;
using Wizard;

/// <summary>Shows a class character's name and, for two-class decks, the sub class.</summary>
public class ClassInfoParts : MonoBehaviour
{
	[SerializeField]
	private UILabel _charaNameLabel;

	[SerializeField]
	private UISprite _subClassSprite;

	public void InitByCharaId(int charaId)
	{
		InitByCharaPrm(GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(charaId));
	}

	public void InitByCharaPrm(ClassCharacterMasterData charaData)
	{
		_charaNameLabel.text = charaData != null ? charaData.chara_name : "";
	}

	/// <summary>The leader wearing the skin; a skin of every class is shown as classId's.</summary>
	public void InitBySkinId(int skinId, int classId)
	{
		InitByCharaPrm(GameMgr.GetIns().GetDataMgr().GetCharaPrmBySkinId(skinId));
	}

	public void SetSubClass(CardBasePrm.ClanType subClass)
	{
		_subClassSprite.gameObject.SetActive(CardBasePrm.ClanTypeIsUseable(subClass));
	}
}
