using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard.Bingo
{
	/// <summary>A bingo ball of the draw: it falls to its place, glows, then shows its number.</summary>
	public class BingoBall : MonoBehaviour
	{
		[SerializeField]
		private UISprite _ballSprite;
		[SerializeField]
		private UILabel _numLabel;
		/// <summary>How far the ball falls, from where it starts to where it rests.</summary>
		[SerializeField]
		private Vector3 _ballMovement = new Vector3(0f, -400f, 0f);

		private int _num;
		private Coroutine _fall;

		public Vector3 GetBallMovement()
		{
			return _ballMovement;
		}

		/// <summary>Shows the opened ball (true) or the closed one.</summary>
		public void SetBallSprite(bool isOpen)
		{
			_ballSprite.spriteName = isOpen ? "bingo_ball_open" : "bingo_ball_close";
			_numLabel.gameObject.SetActive(false);
		}

		public void SetBallNum(int num)
		{
			_num = num;
		}

		/// <summary>Shows the ball's number.</summary>
		public void SetNumSprite()
		{
			_numLabel.text = _num.ToString();
			_numLabel.gameObject.SetActive(true);
		}

		/// <summary>After delay, the ball falls from above to pos in BingoPage.BALL_FALL_TIME seconds.</summary>
		public void PlayTweenAnimation(Vector3 pos, float delay)
		{
			transform.localPosition = pos - _ballMovement;
			_fall = StartCoroutine(Fall(pos, delay));
		}

		private IEnumerator Fall(Vector3 pos, float delay)
		{
			yield return new WaitForSeconds(delay);
			Vector3 from = transform.localPosition;
			for (float t = 0f; t < BingoPage.BALL_FALL_TIME; t += Time.deltaTime) {
				transform.localPosition = Vector3.Lerp(from, pos, t / BingoPage.BALL_FALL_TIME);
				yield return null;
			}
			transform.localPosition = pos;
		}

		/// <summary>After delay + fallTime, the effect plays in container at height y; gives the assets it loaded.</summary>
		public List<string> PlayDustEffect(string effectName, GameObject container, float fallTime, float y, float delay)
		{
			string path = Cute.Toolbox.ResourcesManager.GetAssetTypePath(effectName, Cute.ResourcesManager.AssetLoadPathType.Effect2D);
			StartCoroutine(Dust(path, container, y, delay + fallTime));
			return new List<string> { path };
		}

		private IEnumerator Dust(string path, GameObject container, float y, float delay)
		{
			yield return new WaitForSeconds(delay);
			GameObject effect = NGUITools.AddChild(container, Cute.Toolbox.ResourcesManager.LoadObject(path) as GameObject);
			effect.transform.position = new Vector3(transform.position.x, y, 0f);
		}

		/// <summary>Plays the effect on the ball; gives the assets it loaded.</summary>
		public List<string> PlayEffect(string effectName, bool isLoop)
		{
			string path = Cute.Toolbox.ResourcesManager.GetAssetTypePath(effectName, Cute.ResourcesManager.AssetLoadPathType.Effect2D);
			NGUITools.AddChild(gameObject, Cute.Toolbox.ResourcesManager.LoadObject(path) as GameObject);
			return new List<string> { path };
		}

		/// <summary>Stops the fall and the effects still to come.</summary>
		public void StopCoroutine()
		{
			StopAllCoroutines();
			_fall = null;
		}
	}
}
