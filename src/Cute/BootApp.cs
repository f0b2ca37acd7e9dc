/*
 * Boot entry point: it starts a client check and a 5-second trace timer, and blocks a second
 * running instance with a named mutex when the SDK plugin is not installed. It then waits for the
 * boot system, initialises the SDK and push manager and turns off screen sleep. Last, it changes
 * to BootScene or to the splash scene. _logMsg collects progress markers as Start advances. Start
 * stops the timer before changing scene, so the trace is written only if booting takes at least 5
 * seconds, and it then shows how far boot got.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using NtUniSdk.Unity3d;
using Wizard;

namespace Cute
{
	public class BootApp : MonoBehaviour
	{
		/// <summary>
		/// When this is non-null, changeScene loads this named scene instead of the splash scene
		/// with an empty state.
		/// </summary>
		public static string BootScene = null;

		private Coroutine _logCoroutine;
		private bool IsFixScreenOrientationEnd = false;
		private string _logMsg = "";


		IEnumerator Start() {
			StartCoroutine(Wizard.SystemDefine.CheckBigClient());
			_logCoroutine = StartCoroutine(WaitToAccumulateTraceLog());
			_logMsg += "start";

			FixWrongScreenOrientation();

			createMutex();
			restrainOSXProcess();
			startSteamClient();

			while (Toolbox.BootSystem == null) {
				yield return 0;
			}
			_logMsg += "start2";

			_logMsg += "start3";

			UnisdkMgr.GetInstance().App_channel.Contains("yykj");

			UnisdkMgr.GetInstance().Init();
			NgPushMgr.instance.ToString();

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			_logMsg += "start4";
			StopCoroutine(_logCoroutine);
			changeScene();
		}

		/// <summary>
		/// Records the markers gathered in _logMsg so far, once, after a 5-second wait, unless
		/// Start stops this coroutine first.
		/// </summary>
		IEnumerator WaitToAccumulateTraceLog() {
			var wfs = new WaitForSeconds(5f);

			yield return wfs;
			LocalLog.AccumulateTraceInquiryLog("BootApp " + _logMsg);
		}


		private void createMutex() {
			if (SdkU3d.isInstallPlugin()) {
				return;
			}
			else {
				// The Global\ prefix makes the mutex name visible across sessions, so a second
				// launch finds the one held by the first.
				Toolbox.mute = new Mutex(false, @"Global\NtShadowversePcPlatformGlobalThread");

				// WaitOne with a zero timeout returns at once; false means another process owns
				// the mutex, so this instance releases its handle and quits with an "already
				// running" message in traditional or simplified Chinese.
				if ((Toolbox.mute != null) && (!Toolbox.mute.WaitOne(0, false))) {
					Toolbox.mute.Close();
					Toolbox.mute = null;

					if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
						NtCustomPlugin.QuitApplication("無法打開", "《影之詩》已經在運行中");
					}
					else {
						NtCustomPlugin.QuitApplication("无法打开", "《影之诗》已经在运行中");
					}
				}
			}
		}

		private void startSteamClient() {
		}

		private void restrainOSXProcess() {
		}

		/// <summary>
		/// Waits for the save data and quality managers, then spawns the ObbCamera and ObbShifter
		/// prefabs and removes both once the shifter clone is gone.
		/// </summary>
		IEnumerator copyObbSounds() {
			_logMsg += "copyObbSounds";
			while (Toolbox.SavedataManager == null || Toolbox.QualityManager == null) {
				yield return null;
			}

			_logMsg += "copyObbSounds2";

			yield return new WaitForSeconds(0.5f);
			GameObject obbCamera = Resources.Load("Prefab/ObbCamera") as GameObject;
			GameObject obbShifter = Resources.Load("Prefab/ObbShifter") as GameObject;
			GameObject CamObj = (GameObject)GameObject.Instantiate(obbCamera);
			GameObject shiftObj = (GameObject)GameObject.Instantiate(obbShifter);

			// The wait ends when no object named ObbShifter(Clone) remains; DebugSeed and GameSeed
			// destroy that object by this name.
			while (GameObject.Find("ObbShifter(Clone)")) {
				yield return null;
			}

			_logMsg += "copyObbSounds3";
			Destroy(CamObj);
			Destroy(shiftObj);
		}

		private void changeScene() {
			if (BootScene != null) {
				Toolbox.SceneManager.ChangeScene(BootScene);
			}
			else {
				Toolbox.SceneManager.ChangeScene(SceneType._Splash, "");
			}
		}

		private void FixWrongScreenOrientation() {
		}

        /// <summary>
        /// Toggles orientation three times, waiting each time until the OS reports a change. Trace:
        /// prev Portrait sets AutoRotation, then waits until orientation differs from Portrait. If
        /// it is now landscape, the next pass sets Portrait, and so on. After the loop it raises
        /// IsFixScreenOrientationEnd.
        /// </summary>
        private IEnumerator ForceAndFixLandscape() {
            ScreenOrientation prevOrientation = ScreenOrientation.Portrait;

            for (int i = 0; i < 3; i++) {
                Screen.orientation = (prevOrientation == ScreenOrientation.Portrait || prevOrientation == ScreenOrientation.PortraitUpsideDown) ?
                    ScreenOrientation.AutoRotation : ScreenOrientation.Portrait;
                yield return new WaitWhile(() => { return (prevOrientation == Screen.orientation); });
                prevOrientation = Screen.orientation;
                yield return new WaitForSeconds(0.5f);
            }

            IsFixScreenOrientationEnd = true;
        }
    }
}
