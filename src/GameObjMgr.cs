/*
 * Places game objects into a few fixed parents: a main and a sub UI container instantiated from
 * prefabs under the GameMgr object, the battle UI container, and the UIManager and its root.
 * CreateUIContainer must run before the container helpers, because it assigns those containers and
 * caches their cameras. Only objects added through the AddUIContainerChildPrefab overloads are
 * recorded, so DisposeUIGameObj destroys only those and leaves other children alone.
 */
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class GameObjMgr {
	private GameObject m_GameObj;
	private GameObject m_UIContainer;
	private Camera m_UIContainerCamera;
	private GameObject m_SubUIContainer;
	private Camera m_SubUICam;
	private GameObject m_CameraContainer;

	private IList<GameObject> m_AddedUIGameObj = new List<GameObject>();
	
	public GameObjMgr(GameObject GameObj) {
		m_GameObj = GameObj;
	}
	
	/// <summary>
	/// Safe to call repeatedly, since each container is built only while its field is null. Load is
	/// called before CreateIns for the same path.
	/// </summary>
	public void CreateUIContainer() {
		if(m_UIContainer == null) { 
			GameMgr.GetIns().GetPrefabMgr().Load( "Prefab/Container/_UIContainer" );
			m_UIContainer = GameMgr.GetIns().GetPrefabMgr().CreateIns( "Prefab/Container/_UIContainer" );
			m_UIContainer.transform.parent = GameMgr.GetIns().m_GameManagerObj.transform;
			// Takes the first Camera found anywhere in the main container's hierarchy. The sub
			// container instead requires a direct child named Camera.
			m_UIContainerCamera = m_UIContainer.GetComponentInChildren<Camera>();
		}
		
		if(m_SubUIContainer == null) { 
			GameMgr.GetIns().GetPrefabMgr().Load( "Prefab/Container/_SubUIContainer" );
			m_SubUIContainer = GameMgr.GetIns().GetPrefabMgr().CreateIns( "Prefab/Container/_SubUIContainer" );
			m_SubUIContainer.transform.parent = GameMgr.GetIns().m_GameManagerObj.transform;
			m_SubUICam = m_SubUIContainer.transform.Find("Camera").GetComponent<Camera>();
		}
	}
	
	public void DisposeUIGameObj() {
		for(int i = 0; i < m_AddedUIGameObj.Count; i++) {
			if(m_AddedUIGameObj[i] != null) {
				// The material reached through Renderer.material is a separate instance that is
				// not freed with the GameObject, so it is destroyed first. Entries already
				// destroyed compare equal to null and are skipped.
				if(m_AddedUIGameObj[i].GetComponent<Renderer>() != null) {
					Object.Destroy(m_AddedUIGameObj[i].GetComponent<Renderer>().material);
				}
				Object.Destroy(m_AddedUIGameObj[i]);
			}
		}
		// Emptying the list keeps later calls from revisiting destroyed objects.
		m_AddedUIGameObj.Clear();
	}
	
	public GameObject AddBattleUIContainerChild(GameObject g){
		// Needs an active battle manager, because the parent comes from
		// BattleManagerBase.GetIns().
		return NGUITools . AddChild(BattleManagerBase . GetIns() . BtlUIContainer, g);
	}
	
	public GameObject AddUIContainerChild(GameObject GameObj){
		return NGUITools . AddChild ( m_UIContainer , GameObj ); 
	}
	
	/// <summary>
	/// NGUITools.AddChild instantiates the prefab under the main container. The copy is recorded so
	/// DisposeUIGameObj can remove it later.
	/// </summary>
	public GameObject AddUIContainerChildPrefab(string str){
		GameObject obj = NGUITools . AddChild ( m_UIContainer , GameMgr.GetIns().GetPrefabMgr().Get( str ) ); 
		m_AddedUIGameObj . Add ( obj ); 
		return obj;
	}
	
	public GameObject AddUIContainerChildPrefab(GameObject GameObj){
		GameObject obj = NGUITools . AddChild ( m_UIContainer , GameObj ); 
		m_AddedUIGameObj.Add(obj); 
		return obj;
	} 
	
	public GameObject AddSubUIContainerChild(GameObject GameObj){
		return NGUITools . AddChild ( m_SubUIContainer , GameObj ); 
	}
	
	/// <summary>
	/// Unlike the main-container prefab helpers, sub-container children are not recorded, so
	/// DisposeUIGameObj leaves them in place.
	/// </summary>
	public GameObject AddSubUIContainerChildPrefab(string str){
		return NGUITools . AddChild ( m_SubUIContainer , GameMgr.GetIns().GetPrefabMgr().Get( str ) ); 
	}
	
	public GameObject AddSubUIContainerChildPrefab(GameObject GameObj){
		return NGUITools . AddChild ( m_SubUIContainer , GameObj ); 
	}
	
	public GameObject AddCameraContainerChild(GameObject GameObj){
		GameObject gobj =  GameObject . Instantiate ( GameObj );
		gobj . transform . parent = m_CameraContainer.transform ;
		return gobj; 
	}
	
	public GameObject AddCameraContainerChildPrefab(string str){
		GameObject gobj =  GameObject . Instantiate ( GameMgr.GetIns().GetPrefabMgr().Get( str ) ); 
		gobj . transform . parent = m_CameraContainer.transform ;
		return gobj; 
	} 

	public GameObject AddUIManagerChildPrefab(GameObject gobj){
		return NGUITools.AddChild(ToolboxGame.UIManager.gameObject,gobj);
	}

	public GameObject AddUIManagerChildPrefab(string str){
		return NGUITools.AddChild(ToolboxGame.UIManager.gameObject,GameMgr.GetIns().GetPrefabMgr().Get(str));
	}

	public NguiObjs AddUIManagerChildPrefab(NguiObjs gobj){
		// Instantiates the component's GameObject and returns the NguiObjs component on the new
		// copy, not on the source.
		return NGUITools.AddChild(ToolboxGame.UIManager.gameObject,gobj.gameObject).GetComponent<NguiObjs>();
	}

	public GameObject AddUIManagerRootChildPrefab(GameObject gobj){
		return NGUITools.AddChild(ToolboxGame.UIManager.UIManagerRoot.gameObject,gobj);
	}

	public GameObject AddUIManagerRootChildPrefab(string str){
		return NGUITools.AddChild(ToolboxGame.UIManager.UIManagerRoot.gameObject,GameMgr.GetIns().GetPrefabMgr().Get(str));
	}
	
	public GameObject GetGameObj(){
		return m_GameObj; 
	} 
	
	public GameObject GetUIContainer(){
		return m_UIContainer;
	}
	
	public Camera GetUIContainerCam(){
		return m_UIContainerCamera;
	}
	
	public GameObject GetSubUIContainer(){
		return m_SubUIContainer;
	}

	public Camera GetSubUICamera(){
		return m_SubUICam;
	}
	
	public GameObject GetCameraContainer(){
		return m_CameraContainer;
	}
			
} 
