/*
 * Destroys any leftover ObbShifter clone, then destroys its own object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Cute
{
	public class DebugSeed : MonoBehaviour
	{
		IEnumerator Start()
		{
			GameObject ObjTmp = GameObject.Find("ObbShifter(Clone)");
			if(ObjTmp != null) {
				Destroy(ObjTmp);
			}
			Destroy(gameObject);
			yield break;
		}
	}
}
