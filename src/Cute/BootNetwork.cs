/*
 * Persistent object that waits for the boot system and network manager, registers itself as
 * Toolbox.BootNetwork, starts login when _autoSetup is on, and resolves the saved language.
 * SetupNetworkCertification starts login and then waits for IsDoneGameStartCheck to become true
 * before initialising the asset manifest.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Cute
{
	public class BootNetwork : MonoBehaviour
	{
		private void Awake()
		{
			GameObject.DontDestroyOnLoad( this.gameObject );
		}

		IEnumerator Start()
		{
			while( Toolbox.BootSystem == null ) {
				yield return 0;
			}

			while( Toolbox.NetworkManager == null ) {
				yield return 0;
			}

			Toolbox.BootNetwork = this;

			if( _autoSetup ) {
				SetupNetwork();
			}

			// set default language initial
			SetupNetworkLanguage();

			// SetupNetworkLanguage sets this static flag only when a usable language was saved;
			// otherwise this loop keeps waiting until the public flag is set to true.
			while (!IsDoneLanguageSetting) {
				yield return 0;
			}
		}

		public bool IsDoneGameStartCheck { get; set; }

		public bool _autoSetup = false;

		public void SetupNetwork() {
			if (!IsDoneGameStartCheck) {
				StartCoroutine(SetupNetworkCoroutine());
			}
		}

		private void OnDestroy() {
		}

		public static bool IsDoneLanguageSetting = false;

		public void SetupNetworkLanguage() {
			// A missing key defaults to Chs. A saved Jpn value is deleted along with the sound
			// setting and all cached assets, and is then handled like an empty setting.
			string lang = Toolbox.SavedataManager.GetString("LANG_SETTING", Global.LANG_TYPE.Chs.ToString());

			// 原始语言存储为日语，现在改版后，针对以前存储日语的用户，在这一处进行清缓存操作.
			if (lang == Global.LANG_TYPE.Jpn.ToString()) {
				Toolbox.SavedataManager.DeleteKey("LANG_SETTING");
				Toolbox.SavedataManager.DeleteKey("LANG_SOUND_SETTING");
				lang = "";
				Toolbox.AssetManager.ClearAllAssetFile();
				Toolbox.AssetManager.ClearAssetCacheAssetBundle();
			}

			// With no language chosen, only the scheme and default server URL are set and
			// IsDoneLanguageSetting stays false.
			if(string.IsNullOrEmpty(lang) || lang == null) {
				// set schema
				CustomPreference.SetScemeMode(Wizard.SystemDefine._scheme);

				// set default server
				CustomPreference.SetApplicationServerURL(Wizard.SystemDefine._applicationServerUrl);
			}
			else {
				IsDoneLanguageSetting = true;
			}
		}

		IEnumerator SetupNetworkCoroutine() {
			if (IsDoneGameStartCheck) {
				yield break;
			}

			yield return StartCoroutine(Toolbox.NetworkManager._certification.Login());
		}

		public IEnumerator SetupNetworkCertification() {
			SetupNetwork();
			while (!IsDoneGameStartCheck) {
				yield return 0;
			}

			// The second argument is true unless the loaded user's tutorial_step equals 100.
			yield return StartCoroutine(Toolbox.AssetManager.InitializeManifest( null,  Wizard.Data.Load.data._userTutorial.tutorial_step != 100 ));
		}
	}
}
