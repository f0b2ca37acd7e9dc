/*
 * Hosts the danmaku overlay: a toggle to show or block messages, an input area with an
 * eight-colour picker, and the send path, while incoming messages are passed to
 * OCFastCompetitionDanmakuPanel for display. LoadUI opens or re-layers one shared instance,
 * onFirstStart builds the colour grid and hooks up the buttons, and RemoveUI hides the view and
 * clears the panel. Sending checks a cooldown and a word review, then routes the text through the
 * danmaku socket, the fast-competition socket or SendDanmakuPhp. Colours travel as 1-based indexes
 * into ColorList, which OnDanmakuReturn turns back into colours.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenvalor;
using Wizard;

public class OCFastCompetitionDanmakuUI : UIBase
{
    //path uiprefab
    public const string UIPath = "UI/OfflineCompetition/OCFastCompetitionDanmaku";
    /// <summary>
    /// Shared root of the opened view; set by LoadUI and cleared in onClose, but kept by RemoveUI,
    /// which only hides it.
    /// </summary>
    public static GameObject Instance;
    private static OCFastCompetitionDanmakuUI mInstance;

    //ui
    public GameObject BtnShowInput;
    public GameObject BtnBlockDanmaku;
    public GameObject ObjDanmakuShow;
    public GameObject ObjDanmakuBlock;

    public GameObject ObjInputArea;
    public UIInput InputField;
    public UIGrid GridColor;
    public OCColorItem ItemColor;
    public GameObject BtnSend;
    public GameObject BtnClose;
    public GameObject BtnDanmakuTest1;
    public GameObject BtnDanmakuTest2;

    public OCFastCompetitionDanmakuPanel DanmakuPanel;

    // bg button 以外全屏透明点击
    public GameObject BtnBG;

    ///////////
    bool canShowDanmaku = true;//允许弹幕
    /// <summary>
    /// Colours are sent and received as index + 1. Only the first COLOR_COUNT entries get picker
    /// buttons, but OnDanmakuReturn accepts any index from 1 to 9.
    /// </summary>
    List<Color> ColorList = new List<Color>()
    {
        ColorConstant.IntToColor(7689458),
        ColorConstant.IntToColor(20966),
        ColorConstant.IntToColor(1692639),
        ColorConstant.IntToColor(39168),
        ColorConstant.IntToColor(10079232),
        ColorConstant.IntToColor(16763904),
        ColorConstant.IntToColor(16737792),
        ColorConstant.IntToColor(16777215),
        ColorConstant.IntToColor(16711680)
    };//OC弹幕颜色
    Color GMColor = ColorConstant.IntToColor(16711680);

    /// <summary>
    /// In seconds; initUI replaces it with the Nt_Offline_137 text, or with 1 if that text isn't an
    /// integer.
    /// </summary>
    int sendDanmakuLimit = 1; //防止弹幕过快，可设置发送弹幕间隔1s

    OCColorItem[] colorBtn;
    /// <summary>
    /// 0-based index of the selected picker colour.
    /// </summary>
    int curColor;
    const int COLOR_COUNT = 8;

    /// <summary>
    /// Time.time of the last send attempt, used for the cooldown in onClickSendDanmaku.
    /// </summary>
    float sendTime = 0;

    /// <summary>
    /// While the instance is active it is reused, and only moved to the SystemUI layer in battle or
    /// to FrontUI elsewhere. Otherwise the prefab is opened, atlases are attached and the input
    /// area starts hidden.
    /// </summary>
    public static GameObject LoadUI()
    {
        if (Instance != null && Instance.activeSelf)
        {
            if (UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle))
            {
                Instance.SetLayer(LayerMask.NameToLayer("SystemUI"), true);
            }
            else
            {
                Instance.SetLayer(LayerMask.NameToLayer("FrontUI"), true);
            }
            return Instance;
        }

        Instance = UIManager.GetInstance().ViewOpen(UIPath);
        mInstance = Instance.GetComponent<OCFastCompetitionDanmakuUI>();
        UIManager.GetInstance().AttachAtlas(Instance, true);
        mInstance.onClickBtnCloseInput(null);
        return Instance;
    }

    /// <summary>
    /// Hides rather than destroys, and empties the panel so queued and running messages are
    /// discarded.
    /// </summary>
    public static void RemoveUI()
    {
        if (Instance != null)
        {
            Instance.SetActive(false);// 隐藏控件
            mInstance.ClearDanmaku();
        }
    }

    //-- internal 生命周期相关
    public override void onFirstStart()
    {
        // 这个函数只会在这个UI第一次实例化的时候被调用
        initUI();
        initEventListener();

        base.onFirstStart();
    }

    protected override void onClose()
    {
        base.onClose();
        Instance = null;
    }

    private void initUI()
    {
        //调试弹幕按钮关闭
        BtnDanmakuTest1.SetActive(false);
        BtnDanmakuTest2.SetActive(false);

        // 全面屏适配
        if (UIManager.IsIphoneX)
        {
            // On notched screens the background button also moves sideways; the input area sits
            // 130 px down there and on screens matched by IsBlow1_5Rate, and 80 px down otherwise.
            BtnBG.transform.localPosition = new Vector3(630, BtnBG.transform.localPosition.y);
            ObjInputArea.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, -130);
        }
        else if (UIManager.IsBlow1_5Rate())
        {
            ObjInputArea.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, -130);
        }
        else
        {
            ObjInputArea.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, -80);
        }

        int limit = 10;
        // If the text can't be parsed, the cooldown falls back to 1 second.
        if (int.TryParse(SystemText.Get("Nt_Offline_137"), out limit))
        {
            sendDanmakuLimit = limit;
        }
        else
        {
            sendDanmakuLimit = 1;
        }

        // Integer Random.Range excludes the maximum, so the starting colour is one of indexes 0 to
        // 6.
        curColor = Random.Range(0, COLOR_COUNT - 1);

        // All existing grid children are hidden first. The first COLOR_COUNT are then reused in
        // order, any shortfall is cloned from ItemColor, and extras beyond eight stay hidden.
        int count = GridColor.transform.childCount;

        for (int i = 0; i < count; i++)
        {
            GridColor.transform.GetChild(i).gameObject.SetActive(false);
        }

        colorBtn = new OCColorItem[COLOR_COUNT];

        for (int i = 0; i < COLOR_COUNT; i++)
        {
            GameObject obj;
            if (i < count)
            {
                obj = GridColor.transform.GetChild(i).gameObject;
            }
            else
            {
                obj = NGUITools.AddChild(GridColor.gameObject, ItemColor.gameObject);
            }
            obj.SetActive(true);
            // Children are renamed to their index, but clicks are matched by their ObjNormal
            // object, not by name.
            obj.name = i.ToString();
            OCColorItem item = obj.GetComponent<OCColorItem>();
            colorBtn[i] = item;
            if (curColor == i)
            {
                item.ObjSelected.SetActive(true);
            }
            else
            {
                item.ObjSelected.SetActive(false);
            }
            UIEventListener.Get(item.ObjNormal).onClick = onClickColorSelect;
            item.SpColor.color = ColorList[i];
        }
        // Lays out the grid again after buttons were shown or cloned.
        GridColor.Reposition();

        ObjDanmakuShow.SetActive(canShowDanmaku);
        ObjDanmakuBlock.SetActive(!canShowDanmaku);
        // Blocking hides only the normal-message parent; the GM parent stays visible.
        DanmakuPanel.ObjNormalDanmakuParent.SetActive(canShowDanmaku);
        Color c = ColorList[curColor];
        // The empty-field tint is the chosen colour at about 24% opacity (60/255), while typed
        // text uses the full colour.
        c.a = 60f / 255;
        InputField.label.color = c;
        InputField.DefaultColor = c;
        InputField.activeTextColor = ColorList[curColor];
    }

    private void initEventListener()
    {
        UIEventListener.Get(BtnShowInput).onClick = onClickBtnShowInput;
        UIEventListener.Get(BtnBlockDanmaku).onClick = onClickBtnBlockDanmu;
        UIEventListener.Get(BtnSend).onClick = onClickSendDanmaku;
        UIEventListener.Get(BtnClose).onClick = onClickBtnCloseInput;
        UIEventListener.Get(BtnDanmakuTest1).onClick = onClickSendDanmakuTest1;
        UIEventListener.Get(BtnDanmakuTest2).onClick = onClickSendDanmakuTest2;
        InputField.onChange.Clear();
    }

    private void onChangeInput()
    {
        string temp = InputField.value;
        temp = temp.Replace("\n", "");
        InputField.value = temp;
    }
    /// <summary>
    /// Marks the clicked swatch, unmarks the others and retints the input. The label keeps the
    /// faint tint only while the field is empty.
    /// </summary>
    private void onClickColorSelect(GameObject btn)
    {
        for (int i = 0; i < COLOR_COUNT; i++)
        {
            OCColorItem item = colorBtn[i];
            if (item.ObjNormal == btn)
            {
                item.ObjSelected.SetActive(true);
                curColor = i;
                Color c = ColorList[curColor];
                c.a = 60f / 255;
                InputField.DefaultColor = c;
                InputField.activeTextColor = ColorList[curColor];
                if (string.IsNullOrEmpty(InputField.value))
                {
                    InputField.label.color = c;
                }
                else
                {
                    InputField.label.color = ColorList[curColor];
                }
            }
            else
            {
                item.ObjSelected.SetActive(false);
            }
        }
    }

    private void onClickBtnBlockDanmu(GameObject btn)
    {
        // Besides hiding the normal parent, this flag makes OnDanmakuReturn drop non-GM messages
        // while they are blocked.
        canShowDanmaku = !canShowDanmaku;
        ObjDanmakuShow.SetActive(canShowDanmaku);
        ObjDanmakuBlock.SetActive(!canShowDanmaku);
        DanmakuPanel.ObjNormalDanmakuParent.SetActive(canShowDanmaku);
    }

    private void onClickBtnShowInput(GameObject btn)
    {
        ObjInputArea.SetActive(true);
    }
    private void onClickBtnCloseInput(GameObject btn)
    {
        ObjInputArea.SetActive(false);
    }
    /// <summary>
    /// Sends 100 copies of the input through the same route as onClickSendDanmaku, without the
    /// cooldown or word review; initUI hides this button.
    /// </summary>
    private void onClickSendDanmakuTest1(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        var manager = OCFastCompetitionManager.GetInstance();
        string content = InputField.value;
        if (!string.IsNullOrEmpty(content))
        {
            for (int i = 0; i < 100; i++)
            {
                if (OCBattleDanmakuSocketManager.GetInstance().IsInOCDanmakuSocket())
                {
                    OCBattleDanmakuSocketManager.GetInstance().EmitCommentMsg(content, curColor + 1);
                }
                else if (manager.IsInOCFastCompetition())
                {
                    manager.SendDanmakuSocket(content, curColor + 1);
                }
                else
                {
                    manager.SendDanmakuPhp(content, curColor + 1);
                }
            }

            onClickBtnCloseInput(null);
        }
    }
    /// <summary>
    /// Feeds 100 copies straight into OnDanmakuReturn without any network call. (i + 1) == 0 is
    /// false for every i from 0 to 99, so each copy is a normal message.
    /// </summary>
    private void onClickSendDanmakuTest2(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        var manager = OCFastCompetitionManager.GetInstance();
        string content = InputField.value;
        if (!string.IsNullOrEmpty(content))
        {
            var danmakuObj = Instance.GetComponent<OCFastCompetitionDanmakuUI>();
            for (int i = 0; i < 100; i++)
            {
                danmakuObj.OnDanmakuReturn(content, curColor + 1, (i + 1) == 0 ? true : false);
            }

            onClickBtnCloseInput(null);
        }
    }

    /// <summary>
    /// A send is allowed only when more than sendDanmakuLimit seconds have passed since the last
    /// attempt. Example: with a limit of 1 and a last attempt at 10.0, a click at 10.8 shows the
    /// Nt_Offline_138 dialog instead.
    /// </summary>
    private void onClickSendDanmaku(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        if (Time.time - sendTime > sendDanmakuLimit)
        {
            // Stamped before the content checks, so empty or rejected text also restarts the
            // cooldown.
            sendTime = Time.time;
            string content = InputField.value;
            if (!string.IsNullOrEmpty(content))
            {
                // A false result rejects the text: a dialog is shown and the input is left as it
                // was.
                bool isBlackWords = EnvSDK.instance.ReviewWords("0", "0", 16, content, null, false);
                if (!isBlackWords)
                {
                    var dg = UIManager.GetInstance().CreateDialogClose(false);
                    dg.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
                    dg.SetTitleLabel(SystemText.Get("Nt_ChangeName_001"));
                    dg.SetText(SystemText.Get("Nt_Friend_034"), false);
                    dg.SetTextAlignment(NGUIText.Alignment.Center);
                    dg.SetPanelDepth(3000, false);
                    dg.SetSize(DialogBase.Size.S);

                    return;
                }

                var manager = OCFastCompetitionManager.GetInstance();
                // Route priority is the danmaku socket session first, then the fast-competition
                // socket, then SendDanmakuPhp; the colour goes as curColor + 1.
                if (OCBattleDanmakuSocketManager.GetInstance().IsInOCDanmakuSocket())
                {
                    OCBattleDanmakuSocketManager.GetInstance().EmitCommentMsg(content, curColor + 1);
                }
                else if (manager.IsInOCFastCompetition())
                {
                    manager.SendDanmakuSocket(content, curColor + 1);
                }
                else
                {
                    manager.SendDanmakuPhp(content, curColor + 1);
                }

                //清空
                InputField.value = string.Empty;

                //关闭输入框
                onClickBtnCloseInput(null);
            }
        }
        else
        {
            var dg = UIManager.GetInstance().CreateDialogClose(false);
            dg.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            dg.SetTitleLabel(SystemText.Get("Nt_ChangeName_001"));
            dg.SetText(SystemText.Get("Nt_Offline_138"), false);
            dg.SetTextAlignment(NGUIText.Alignment.Center);
            dg.SetPanelDepth(3000, false);
            dg.SetSize(DialogBase.Size.S);
        }
    }

    /// <summary>
    /// Entry point for received messages, which are ignored once the room state is end. GM messages
    /// always use GMColor and ignore the block toggle. Other messages need a colorIndex from 1 to 9
    /// to index ColorList.
    /// </summary>
    public void OnDanmakuReturn(string msg, int colorIndex, bool isGM)
    {
        if (OCFastCompetitionManager.GetInstance().RoomState == OCFastCompetitionManager.ERoomState.end)
        {
            return;
        }
        // 管理员弹幕通道
        if (isGM)
        {
            DanmakuPanel.AddDanmaku(msg, GMColor, isGM);
            return;
        }
        if (canShowDanmaku)
        {
            DanmakuPanel.AddDanmaku(msg, ColorList[colorIndex - 1], isGM);
        }
    }

    public void ClearDanmaku()
    {
        DanmakuPanel.ClearDanmaku();
    }

}
