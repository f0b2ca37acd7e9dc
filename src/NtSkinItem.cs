/*
 * Holds one skin entry: its id, two texture paths, the character master data and optional product
 * info. The constructor sets all of these, and product info is null when omitted.
 */
using UnityEngine;
using Wizard;
using Wizard.Scripts.Network.Data.TaskData.SkinPurchase;

[SerializeField]
public class NtSkinItem
{
    public string SkinID;
    public string LoadTexPath;
    public string FetchTexPath;
    public Wizard.ClassCharacterMasterData CharaPrm;
    public Wizard.Scripts.Network.Data.TaskData.SkinPurchase.SkinProductInfo productInfo;
    public NtSkinItem(string id, string loadPath, string texPath, Wizard.ClassCharacterMasterData data, SkinProductInfo info = null)
    {
        SkinID = id;
        LoadTexPath = loadPath;
        FetchTexPath = texPath;
        CharaPrm = data;
        productInfo = info;
    }
}
