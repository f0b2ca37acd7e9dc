/*
 * Implements ITurnEndButtonUI with no effect: every method body is empty, getters return zero,
 * false or null, and setters discard their value. It can stand in wherever a turn-end button
 * object is expected but nothing should be shown or changed.
 */
using UnityEngine;

public class NullTurnEndButtonUi : ITurnEndButtonUI
{
    public Vector3 GetBtnPosition()
    {
        return Vector3.zero;
    }

    public void ChangeButtonView(bool isMyTurn)
    {
        
    }
    public void EnableButton()
    {
       
    }


    public void StartTurnEndCountdown()
    {
       
    }

    public GameObject GameObject { get { return null; } }

    public void HideBtn()
    {
       
    }

    public GameObject GetTurnEndButton()
    {
        return null;
    }

    /// <summary>
    /// The setter ignores its value, so this property still reads false right after being set to
    /// true; _isChangeViewLock behaves the same way.
    /// </summary>
    public bool _isButtonForcedOff
    {
        get { return false; }
        set {}
    }


    public void DisableButton()
    {
       
    }

    public void SettingTimer(float second, bool isRed)
    {
        
    }


    public bool _isChangeViewLock { get { return false; ;} set {} }

    public void HideAnimation()
    {
      
    }

    public void Recovery()
    {
       
    }

    public void ShowBtn(bool canPlayerEndTurnImmediately = false, string log = "")
    {
      
    }

    public void EnableEndTurnPulsateEffect()
    {
        
    }

    public void DisableEndTurnPulsateEffect()
    {
        
    }

    public bool GetEnableLabel { get { return false; } }
}
