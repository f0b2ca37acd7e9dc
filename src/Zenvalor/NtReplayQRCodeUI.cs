/*
 * Fills a replay-code panel with a formatted code label, a fixed tip label and the QR code texture
 * passed in by the caller.
 */
using Common.Extensions;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Wizard;

namespace Zenvalor
{
    public class NtReplayQRCodeUI : MonoBehaviour
    {
        [SerializeField] private UITexture TextureQRCode;
        [SerializeField] private UILabel LabelReplayCode;
        [SerializeField] private UILabel LabelReplayCodeTip;

        public void Init(string replay_code, Texture qr_code)
        {
            // The replay code is passed to SystemText.Get together with the Nt_Replay_008 key.
            LabelReplayCode.text = Data.SystemText.Get("Nt_Replay_008", replay_code);
            LabelReplayCodeTip.text = Data.SystemText.Get("Nt_Replay_009");
            TextureQRCode.mainTexture = qr_code;
        }
    } 
}
