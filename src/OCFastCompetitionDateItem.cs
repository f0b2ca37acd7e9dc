/*
 * Shows a time label and a count, and pages a horizontally laid-out grid one cell at a time with
 * left and right buttons. Scrolling is clamped between the grid's starting position and a point
 * number - 2 cells to the left.
 */
using UnityEngine;
using Wizard;

public class OCFastCompetitionDateItem : MonoBehaviour
{
    public UILabel _time;
    public UILabel _number;//Nt_Offline_306
    public GameObject leftButton;
    public GameObject rightButton;
    public UIGrid gridScroll;

    private Vector3 startPos;
    private Vector3 endPos;

    public void init(string time, int number)
    {
        _time.text = time;
        _number.text = SystemText.Get("Nt_Offline_306", new string[] {number.ToString() });
        UIEventListener.Get(leftButton).onClick = OnClickLeft;
        UIEventListener.Get(rightButton).onClick = OnClickRight;

        startPos = gridScroll.transform.localPosition;
        // Example: 5 items with a cellWidth of 100 put endPos 300 px left of startPos.
        endPos = gridScroll.transform.localPosition + Vector3.left * gridScroll.cellWidth * (number -2);

        leftButton.SetActive(false);
    }

    public void OnClickLeft(GameObject go)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SLIDE_BTN);

        // The step is taken from the current position, which may be mid-tween after quick clicks.
        // If the target reaches or passes the start, the grid is clamped to startPos and the left
        // button hides.
        Vector3 tmp = gridScroll.transform.localPosition + Vector3.right * gridScroll.cellWidth;
        TweenPosition.Begin(gridScroll.gameObject, 0.2f, tmp);
        if (!rightButton.activeSelf)
        {
            rightButton.SetActive(true);
        }

        if (tmp.x >= startPos.x)
        {
            leftButton.SetActive(false);
            TweenPosition.Begin(gridScroll.gameObject, 0.2f, startPos);
        }
    }

    public void OnClickRight(GameObject go)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SLIDE_BTN);

        Vector3 tmp = gridScroll.transform.localPosition + Vector3.left * gridScroll.cellWidth;
        TweenPosition.Begin(gridScroll.gameObject, 0.2f, tmp);
        if (!leftButton.activeSelf)
        {
            leftButton.SetActive(true);
        }

        // Mirror of OnClickLeft: at or past endPos the grid is clamped there and the right button
        // hides.
        if (tmp.x <= endPos.x)
        {
            rightButton.SetActive(false);
            TweenPosition.Begin(gridScroll.gameObject, 0.2f, endPos);
        }
    }
}
