/*
 * Stores the next scene, its state and the asset flag in SceneChangeParameter, then creates a
 * BlankScene object that reads them to carry out the change.
 */
using System;
using UnityEngine;

namespace Cute
{
	/// <summary>
	/// Changes scenes through a BlankScene transit object, which reads SceneChangeParameter.
	/// </summary>
	public class CuteSceneManager
	{
		public class Parameter
		{
			public SceneType NextScene;
			public string NextState;
			public bool KeepAssets;
		}

		public Parameter SceneChangeParameter { get; private set; }

		public void ChangeScene(string sceneName)
		{
			// The name must match a SceneType member exactly, or Enum.Parse throws; the state is
			// left empty.
			ChangeScene((SceneType)Enum.Parse(typeof(SceneType), sceneName), "");
		}

		public void ChangeScene(SceneType scene, string state, bool keepAssets = false)
		{
			Debug.Log("ChangeScene " + scene + (string.IsNullOrEmpty(state) ? "" : " state " + state));
			SceneChangeParameter = new Parameter { NextScene = scene, NextState = state, KeepAssets = keepAssets };
			new GameObject("BlankScene").AddComponent<BlankScene>();
		}
	}
}
