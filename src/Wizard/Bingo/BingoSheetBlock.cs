using System.Collections;
using UnityEngine;

namespace Wizard.Bingo
{
	/// <summary>One square of the bingo sheet: its number, its treasure box and its stamp, which drops and lights up in turn.</summary>
	public class BingoSheetBlock : MonoBehaviour
	{
		[SerializeField]
		private UILabel _numLabel;
		[SerializeField]
		private UISprite _treasureBox;
		[SerializeField]
		private UITexture _stamp;
		[SerializeField]
		private GameObject _light;

		private static readonly string[] LINE_SE = { "se_sys_bng_line_01", "se_sys_bng_line_02", "se_sys_bng_line_03", "se_sys_bng_line_04", "se_sys_bng_line_05", "se_sys_bng_line_06",
			"se_sys_bng_line_07", "se_sys_bng_line_08", "se_sys_bng_line_09", "se_sys_bng_line_10", "se_sys_bng_line_11", "se_sys_bng_line_12" };

		public void SetNumLabel(int displayId, int maxPerLine)
		{
			_numLabel.text = displayId.ToString();
		}

		public void SetBlockScale(float scale)
		{
			transform.localScale = Vector3.one * scale;
		}

		/// <summary>Shows the number, the box of gradeId (0: none) and, on an opened square, the stamp.</summary>
		public void SetPartsVisible(bool isNumVisible, int gradeId, bool isOpen)
		{
			_numLabel.gameObject.SetActive(isNumVisible);
			_treasureBox.gameObject.SetActive(gradeId > 0 && !isOpen);
			_stamp.gameObject.SetActive(isOpen);
			_light.SetActive(false);
		}

		public void SetStampTexture(Texture texture)
		{
			_stamp.mainTexture = texture;
		}

		/// <summary>Puts the stamp back up, clear, before it drops.</summary>
		public void ResetStampTexture()
		{
			_stamp.alpha = 0f;
			_stamp.transform.localScale = Vector3.one * 2f;
		}

		public void SetStampVisible(bool isVisible)
		{
			_stamp.gameObject.SetActive(isVisible);
		}

		public void StampDown(float delay)
		{
			StartCoroutine(Delayed(delay, () => {
				_stamp.alpha = 1f;
				_stamp.transform.localScale = Vector3.one;
				_treasureBox.gameObject.SetActive(false);
			}));
		}

		/// <summary>Plays the sound of the lineIndex-th completed line after delay.</summary>
		public void PlaySe(int lineIndex, float delay)
		{
			string se = LINE_SE[Mathf.Min(lineIndex, LINE_SE.Length - 1)];
			StartCoroutine(Delayed(delay, () => GameMgr.GetIns().GetSoundMgr().PlaySeByStr(se, se)));
		}

		public void LightOn(float delay)
		{
			StartCoroutine(Delayed(delay, () => _light.SetActive(true)));
		}

		/// <summary>Stops the drops and lights still to come and shows the square as it ends.</summary>
		public void CancelAnimations()
		{
			StopAllCoroutines();
			if (_stamp.gameObject.activeSelf) {
				_stamp.alpha = 1f;
				_stamp.transform.localScale = Vector3.one;
			}
		}

		private IEnumerator Delayed(float delay, System.Action action)
		{
			yield return new WaitForSeconds(delay);
			action();
		}
	}
}
