/*
 * Queues incoming bullet-comment text and moves it onto the screen as pooled NGUI labels. Normal
 * messages scroll right to left along fixed horizontal rows, while GM messages rise from the
 * centre and then fade. AddDanmaku inserts data at the front of DanmakuDataList with a random
 * start delay. Update takes ready entries from the back, GetDanmakuItemView picks a row for each,
 * and tween callbacks return finished labels to DanmakuLabelPool. The rows are DanmakuItemUI
 * objects built by InitDanmaku one frame after Start, and GetDanmakuItemView depends on them.
 * ClearDanmaku resets all of this shared state at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Wizard;

public class OCFastCompetitionDanmakuPanel : MonoBehaviour
{
    public GameObject ObjDanmaku;
    public UIWidget ObjRect;
    public UILabel TxtItem;
    public GameObject ObjNormalDanmakuParent;
    public GameObject ObjGMDanmakuParent;

    /// <summary>
    /// One entry per horizontal lane of normal messages, top row first; built in InitDanmaku.
    /// </summary>
    List<DanmakuItemUI> TxtDanmakuList;
    /// <summary>
    /// Single lane shared by all GM messages; its danmakuCount is capped at gmTotalRow.
    /// </summary>
    DanmakuItemUI GMTxtDanmaku;
    List<UILabel> DanmakuLabelPool;//弹幕对象池
    /// <summary>
    /// Kept newest first: AddDanmaku inserts at index 0 and Update scans from the end, so older
    /// entries are tried first.
    /// </summary>
    List<DanmakuItemData> DanmakuDataList;//弹幕待发出数据
    /// <summary>
    /// ClearDanmaku moves these labels back into the pool, and tween finish callbacks only recycle
    /// labels still listed here.
    /// </summary>
    List<GameObject> DanmakuRunningObj;//弹幕正在运行的数据

    int showInOneFrame = 1; // 一帧发几条
    /// <summary>
    /// Seconds an entry may wait past its createTime; after that it is either forced into the
    /// least-loaded row or discarded.
    /// </summary>
    int waitTime = 30; // 发现有空位置等待时间
    /// <summary>
    /// Only the forced placement after waitTime uses this cap; normal placement needs an empty or
    /// cleared row instead.
    /// </summary>
    int maxRowDanmaku = 3; // 单行最多弹幕数
    public float showTime = 1f;

    int totalLengthInRow, totalRow, gmTotalRow;
    /// <summary>
    /// Approximate on-screen width of one character; text width is estimated as Length * WidthPixel
    /// throughout.
    /// </summary>
    const int WidthPixel = 30;
    const int HeightPixel = 30;
    /// <summary>
    /// Space left out when counting rows in InitDanmaku.
    /// </summary>
    const int StartHeightPixel = 60;
    /// <summary>
    /// Vertical spacing for GM messages, and also the distance a GM label must rise before the next
    /// one may start.
    /// </summary>
    const int GMHeightPixel = 50;

    int screenWidth, screenHeight;
    int danmuFreshTime;

    ///////////FPS显示
    int count = 0;
    /// <summary>
    /// count/deltaTime is the average frame rate since the last reset, not a per-second sample;
    /// both are reset when it drops below 15 or when ClearDanmaku runs.
    /// </summary>
    float deltaTime = 0.0f;
    float totalTime = 0;
    ////////

    void Start()
    {
        InitUI();
    }

    /// <summary>
    /// Skips placement while the frame rate is low, then places at most showInOneFrame ready
    /// entries, oldest first.
    /// </summary>
    void Update()
    {
        ////////FPS显示
        count++;
        deltaTime += Time.deltaTime;
        float FPS = count / deltaTime;
        if (deltaTime - totalTime > 1)
        {
            totalTime++;
        }

        //帧数过低 不插入新弹幕
        if (FPS < 15)
        {
            // Restarting the average lets the next frames be measured fresh; nothing new is placed
            // while the rate stays low, but tweens already running carry on.
            count = 0;
            deltaTime = 0;
            return;
        }

        int dataCount = DanmakuDataList.Count;
        if (dataCount > 0)
        {
            // i counts placed messages while j walks back from the oldest entry; RemoveAt(j)
            // during the backward walk leaves the indices still to visit unchanged.
            for (int i = 0, j = dataCount - 1; j >= 0; j--)
            {
                if (i >= showInOneFrame)
                    break;

                DanmakuItemData data = DanmakuDataList[j];
                float seconds = Time.time;
                // Entries whose random delay from AddDanmaku hasn't elapsed stay queued.
                if (data.createTime > seconds)
                {
                    continue;
                }

                DanmakuItemUI itemView = GetDanmakuItemView(data);

                if (itemView != null)
                {
                    i++;

                    DanmakuDataList.RemoveAt(j);

                    UILabel item;

                    // Reuse a pooled label if there is one; otherwise clone the TxtItem template
                    // under ObjDanmaku.
                    if (DanmakuLabelPool.Count > 0)
                    {
                        item = DanmakuLabelPool[0];
                        DanmakuLabelPool.RemoveAt(0);
                    }
                    else
                    {
                        item = NGUITools.AddChild(ObjDanmaku, TxtItem.gameObject).GetComponent<UILabel>();
                    }
                    // -- 赋值
                    itemView.danmakuCount++;
                    item.text = data.content;
                    item.color = data.strColor;
                    // The first child is shown only on GM messages.
                    item.transform.GetChild(0).gameObject.SetActive(data.isGM);
                    MonoUtils.SetActive(item, true);
                    item.alpha = 1;
                    DanmakuRunningObj.Add(item.gameObject);

                    if (data.isGM)
                    {
                        // GM labels draw above normal ones, which use depth 100.
                        item.depth = 999;
                        item.transform.parent = ObjGMDanmakuParent.transform;
                        item.pivot = UIWidget.Pivot.Top;
                        item.transform.localPosition = itemView.gmStartPos;
                        TweenAlpha ta = item.GetComponent<TweenAlpha>();
                        if (ta != null)
                        {
                            ta.enabled = false;
                        }
                        // For GM messages, data.speed is the rise duration in seconds (9 from
                        // AddDanmaku). After reaching gmEndPos the label fades over 0.5 s, then
                        // returns to the pool and the lane count drops.
                        TweenPosition.Begin(item.gameObject, data.speed, itemView.gmEndPos).SetOnFinished(() =>
                        {
                            ta = TweenAlpha.Begin(item.gameObject, 0.5f, 0);
                            ta.SetOnFinished(() =>
                            {
                                MonoUtils.SetActive(item, false);
                                itemView.danmakuCount--;
                                DanmakuLabelPool.Add(item);
                                DanmakuRunningObj.Remove(item.gameObject);

                                // Clear the lane's last-item slot only if no newer GM label has
                                // taken it; otherwise the spacing check in GetDanmakuItemView
                                // would lose track of the newer one.
                                if (itemView.lastDanmakuDic[data.speed] == item)
                                {
                                    itemView.lastDanmakuDic[data.speed] = null;
                                }
                            });
                        });
                    }
                    else
                    {
                        item.depth = 100;
                        item.transform.parent = ObjNormalDanmakuParent.transform;
                        item.pivot = UIWidget.Pivot.TopLeft;
                        item.transform.localPosition = itemView.startPos;
                        TweenAlpha ta = item.GetComponent<TweenAlpha>();
                        if (ta != null)
                        {
                            ta.enabled = false;
                        }
                        // The end point lies fully past the left edge: half the width plus the
                        // estimated text width.
                        Vector3 endPos = new Vector3(-screenWidth / 2f - data.content.Length * WidthPixel,
                                               itemView.startPos.y,
                                               0);
                        float speed = data.speed;
                        // Travel time works out to distance * speed / screenWidth, so speed is the
                        // number of seconds needed to cross one screen width, and larger values
                        // are slower. Example: with a width of 1200, a 4-character message gets
                        // speed 15, endPos.x = -600 - 120 = -720, distance 1320, distSecond 80,
                        // time 16.5 s.
                        float distSecond = screenWidth / speed;
                        float time = Mathf.Abs(endPos.x - itemView.startPos.x) / distSecond;
                        if (itemView.lastDanmakuDic.ContainsKey(data.speed))
                        {
                            var lastItem = itemView.lastDanmakuDic[data.speed];
                            if (lastItem != null && lastItem.gameObject.activeInHierarchy)
                            {
                                if (lastItem.GetComponentsInChildren<UILabel>(true).Length < 1)//保证没有child
                                {
                                    lastItem.GetComponent<TweenPosition>().enabled = false;
                                    lastItem.transform.parent = item.transform;
                                }
                            }
                        }
                        // On arrival, every label in this label's hierarchy that is still in
                        // DanmakuRunningObj, the label itself included, is moved back under the
                        // normal parent, pooled and hidden, and the lane count drops once per
                        // label.
                        TweenPosition.Begin(item.gameObject, time, endPos).SetOnFinished(() =>
                        {
                            foreach (var child in item.GetComponentsInChildren<UILabel>(true))
                            {
                                if (DanmakuRunningObj.Contains(child.gameObject))
                                {
                                    itemView.danmakuCount--;
                                    child.transform.parent = ObjNormalDanmakuParent.transform;
                                    DanmakuLabelPool.Add(child);
                                    DanmakuRunningObj.Remove(child.gameObject);
                                    MonoUtils.SetActive(child, false);
                                }
                            }
                            // Same guard as the GM path: keep the slot if a newer label holds it.
                            if (itemView.lastDanmakuDic[data.speed] == item)
                            {
                                itemView.lastDanmakuDic[data.speed] = null;
                            }
                            MonoUtils.SetActive(item, false);
                        });
                    }

                    // Record this label as the lane's latest for its speed; GetDanmakuItemView
                    // checks these to decide when the lane has room again. Because the key is the
                    // speed, a lane tracks one label per speed value.
                    if (itemView.lastDanmakuDic.ContainsKey(data.speed))
                    {
                        itemView.lastDanmakuDic[data.speed] = item;
                    }
                    else
                    {
                        itemView.lastDanmakuDic.Add(data.speed, item);
                    }
                }
                else if(itemView == null && Time.time - data.createTime > waitTime)//正常弹幕超时后丢弃
                {
                    // Reached only when no lane was found. GetDanmakuItemView already tried a
                    // forced placement for normal entries past waitTime, so these are dropped; GM
                    // entries past waitTime are dropped here too.
                    DanmakuDataList.RemoveAt(j);
                }
            }
        }
    }

    /// <summary>
    /// Returns a lane, or null to keep the entry waiting. GM entries use the single GM lane. Normal
    /// entries try, in order, an empty row, then a row whose tracked labels have all fully entered
    /// the screen, then, after waitTime, the least-loaded row.
    /// </summary>
    public DanmakuItemUI GetDanmakuItemView(DanmakuItemData data)
    {
        if (data.isGM)
        {
            // The GM lane is full when its running count reaches gmTotalRow.
            if (GMTxtDanmaku.danmakuCount >= gmTotalRow)//没有位置 等待
            {
                return null;
            }

            bool tag = true;
            foreach (var data1 in GMTxtDanmaku.lastDanmakuDic.Values)
            {
                // Blocked while any tracked GM label is still within GMHeightPixel of gmStartPos.
                // Example: with a start y of 0, a label at y 40 gives 40 - 50 <= 0, so the entry
                // waits; at y 60 it does not.
                if (data1 != null
                    && data1.transform.localPosition.y - GMHeightPixel <= GMTxtDanmaku.gmStartPos.y) //上一条尚未离开起始位置
                {
                    tag = false;
                    break;
                }
            }
            if (tag)
            {
                return GMTxtDanmaku;
            }
            else
            {
                return null;
            }

        }

        // First pass: the topmost row with nothing running.
        for (int i = 0; i < TxtDanmakuList.Count; i++)
        {
            DanmakuItemUI dit = TxtDanmakuList[i];
            if (dit.danmakuCount == 0)
            {
                return dit;
            }
        }

        for (int i = 0; i < TxtDanmakuList.Count; i++)
        {
            DanmakuItemUI dit = TxtDanmakuList[i];
            bool tag = true;
            foreach (var data1 in dit.lastDanmakuDic.Values)
            {
                // A row is still busy while any tracked label's right edge (x plus estimated
                // width) has not passed startPos.x. Example: with startPos.x 600, a 4-character
                // label at x 500 reaches 620, so the row is skipped.
                if (data1 != null
                    && data1.transform.localPosition.x + data1.text.Length * WidthPixel >= dit.startPos.x)
                {
                    tag = false;
                    break;
                }
            }
            if (tag)
            {
                return dit;
            }
        }

        // Fallback for entries waiting longer than waitTime: choose the row with the fewest
        // running labels (the first one on a tie) and accept it only if it is under maxRowDanmaku.
        // If this fails as well, Update discards the entry.
        if (Time.time - data.createTime > waitTime)
        {
            int count = int.MaxValue;
            int row = 0;
            for (int i = 0; i < TxtDanmakuList.Count; i++)
            {
                DanmakuItemUI dit = TxtDanmakuList[i];
                if (dit.danmakuCount < count)
                {
                    row = i;
                    count = dit.danmakuCount;
                }
            }

            if (count < maxRowDanmaku)
            {
                return TxtDanmakuList[row];
            }
        }

        return null;
    }

    /// <summary>
    /// Creates the lists that AddDanmaku and Update use; Start calls it. UpdateAnchors refreshes
    /// ObjRect's anchoring before its size is read one frame later.
    /// </summary>
    public void InitUI()
    {
        DanmakuLabelPool = new List<UILabel>();
        DanmakuDataList = new List<DanmakuItemData>();
        DanmakuRunningObj = new List<GameObject>();

        ObjRect.UpdateAnchors();

        StartCoroutine(InitDanmaku());
    }

    /// <summary>
    /// Row layout comes from ObjRect's size. Example: 1280x720 gives totalRow = (720 - 60) / 30 =
    /// 22, with row 0 starting at (640, 300) and each following row 30 px lower, and gmTotalRow =
    /// 660 / 50 = 13. The GM lane rises from (0, 0) to y = 360 - 60 = 300.
    /// </summary>
    public IEnumerator InitDanmaku()
    {
        //等待1帧，获取真实ScreenWidth/ScreenHeight
        yield return null;
        screenWidth = ObjRect.width;
        totalLengthInRow = screenWidth / WidthPixel;

        screenHeight = ObjRect.height;
        totalRow = (screenHeight - StartHeightPixel) / HeightPixel;

        TxtDanmakuList = new List<DanmakuItemUI>();
        for (int i = 0; i < totalRow; i++)
        {
            DanmakuItemUI item = new DanmakuItemUI();
            item.rowIndex = i;
            item.startPos = new Vector3(screenWidth / 2f,
                                    screenHeight / 2f - i * HeightPixel - HeightPixel * 2,
                                    0);
            item.gmStartPos = new Vector3(0,
                                    (screenHeight / 2 + GMHeightPixel),
                                    0);
            TxtDanmakuList.Add(item);
        }

        gmTotalRow = (screenHeight - StartHeightPixel) / GMHeightPixel;
        GMTxtDanmaku = new DanmakuItemUI();
        GMTxtDanmaku.gmEndPos = new Vector3(0, screenHeight / 2f - HeightPixel * 2, 0);
        GMTxtDanmaku.gmStartPos = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 添加弹幕
    /// </summary>
    /// <param name="content"></param>
    public void AddDanmaku(string content, Color contentColor, bool isGM)
    {
        DanmakuItemData data = new DanmakuItemData();
        data.content = content;
        data.strColor = contentColor;
        data.isGM = isGM;
        // Speed is the time to cross one screen width (see Update): texts of up to 5 characters
        // get 15 and scroll slowest, 6 to 10 characters get 9, and over 10 get 6. GM messages get
        // 9, which is used as their rise time.
        if (isGM)
        {
            data.speed = 9;
        }
        else
        {
            if (content.Length > 10)
            {
                data.speed = 6;
            }
            else if (content.Length > 5)
            {
                data.speed = 9;
            }
            else
            {
                data.speed = 15;
            }
        }
        // In a live competition or a danmaku socket session, messages show without delay.
        // Otherwise the delay spread comes from the Nt_Offline_139 text, or 5 when that text isn't
        // an integer.
        if (OCFastCompetitionManager.GetInstance().IsInOCFastCompetition() || 
            OCBattleDanmakuSocketManager.GetInstance().IsInOCDanmakuSocket())
        {
            danmuFreshTime = 0;//vs赛弹幕实时获取
        }
        else
        {
            int freshTime = 1;
            if (int.TryParse(SystemText.Get("Nt_Offline_139"), out freshTime))
            {
                danmuFreshTime = freshTime;
            }
            else
            {
                danmuFreshTime = 5;
            }
        }
        // Integer Random.Range excludes the maximum, so a spread of 5 gives a delay of 0 to 4
        // whole seconds, and a spread of 0 gives 0.
        int time = Random.Range(0, danmuFreshTime);
        data.createTime = Time.time + time;
        // Inserting at the front keeps the list newest first for Update's backward scan.
        DanmakuDataList.Insert(0, data);
    }

    /// <summary>
    /// Resets the frame-rate average, hides every label under both parents, empties each lane's
    /// tracking, returns running labels to the pool and drops all pending data.
    /// </summary>
    public void ClearDanmaku()
    {
        count = 0;
        deltaTime = 0;
        int childCount = ObjNormalDanmakuParent.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            ObjNormalDanmakuParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        childCount = ObjGMDanmakuParent.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            ObjGMDanmakuParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (TxtDanmakuList != null)
        {
            var valueCount = TxtDanmakuList.Count;
            for (int i = 0; i < valueCount; i++)
            {
                DanmakuItemUI itemView = TxtDanmakuList[i];
                itemView.lastDanmakuDic.Clear();
                itemView.danmakuCount = 0;
            }
        }
        if (GMTxtDanmaku != null && GMTxtDanmaku.lastDanmakuDic != null)
        {
            GMTxtDanmaku.lastDanmakuDic.Clear();
            GMTxtDanmaku.danmakuCount = 0;
            // Running labels are pooled here, before DanmakuRunningObj is cleared below, because
            // the finish callbacks only recycle labels still listed there.
            var valueCount = DanmakuRunningObj.Count;
            for (int i = 0; i < valueCount; i++)
            {
                UILabel item = DanmakuRunningObj[i].GetComponent<UILabel>();
                DanmakuLabelPool.Add(item);
            }
        }
        if (DanmakuRunningObj != null)
        {
            DanmakuRunningObj.Clear();
        }
        if (DanmakuDataList != null)
        {
            DanmakuDataList.Clear();
        }
    }
}
