/*
 * Holds editor-assigned references to five text labels, each null until set in the inspector; the
 * class declares no methods.
 */
using UnityEngine;
using Cute;
using Wizard;

public class NtGlobalServerActivityDialog : MonoBehaviour
{
    #region EDITOR_FIELD
    [SerializeField]
    UILabel m_txtTitle = null;
    [SerializeField]
    UILabel m_txtDesc = null;
    [SerializeField]
    UILabel m_txtTotalTimes = null;
    [SerializeField]
    UILabel m_txtTalk = null;
    [SerializeField]
    UILabel m_txtName = null;
    #endregion
}
