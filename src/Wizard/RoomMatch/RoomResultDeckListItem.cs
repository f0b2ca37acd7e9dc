/*
 * Fills one result row for a multi-deck two-pick room. The row shows the deck number, the player's
 * class icon and name, the opponent's class, a win or lose marker, and a preview of the deck. The
 * preview DeckUI is built from a prefab on the first Initialize call and reused on later calls.
 * Its click handler reads _index when the click happens, so a reused row reports its latest index.
 */
using UnityEngine;
using Cute;
using Wizard.RoomMatch;

namespace Wizard.RoomMatch
{
	public class RoomResultDeckListItem : MonoBehaviour
	{
		[SerializeField]
		private FlexibleGrid _grid;
		[SerializeField]
		private UILabel _noLabel;
		[SerializeField]
		private UISprite _classIconSprite;
		[SerializeField]
		private UILabel _classNameLabel;
		[SerializeField]
		private UILabel _opponentClassLabel;
		[SerializeField]
		private GameObject _resultWinObj;
		[SerializeField]
		private GameObject _resultLoseObj;
		[SerializeField]
		private DeckUI _prefabDeckUI;
		[SerializeField]
		private GameObject _deckUIRoot;

		private DeckUI _deckUI;
		/// <summary>
		/// Stays -1 until Initialize runs. The click lambda reads this field at click time instead
		/// of capturing the index argument.
		/// </summary>
		private int _index = -1;

		public void Initialize(int index, RoomTwoPickMultiDeckInfo.DeckResultInfo resultInfo, System.Action<int> onClick)
		{
			_index = index;
			// index is zero-based, so the shown number adds one: index 0 is displayed as 1.
			_noLabel.text = string.Format(Data.SystemText.Get("RoomBattle_0130"), index + 1);

			// Only the first call creates the DeckUI. The lambda captures the onClick passed on
			// that call, so callbacks given on later calls are never used.
			if (_deckUI == null) {
				_deckUI = NGUITools.AddChild( _deckUIRoot, _prefabDeckUI.gameObject ).GetComponent<DeckUI>();
				// Lets drags that start on the deck preview scroll the enclosing NGUI scroll view.
				NGUITools.AddMissingComponent<UIDragScrollView>(_deckUI.gameObject);
				_deckUI.Initialize( (deckUI)=>
					{
						onClick.Call(_index);
					}, null
				);
			}

			// When resultInfo is null, the labels, markers and deck preview keep whatever an
			// earlier call set.
			if (resultInfo != null) {
				var classData = (CardBasePrm.ClanType)resultInfo._classId;
				_classIconSprite.spriteName = ClassCharaPrm.GetIconSpriteName(classData);
				var className = ClassCharaPrm.GetNameText(classData);
				_classNameLabel.text = className;
				ClassCharaPrm.SetClassLabelSetting(_classNameLabel, classData );
				// Repositions the grid after the class name text changes so the layout follows the
				// new label size.
				_grid.Reposition();
				_opponentClassLabel.text = string.Format(Data.SystemText.Get("RoomBattle_0133"), ClassCharaPrm.GetNameText((CardBasePrm.ClanType)resultInfo._opponentClassId));
				_resultWinObj.SetActive(resultInfo._isWin);
				_resultLoseObj.SetActive(!resultInfo._isWin);

				// Builds a display-only DeckData from the result's class, skin and the player's
				// two-pick sleeve. No card list is set on it.
				var checkingDeckData = new DeckData (Format.Max, DeckAttributeType.Invalid);
				checkingDeckData.SetDeckName (ClassCharaPrm.GetNameText ((CardBasePrm.ClanType)resultInfo._classId));
				checkingDeckData.SetDeckClassID (resultInfo._classId);
				checkingDeckData.SetSkinId (resultInfo._skinId);
				checkingDeckData.SetDeckSleeveID (RoomBase.GetInstance ().SelfSleeveIdForTwoPick);
				_deckUI.UpdateView (new DeckUI.DeckViewData (DeckUI.eViewType.Normal, checkingDeckData), false, false);
				_deckUI.ClearAllOptionUI (null);
			}
		}
	}
}
