using System;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// The first start's name entry view: the typed name is taken with the create button, and
	/// closing the view without a name calls the close callback given to Regist.
	/// </summary>
	public class CreateNameDynamicView : MonoBehaviour
	{
		public UIInput nameInput;

		public Action OnCreateSuccessCallback;

		private Action m_onClose;

		public void Regist(GameObject owner, Action onClose)
		{
			m_onClose = onClose;
		}

		public string GetUserName()
		{
			return nameInput.value;
		}

		/// <summary>
		/// The create button: a name that is not blank and passes the content review (EnvSDK, set
		/// up by the opener) is taken; one the review refuses is wiped and a notice shown, as the
		/// deck rename does.
		/// </summary>
		public void OnClickCreate()
		{
			string name = GetUserName();
			if (string.IsNullOrEmpty(name.Trim())) {
				return;
			}
			if (!EnvSDK.instance.ReviewNickname(name, null, 8)) {
				nameInput.value = string.Empty;
				DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
				dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
				dialog.SetTitleLabel(Data.SystemText.Get("Nt_ChangeName_001"));
				dialog.SetText(Data.SystemText.Get("Nt_ChangeName_002"), false);
				return;
			}
			OnCreateSuccessCallback.Call();
		}

		/// <summary>The close button: the view closes and the name step is canceled.</summary>
		public void OnClickClose()
		{
			CloseView();
			m_onClose.Call();
		}

		public void CloseView()
		{
			Destroy(gameObject);
		}
	}
}
