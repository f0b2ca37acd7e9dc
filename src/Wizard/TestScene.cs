/*
 * On Start, copies the inspector flag isInternalLoad into ToolboxGame.isLoadFromLocal, so local
 * loading is on only when the flag is set.
 */
namespace Wizard
{
	using UnityEngine;

	public class TestScene : MonoBehaviour
	{
		/// <summary>
		/// 内部测试版か
		/// </summary>
		[SerializeField] private bool isInternalLoad;

		private void Start()
		{
			if (isInternalLoad)
			{
				ToolboxGame.isLoadFromLocal = true;
			}
			else
			{
				// 外部用は再配布なので、ローカルから読み込まないようにしておきます。
				ToolboxGame.isLoadFromLocal = false;
			}
		}
	}
}
