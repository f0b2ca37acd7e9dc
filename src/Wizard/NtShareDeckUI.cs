/*
 * Shows a deck's name and win rate on share-image labels, then loads the leader skin texture and
 * the card art. Init must run first, because LoadResources reads the skin id, card ids and card
 * cap that Init stores. LoadResources runs its callback inside the load-complete callback, after
 * the skin texture is set and the card load call has returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>The deck image shared to social channels: name, class, leader skin, cards and win rate.</summary>
	public class NtShareDeckUI : MonoBehaviour
	{
		[SerializeField]
		private UILabel _deckNameLabel;

		[SerializeField]
		private UILabel _winRateLabel;

		[SerializeField]
		private UITexture _skinTexture;

		private int _skinId;
		private int[] _cardIds;
		private int _cardMax;

		public void Init(string deckName, int clan, int skinId, int[] cardIds, int winRate, int deckType, int cardMax, CardMaster.CardMasterId cardMasterId)
		{
			_deckNameLabel.text = deckName;
			// The win rate is shown as given, followed by a percent sign: 57 becomes "57%".
			_winRateLabel.text = winRate + "%";
			_skinId = skinId;
			_cardIds = cardIds;
			_cardMax = cardMax;
		}

		/// <summary>Loads the leader skin and card art, then runs onLoaded.</summary>
		public void LoadResources(Action onLoaded)
		{
			var resMgr = Cute.Toolbox.ResourcesManager;
			var paths = new List<string> { resMgr.GetAssetTypePath(_skinId.ToString(), Cute.ResourcesManager.AssetLoadPathType.ClassCharaBase, false) };
			resMgr.StartCoroutine_LoadAssetGroupAsync(paths, () =>
			{
				_skinTexture.mainTexture = resMgr.LoadObject(resMgr.GetAssetTypePath(_skinId.ToString(), Cute.ResourcesManager.AssetLoadPathType.ClassCharaBase, true)) as Texture;
				// Only the first cardMax ids go to the card loader: 40 ids with cardMax 30 gives
				// GetRange(0, 30), while 20 ids gives all 20.
				ToolboxGame.UIManager.CardLoadSelect(gameObject, new List<int>(_cardIds).GetRange(0, Math.Min(_cardIds.Length, _cardMax)), gameObject.layer, true);
				onLoaded();
			});
		}
	}
}
