/*
 * Shows this object's UILabel while an UIInput holds no text and hides it once text is entered.
 * Start takes the input from the inspector or, failing that, from the parent object. It then adds
 * one EventDelegate to the input's onChange, and OnDestroy removes that same delegate instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 默认无文本时且未激活输入框时,显示提示文字"请输入文字"
/// </summary>
[ExecuteInEditMode]
public class LabelInputDefault : MonoBehaviour
{
    ///<summary> UILabel 的父元素 UIInput 强制指向UILabel的父对象 </summary>
    public UIInput UIInputParent;

    private EventDelegate deleFunc;
    private UILabel lblNoTextNotice;

    void Start()
    {
        // The delegate is kept in a field so that OnDestroy removes exactly the instance added
        // here.
        deleFunc = new EventDelegate(OnInputChange);
        lblNoTextNotice = gameObject.GetComponent<UILabel>();

        //如果父元素未指定,则取父节点上的UIInput作为父元素
        if (UIInputParent == null)
        {
            Transform parent = gameObject.transform.parent;
            if (parent != null)
            {
                UIInput input_parent = parent.GetComponent<UIInput>();
                if (input_parent != null)
                {
                    UIInputParent = input_parent;
                }
            }
        }
       
        if (UIInputParent != null)
        {
           UIInputParent.onChange.Add(deleFunc);
        }
       
    }


    void OnInputChange()
    {
        // A null or empty value shows the label, and any text hides it.
        if (string.IsNullOrEmpty(UIInputParent.value))
        {
            MonoUtils.SetActive(lblNoTextNotice, true);
        }
        else
        {
            MonoUtils.SetActive(lblNoTextNotice, false);
        }
    }

    void OnDestroy()
    {
        if (UIInputParent != null)
        {
            UIInputParent.onChange.Remove(deleFunc);
        }
    }
}
