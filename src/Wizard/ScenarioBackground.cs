/*
 * Holds the three Image layers of a scenario background and swaps their sprites by id from the
 * table that Init receives, which Scenario fills while it loads. Init must run before SetBg, and
 * Destroy empties the sprites and drops the table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>背景: the scenario's background sprites, the tap collider over the screen and the filter layer.</summary>
	public class ScenarioBackground : MonoBehaviour
	{
		[SerializeField]
		private GameObject _collider = null;

		[SerializeField]
		private UnityEngine.UI.Image _backSprite = null;

		[SerializeField]
		private UnityEngine.UI.Image _frontSprite = null;

		[SerializeField]
		private UnityEngine.UI.Image _filterSprite = null;

		private Dictionary<string, ScenarioData.BgData> _bgList;

		public void Init(Camera camera, Dictionary<string, ScenarioData.BgData> bgList)
		{
			_bgList = bgList;
		}

		/// <summary>Shows the named background.</summary>
		public void SetBg(string id)
		{
			// The indexer throws KeyNotFoundException for an id that no background command named
			// in its slot 0, since only those are in the table.
			var data = _bgList[id];
			_backSprite.sprite = data.BackSprite;
			_frontSprite.sprite = data.FrontSprite;
			_filterSprite.sprite = data.FilterSprite;
		}

		public UIEventListener GetColliderEventListener()
		{
			return UIEventListener.Get(_collider);
		}

		public void SetFilterLayer(int layer)
		{
			_filterSprite.gameObject.layer = layer;
		}

		public void Destroy()
		{
			_backSprite.sprite = null;
			_frontSprite.sprite = null;
			_filterSprite.sprite = null;
			_bgList = null;
		}
	}
}
