/*
 * Title-screen step that shows the SDK's init agreement and turns the SDK's reply code into the
 * IsFinished or IsCanceled flag.
 */
using NtUniSdk.Unity3d;
using UnityEngine;
using Wizard;
using Wizard.Title;

namespace Zenvalor
{
    public class ProtocolSignUpProc : ITitleProc
    {
        public const string Agreement_Confirm = "0";
        public const string Agreement_Accept = "1";
        public const string Agreement_Reject = "2";
        public const string Agreement_NotNeedShow = "3";

        public bool IsFinished { get; private set; }
        public bool IsCanceled { get; private set; }

        public void Start()
        {
            // Common packages skip the agreement and finish at once.
            if(SdkU3d.isCommonPackage())
            {
                IsFinished = true;
                return;
            }

            // The handler is assigned before ShowInitAgreement so the reply cannot arrive
            // unhandled, and the assignment replaces any earlier handler. Codes other than the
            // four constants leave both flags false, so the step keeps waiting.
            SdkU3dCallbackMessage.OnProtocolFinishCallback = (code) =>
            {
                switch (code)
                {
                    case Agreement_Confirm:
                    case Agreement_Accept:
                    case Agreement_NotNeedShow:
                        IsFinished = true;
                        break;
                    case Agreement_Reject:
                        IsCanceled = true;
                        break;
                    default:
                        break;
                }
            };
            SdkU3d.ShowInitAgreement();
        }
    }
}
