/*
 * Drives the translate button. The first click loads the translate info, logging in through the
 * SDK first if needed, and replays itself once loading succeeds. Later clicks refresh the bound
 * email with GetDataTranslateTask and open either the rebind or the statement view, depending on
 * whether an email is already bound. initData and isClickButton carry state between the
 * asynchronous load and the click.
 */
using Cute;
using UnityEngine;

public class NtDataTranslate : MonoBehaviour
{
    public GameObject BtnTranslate;
    public NtDataTranslateInput InputObj;
    public UILabel TxtTranslate;

    /// <summary>
    /// Set only after a load whose CheckViewCanShow passes; until then every click goes through
    /// requestData.
    /// </summary>
    bool initData;
    public static NtDataTranslate Instance;
    void Start()
    {
        initUI();
    }

    void initUI()
    {
        // Assigned at Start, so Instance stays null until this component has started.
        Instance = this;
        initEventListener();
    }

    private void initEventListener()
    {
        UIEventListener.Get(BtnTranslate).onClick = onClickTranslate;
    }

    /// <summary>
    /// Remembers that a click is waiting on requestData, so the load callback can replay it.
    /// </summary>
    bool isClickButton;

    void requestData()
    {
        // Without an SDK login, the whole chain is stored as LoginDoneCallback and runs after
        // Login; otherwise it starts at SignUpLogin directly.
        if (!NtUniSdk.Unity3d.SdkU3d.hasLogin())
        {
            UnisdkMgr.GetInstance().LoginDoneCallback = () => {
                UnisdkMgr.GetInstance().SignUpLogin(() => {
                    NtDataTranslateManager.GetInstance().GetTranslateInfo(() =>
                    {
                        var task = new GetDataTranslateTask();
                        StartCoroutine(Toolbox.NetworkManager.Connect(task, (NetworkTask.ResultCode result) =>
                        {
                            // The button title is updated from the loaded info whatever the result
                            // code, before the show check.
                            TxtTranslate.text = NtDataTranslateManager.GetInstance().TranslateInfo.buttonTitle;
                            if (NtDataTranslateManager.GetInstance().CheckViewCanShow())
                            {
                                initData = true;
                                if (isClickButton)
                                {
                                    onClickTranslate(null);
                                }
                            }
                            return;
                        }));
                    });
                });
            };
            UnisdkMgr.GetInstance().Login();
        }
        else
        {
            UnisdkMgr.GetInstance().SignUpLogin(() => {
                NtDataTranslateManager.GetInstance().GetTranslateInfo(() => {
                    var task = new GetDataTranslateTask();
                    StartCoroutine(Toolbox.NetworkManager.Connect(task, (NetworkTask.ResultCode result) => {
                        TxtTranslate.text = NtDataTranslateManager.GetInstance().TranslateInfo.buttonTitle;
                        if (NtDataTranslateManager.GetInstance().CheckViewCanShow())
                        {
                            initData = true;
                            if (isClickButton)
                            {
                                onClickTranslate(null);
                            }
                        }
                        return;
                    }));
                });
            });
        }
    }

    void onClickTranslate(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        if (initData)
        {
            isClickButton = false;
            var task = new GetDataTranslateTask();
            StartCoroutine(Toolbox.NetworkManager.Connect(task, (NetworkTask.ResultCode result) =>
            {
                var menu = NtDataTranslateManager.GetInstance();
                // isTranslate was just set by the task's Parse: true when a non-empty bound email
                // came back.
                if (menu.isTranslate)
                {
                    menu.ShowRebind();
                }else
                {
                    menu.ShowStatement();
                }
                return;
            }));
        }
        else
        {
            isClickButton = true;
            requestData();
        }
    }
}
