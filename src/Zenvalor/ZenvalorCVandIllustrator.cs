/*
 * Shows a two-line credit panel over a background sprite: a cv line with a system-text prefix, and
 * an illustrator line.
 */
using UnityEngine;
using DG.Tweening;
using Common.Extensions;
using Wizard;

namespace Zenvalor
{
    public class ZenvalorCVandIllustrator: MonoBehaviour
    {
        [SerializeField] private UISprite spr_BG;
        [SerializeField] private UILabel lbl_cvInfo;
        [SerializeField] private UILabel lbl_illustratorInfo;

        void Start()
        {
            UIManager.GetInstance().AttachAtlas(this.gameObject);
        }

        public void SetDataInfo(string cvInfo = "", string illustratorInfo = "")
        {
            // If the object is destroyed or either label is unassigned, the background is hidden
            // and nothing else changes.
            if (this.gameObject == null
                || lbl_cvInfo == null
                || lbl_illustratorInfo == null)
            {
                MonoUtils.SetActive(spr_BG , false);
                return;
            }
            MonoUtils.SetActive(spr_BG, true);

            // Empty text clears its label. Non-empty cv text gets the Card_0149 system text as a
            // prefix, while illustrator text is shown as given.
            if (string.IsNullOrEmpty(cvInfo))
            {
                lbl_cvInfo.text = string.Empty;
            }
            else
            {
                lbl_cvInfo.text = Data.SystemText.Get("Card_0149") + cvInfo;
            }

            if (string.IsNullOrEmpty(illustratorInfo))
            {
                lbl_illustratorInfo.text = string.Empty;
            }
            else
            {
                lbl_illustratorInfo.text = illustratorInfo;
            }

            // The cv label is moved back to its parent's origin after every update.
            lbl_cvInfo.transform.localPosition = Vector3.zero;
        }
    }
}
