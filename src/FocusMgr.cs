/*
 * Keeps a static flag saying whether the app has focus; losing focus or pausing clears it, and its
 * object survives scene loads.
 */
using UnityEngine;


// フォーカスを管理する
public class FocusMgr : MonoBehaviour
{

    // フォーカスを持っている判定
    public static bool HasFocus { get { return _hasFocus; } }
    static bool _hasFocus = true;

    //▼Mono-------------

    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationFocus(bool focus) {
        _hasFocus = focus;
    }

    void OnApplicationPause(bool pause) {
        _hasFocus = !pause;
    }


    // ▲Mono-------------
}
