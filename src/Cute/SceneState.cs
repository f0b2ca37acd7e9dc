/*
 * State machine over the StateBase components on this object, matched by type name strings. Awake
 * disables every state and Start schedules StateInitialize. From then on, Update calls the current
 * delegate each frame. ChangeState only records names and schedules StateChange, so the switch
 * happens on the next Update. That update calls Exit on the old state and disables it, then
 * enables the new state and calls Enter. After the switch, StateUpdate calls Exec on the active
 * state every frame.
 */
using UnityEngine;
using System;

namespace Cute
{
	public class SceneState : MonoBehaviour
	{
		//ステートクラス
		public string[] StateTypes;
		public string BeforeState;
		public string ActiveState;

		//カレントステート
		private Action currentState = null;
		private StateBase[] arrayStateBase = null;

		void Awake()
		{
			// 全ステートコンポーネント取得
			arrayStateBase = this.gameObject.GetComponents<StateBase>();

			for (int i = 0; i < arrayStateBase.Length; i++)
			{
				arrayStateBase[i].enabled = false;
			}

			return;
		}

		void Start()
		{
			if (currentState == null)
			{
				currentState = StateInitialize;
			}

			return;
		}

		void Update()
		{
			// Frames are skipped only while both the boot system and the boot network are missing.
			if (Toolbox.BootSystem == null && Toolbox.BootNetwork == null) {
				return;
			}

			if (currentState != null) {
				currentState();
			}

			return;
		}

		void StateInitialize()
		{
			this.ChangeState(ActiveState);
			return;
		}

		void StateUpdate()
		{
			for (int i = 0; i < arrayStateBase.Length; i++)
			{
				// GetType().ToString() yields the namespace-qualified name, so ActiveState must
				// match that exact full name; with no match, no Exec runs.
				if (arrayStateBase[i].GetType().ToString().Equals(ActiveState))
				{
					arrayStateBase[i].Exec();
				}
			}

			return;
		}

		void StateChange()
		{
			int max = arrayStateBase.Length;

			for (int i = 0; i < max; i++)
			{
				if (arrayStateBase[i].GetType().ToString().Equals(BeforeState))
                {
					arrayStateBase[i].Exit( ActiveState );
					arrayStateBase[i].enabled = false;
				}
			}

			for (int i = 0; i < max; i++)
			{
				if (arrayStateBase[i].GetType().ToString().Equals(ActiveState))
				{
					arrayStateBase[i].enabled = true;
					arrayStateBase[i].Enter( BeforeState);
				}
			}

			currentState = StateUpdate;
			return;
		}

		public void ChangeState(string strNext)
		{
			BeforeState = ActiveState;
			ActiveState = strNext;

			// Deferring to StateChange means Exit and Enter run inside the next Update, not inside
			// the caller's frame.
			currentState = StateChange;

			return;
		}

		// ロード
		public void ChangeScene(string scene_name)
		{
			for (int i = 0; i < arrayStateBase.Length; i++)
			{
				if (arrayStateBase[i].GetType().ToString().Equals(ActiveState))
				{
					// An empty next-state name is passed to Exit because the scene is being left,
					// not switched to another state.
					arrayStateBase[i].Exit("");
					arrayStateBase[i].enabled = false;
				}
			}
			
			Toolbox.SceneManager.ChangeScene( scene_name );

			return;
		}

		public void FinishState()
		{
			for (int i=0; i<arrayStateBase.Length; ++i)
			{
				if (arrayStateBase[i].GetType().ToString().Equals(ActiveState))
				{
					arrayStateBase[i].Exit("");
					arrayStateBase[i].enabled = false;
				}
			}
		}
	}
}
