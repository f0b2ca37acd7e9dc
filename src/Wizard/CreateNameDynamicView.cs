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

		/// <summary>The create button: a name that is not blank is taken.</summary>
		public void OnClickCreate()
		{
			if (!string.IsNullOrEmpty(GetUserName().Trim())) {
				OnCreateSuccessCallback.Call();
			}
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
