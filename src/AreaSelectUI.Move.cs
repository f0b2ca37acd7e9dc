using System;
using System.Collections;
using UnityEngine;

public partial class AreaSelectUI
{
    /// <summary>Slides obj to x over time seconds (at once for 0), then runs onComplete.</summary>
    private void MoveToScreenObj(GameObject obj, float x, float time, Action onComplete)
    {
        iTween.Stop(obj);
        iTween.MoveTo(obj, iTween.Hash("islocal", true, "x", x, "time", time));
        StartCoroutine(MoveToScreenObjEnd(time, onComplete));
    }

    IEnumerator MoveToScreenObjEnd(float time, Action onComplete)
    {
        yield return new WaitForSeconds(time);
        onComplete.Call();
    }
}
