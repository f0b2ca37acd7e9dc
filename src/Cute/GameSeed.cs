/*
 * Destroys any leftover ObbShifter clone, loads the _Game scene additively when it is absent,
 * waits for that load to finish, then destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace Cute
{
	public class GameSeed : MonoBehaviour
	{
		IEnumerator Start() {
			GameObject ObjTmp = GameObject.Find("ObbShifter(Clone)");
			if (ObjTmp != null) {
				Destroy(ObjTmp);
			}

			// The check on an object named _Game keeps a second seed from loading the scene again
			// on top of the first.
			if(GameObject.Find( "_Game" ) == null) {
				AsyncOperation async;
				async = SceneManager.LoadSceneAsync("_Game", LoadSceneMode.Additive);
				do {
					yield return new WaitForEndOfFrame();
				} while (async.isDone == false);
			}
			Destroy(gameObject);
		}
	}
}
