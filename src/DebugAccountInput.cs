using UnityEngine;

/// <summary>
/// Debug sign-in form of the common package: code 1 signs in as a typed viewer id, otherwise as a
/// typed udid.
/// </summary>
public class DebugAccountInput : MonoBehaviour
{
	private static DebugAccountInput s_Instance;

	public int Code;
	public string ViewerIdText = "";
	public string UdidText = "";

	void Awake()
	{
		s_Instance = this;
	}

	public static DebugAccountInput GetInstance()
	{
		return s_Instance;
	}

	public int GetCode()
	{
		return Code;
	}

	/// <summary>The viewer id if it is 9 digits, else 0.</summary>
	public int GetViewerID()
	{
		int id;
		if (ViewerIdText.Length == 9 && int.TryParse(ViewerIdText, out id)) {
			return id;
		}
		return 0;
	}

	/// <summary>The udid if it is 36 characters, else "".</summary>
	public string GetUDID()
	{
		return UdidText.Length == 36 ? UdidText : "";
	}
}
