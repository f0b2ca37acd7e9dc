/*
 * Fills one mission row with its text and progress, wrapping progress in an NGUI colour tag once
 * finishProcess reaches needProcess.
 */
using UnityEngine;
using Wizard;


public class NtBackFlowMissionItem : MonoBehaviour
{
    public UILabel Des;
    public UILabel Process;

    public void SetData(BackFlowActivityInfo.BFMissionInfo data)
    {
        // Turns a literal backslash-n into line breaks and writes the result back into the data
        // object.
        data.name = data.name.Replace("\\n", "\n");
        Des.text = data.name;
        if (data.finishProcess >= data.needProcess)
        {
            Process.text = "[58ff1d](" + data.finishProcess.ToString() + "/" + data.needProcess.ToString() + ")[-]";
        }
        else
        {
            Process.text = "(" + data.finishProcess.ToString() + "/" + data.needProcess.ToString() + ")";
        }
    }
}
