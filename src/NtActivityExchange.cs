using UnityEngine;

/// <summary>The exchange dialog's content of one camp of the cheer event.</summary>
public class NtActivityExchange : MonoBehaviour
{
	public int Camp { get; private set; }
	public DialogBase Dialog { get; private set; }
	public NtActivityPanel Panel { get; private set; }

	public void Init(int camp, DialogBase dialog, NtActivityPanel panel)
	{
		Camp = camp;
		Dialog = dialog;
		Panel = panel;
	}
}
