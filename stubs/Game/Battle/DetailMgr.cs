// Stand-in for the game's battle engine (not the real engine): the battle's card detail panels,
// made from their prefab under the battle UI: the main panel with one chained panel, and the sub
// panel for buff details.
using UnityEngine;

public class DetailMgr
{
	public DetailPanelControl DetailPanelControl { get; private set; }
	public DetailPanelControl SubDetailPanelControl { get; private set; }
	public GameObject SubDetailPanel { get { return SubDetailPanelControl.gameObject; } }

	public DetailMgr(BattleManagerBase battleMgr)
	{
		GameMgr.GetIns().GetPrefabMgr().Load(DetailPanelControl.PREFAB_PATH);
		GameObjMgr objMgr = GameMgr.GetIns().GetGameObjMgr();
		DetailPanelControl = objMgr.AddUIContainerChildPrefab(DetailPanelControl.PREFAB_PATH).GetComponent<DetailPanelControl>();
		DetailPanelControl.transform.parent = battleMgr.BtlUIContainer.transform;
		DetailPanelControl.CreateNextPanel();
		SubDetailPanelControl = objMgr.AddUIContainerChildPrefab(DetailPanelControl.PREFAB_PATH).GetComponent<DetailPanelControl>();
		SubDetailPanelControl.transform.parent = battleMgr.BtlUIContainer.transform;
	}
}
