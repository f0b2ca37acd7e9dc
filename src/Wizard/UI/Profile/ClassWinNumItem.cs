using UnityEngine;

namespace Wizard.UI.Profile
{
	/// <summary>One class's row of the win counts: class icon, count and bar.</summary>
	public class ClassWinNumItem : MonoBehaviour
	{
		[SerializeField]
		private UISprite _sprite;

		[SerializeField]
		private UISprite _spriteBar;

		[SerializeField]
		private UILabel _winNumLabel;

		public void SetSprite(string spriteName)
		{
			_sprite.spriteName = spriteName;
		}

		public void SetSpriteBar(string spriteName)
		{
			_spriteBar.spriteName = spriteName;
		}

		public void SetWinNumLabel(int winNum)
		{
			_winNumLabel.text = winNum.ToString();
		}

		/// <summary>Fills the bar to rate, 0 to 1.</summary>
		public void SetWinNumBar(float rate)
		{
			_spriteBar.fillAmount = rate;
		}
	}
}
