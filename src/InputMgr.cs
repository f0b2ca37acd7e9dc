/// <summary>Input state shared by the screens: whether the back key may act now.</summary>
public class InputMgr
{
	public bool isBackKeyEnable = true;

	public void Update()
	{
	}
}
