/*
 * MonoBehaviour placed on the DCToolManager object; OnSdkMsgCallback ignores every message.
 */
using UnityEngine;
using UniSDK;
using Cute;

namespace UniSDK.Dctool
{
    public class DCToolCallbackMessage : MonoBehaviour
    {
        public void OnSdkMsgCallback(string msg)
        {

        }
    }
}
