/*
 * Once the scene manager exists, this object optionally unloads all assets, loads the next scene
 * asynchronously, hands the requested state to that scene's state machine and then destroys
 * itself. Keep-assets, next scene and next state all come from the scene manager's change
 * parameter. Each step starts only after the previous coroutine has finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace Cute
{

public class BlankScene : MonoBehaviour
{
	IEnumerator Start()
	{
		// The object must survive the scene load, because this coroutine still has to run SetState
		// after LoadLevel replaces the scene.
		GameObject.DontDestroyOnLoad(gameObject);
		while(Toolbox.SceneManager == null) {
			yield return 0;
		}

		yield return StartCoroutine(ClearResource(Toolbox.SceneManager.SceneChangeParameter.KeepAssets));
		yield return StartCoroutine(LoadLevel(Toolbox.SceneManager.SceneChangeParameter.NextScene));

		SetState(Toolbox.SceneManager.SceneChangeParameter.NextState);
		Destroy(gameObject);
	}

	IEnumerator ClearResource(bool bKeepAssets)
	{
		if (!bKeepAssets) {
			Toolbox.AssetManager.UnloadAssetAll();
		}

		yield return null;
	}

	IEnumerator LoadLevel(SceneType scene)
	{
		// 直接指定
		AsyncOperation async = SceneManager.LoadSceneAsync( scene.ToString() );

		// 読み込みが完了するまで待つ
		while(!async.isDone)
		{
			yield return 0;
		}
	}

	void SetState(string state)
	{
		if( string.IsNullOrEmpty( state ) ) {
			return;
		}

		// ステート検索
		GameObject stateManager = GameObject.Find( "StateMachine" );
		if( stateManager == null ) {
			return;
		}

		//ステートを変更
		stateManager.GetComponent<SceneState>().ChangeState( state );
	}
}
}
