using System;
using UnityEngine;
using Wizard;

/// <summary>What the shop screens use of UIManager: scene params, top bar, footer, counts, tips and jump tips.</summary>
public partial class UIManager
{
	public partial class ChangeViewSceneParam
	{
		/// <summary>True when the change skips waiting for the old screen's fade.</summary>
		public bool IsNotWait { get; private set; }

		public void NotWait()
		{
			IsNotWait = true;
		}
	}

	private object m_CurrentSceneParam;

	/// <summary>The showing view scene moves each frame.</summary>
	void Update()
	{
		if (m_CurrentUiBase != null) {
			m_CurrentUiBase.onMove();
		}
	}

	/// <summary>The scene param the current view scene was opened with; when none was given, a default one where T has one, else null.</summary>
	public T GetCurrentSceneParam<T>() where T : class
	{
		T param = m_CurrentSceneParam as T;
		if (param == null && typeof(T).GetConstructor(Type.EmptyTypes) != null) {
			param = (T)Activator.CreateInstance(typeof(T));
		}
		return param;
	}

	/// <summary>Where the jump tips toward the crystal and coin shops open.</summary>
	public GameObject NtJumpTipsObj;

	/// <summary>The views that a scene change kept (IsDestroy_CurrentView false), by their scene.</summary>
	private readonly System.Collections.Generic.Dictionary<ViewScene, GameObject> m_KeptViews = new System.Collections.Generic.Dictionary<ViewScene, GameObject>();

	/// <summary>The view scene is gone for good: the view a scene change kept for it is destroyed.</summary>
	public void DestroyView(ViewScene scene)
	{
		if (m_KeptViews.TryGetValue(scene, out GameObject view)) {
			m_KeptViews.Remove(scene);
			Destroy(view);
		}
		// The scenario view also plays a story chapter's first half, opened as StoryBattle or ClassTutorialBattle.
		if (scene == ViewScene.Scenario) {
			DestroyView(ViewScene.StoryBattle);
			DestroyView(ViewScene.ClassTutorialBattle);
		}
	}

	/// <summary>The counts in the top bars follow PlayerStaticData; their labels are drawn from it.</summary>
	public int CrystalNum { get; private set; }
	public int RupyNum { get; private set; }

	public void UpDateCrystalNum()
	{
		CrystalNum = PlayerStaticData.UserCrystalCount + PlayerStaticData.UserGachaCrystalCount;
	}

	public void UpDateRupyNum()
	{
		RupyNum = PlayerStaticData.UserRupyCount;
	}

	public Camera getCamera()
	{
		return MyPageUICameraObj != null ? MyPageUICameraObj.GetComponent<Camera>() : null;
	}
}
