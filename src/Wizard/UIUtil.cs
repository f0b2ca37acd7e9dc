using System.Text;

namespace Wizard
{
	/// <summary>Small helpers for building UI text.</summary>
	public static class UIUtil
	{
		private static readonly StringBuilder tempStringBuilder = new StringBuilder();

		/// <summary>One shared builder, emptied on each call; use it before the next call.</summary>
		public static StringBuilder GetTempStringBuilder()
		{
			tempStringBuilder.Length = 0;
			return tempStringBuilder;
		}

		public static void SetLocalPositionY(UnityEngine.Transform transform, float y)
		{
			UnityEngine.Vector3 position = transform.localPosition;
			transform.localPosition = new UnityEngine.Vector3(position.x, y, position.z);
		}

		/// <summary>The name of a format that has one; empty for the others.</summary>
		public static string GetFormatName(Format format)
		{
			switch (format) {
			case Format.Rotation:
				return Data.SystemText.Get("Common_0154");
			case Format.PreRotation:
				return Data.SystemText.Get("Common_0163");
			case Format.Unlimited:
				return Data.SystemText.Get("Common_0155");
			case Format.Crossover:
				return Data.SystemText.Get("Common_0166");
			default:
				return string.Empty;
			}
		}
	}
}
