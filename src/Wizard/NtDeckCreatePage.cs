/*
 * Drives the deck creation page: on open it lists class ids 1 to 8 as buttons, preloads each
 * class's button art, standing art and background as one asset group, and lets the player pick a
 * class before moving to the deck edit scene with that class set. In the Crossover format the page
 * tracks a main and a sub clan instead of one class, and enables the decide button only once both
 * are set. The same page can also start a deck from a short code fetched from the server, a long
 * code decoded locally, a scanned QR code, or a copy of an existing deck. These paths pass their
 * results through shared static state, such as Data.DeckDataFromDeckCode and DeckCardEditUI
 * fields, which the edit scene reads. Static fields set before the page opens (the convention deck
 * list and the practice flag) steer the flow, and onClose releases the assets and clears the
 * lists, the used-class list and the practice flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cute;
using DeckBuilder;
using Zenvalor;
using NtUniSdk.Unity3d;
using UnityEngine;
using Resources = UnityEngine.Resources;

namespace Wizard
{
	/// <summary>
	/// UIBase whose onOpen and onClose hooks run Init and Final. Instance lists only hold data
	/// between those two calls, while the static fields outlive a single open.
	/// </summary>
	public class NtDeckCreatePage : UIBase
	{
		#region Constants

		/// <summary>
		/// Shortest string CanPasteString accepts from the clipboard. The upper bound there is 150,
		/// the same as the character limit set on the inputs in OnClickDeckCodeNew.
		/// </summary>
		private const int DECK_CODE_LENGTH_MIN = 4;
		const string OpenUrlPrefix = "ex_url:";

		#endregion

		#region Generated UI Load

		[SerializeField]
		private ClassInfoParts _selectClassInfo;

		[SerializeField]
		private UILabel _selectClassDescriptionLabel;

		[SerializeField]
		private UITexture _selectCharaTexture;

		[SerializeField]
		private UISprite _selectMarkSprite;

		[SerializeField]
		private UISprite _selectSubMarkSprite;

		[SerializeField]
		private UIGrid _classButtonGrid;

		/// <summary>
		/// Template button: Init hides it, CreateClassButton clones it into the grid, and Final
		/// destroys every grid child except this one, so the template survives a reopen.
		/// </summary>
		[SerializeField]
		private ClassSelectionButton _classButtonParts;

		[SerializeField]
		private UIButton _decideButton;

		/// <summary>
		/// Effect toggled together with the grey state of _decideButton: it is active exactly when
		/// the button is not greyed.
		/// </summary>
		[SerializeField]
		private GameObject _effectDecideButton;

		[SerializeField]
		private UIButton _deckCodeButton;

		[SerializeField]
		private UIButton _deckCopyButton;

		[SerializeField]
		private DeckCopyDialog _deckCopyDialogPrefab;

		[SerializeField]
		private UITexture _selectClassBgTexture;

		[SerializeField]
		private UIPanel _selectCharaTexturePanel;

		[SerializeField]
		private UIButton _deckQRCodeButton;

		[SerializeField]
		private DeckCopyDialog _useSubClassDeckCopyDialogPrefab;

		/// <summary>
		/// Prefab passed to SubClassSelectDialog.Create whenever a code or a copied deck needs a
		/// sub class chosen in Crossover.
		/// </summary>
		[SerializeField]
		private SubClassSelectDialog _subClassSelectDialogPrefab;

		/// <summary>
		/// Shown only in the Crossover format; SelectClass activates or hides it on every call.
		/// </summary>
		[SerializeField]
		private UILabel _mainClassText;

		[SerializeField]
		private UILabel _subClassText;

		#endregion

		private enum DeckCopyCodeType : int
		{
			QRCode = 0,
			DeckCode = 1,
		}
		// ------------------------------------------------------------------------
		// Serialize Field

		// Character Parameter
		[SerializeField]
		private Vector3 _charaMoveStartPos = new Vector3(252.0f, 20.0f, 0.0f);
		/// <summary>
		/// Each selection slides the standing art panel from _charaMoveStartPos to this local
		/// position over _charaMoveTime seconds; with the defaults it moves 46 units right, from x
		/// 252 to 298, in 0.1 s.
		/// </summary>
		[SerializeField]
		private Vector3 _charaMoveEndPos = new Vector3(298.0f, 20.0f, 0.0f);
		[SerializeField]
		private iTween.EaseType _charaMoveEaseType = iTween.EaseType.linear;
		[SerializeField]
		private float _charaMoveTime = 0.1f;
		/// <summary>
		/// Skin ids whose standing art takes the tall anchor values; SelectClass tests membership
		/// with IndexOf.
		/// </summary>
		private List<int> m_tallSkinIds = new List<int>() {105,107};	// 立ち絵が高い者
		/// <summary>
		/// For both anchor vectors, x is written to the texture's top anchor offset and y to its
		/// bottom anchor offset, so they are not positions; a tall skin such as 105 gets top 94 and
		/// bottom -234, a short one top 142 and bottom -125.
		/// </summary>
		[SerializeField]
		private Vector2 _charaTallAnchorPos = new Vector2(94.0f, -234.0f);
		[SerializeField]
		private Vector2 _charaShortAnchorPos = new Vector2(142.0f, -125.0f);


		// ------------------------------------------------------------------------
		// Member

		private int _selectClassId;
		/// <summary>
		/// Always derived from _selectClassId through the class master data.
		/// </summary>
		private int _selectSkinId;
		/// <summary>
		/// _classIdList and _classCharacterMasterDatas are parallel lists: index i in one matches
		/// index i in the other, and both are filled in InitClassSelection.
		/// </summary>
		private List<int> _classIdList = new List<int>();
		private List<ClassCharacterMasterData> _classCharacterMasterDatas = new List<ClassCharacterMasterData>();
		/// <summary>
		/// Asset paths loaded as one group on open and released together in Final; the list must
		/// stay intact until then so the release covers every path.
		/// </summary>
		private List<string> _loadPathList = new List<string>();
		/// <summary>
		/// Static, so class ids marked as used persist across page instances until Final clears
		/// them. CreateClassButton shows these buttons as used and skips them when it picks the
		/// default class.
		/// </summary>
		private static List<int> _usedClassIdList = new List<int>();
		public static List<int> UsedClassIdList { get { return _usedClassIdList; } set { _usedClassIdList = value; } }
		private TweenAlpha _selectMarkTweenAlpha;
		private TweenAlpha _selectSubMarkTweenAlpha;

		/// <summary>
		/// Set by ShowDeckCreatePage and not cleared in Final. When it is non-null, decks whose
		/// main class id appears in its GetConventionDeckClassList are refused or made unselectable
		/// by the code, copy and sub class paths.
		/// </summary>
		private static ConventionDeckList _conventionDeckList;

		// デッキコード入力
		private GameObject _deckIntroductionPrefab;
		[SerializeField]
		private GameObject _deckCodeInputPrefab;
		/// <summary>
		/// Input area of the dialog built in OnClickDeckCodeNew, kept so OnApplicationFocus can
		/// refresh the paste button; it stays null until that dialog has been opened once.
		/// </summary>
		private NguiObjs _deckCodeInput;

		#region Static Methods

		/// <summary>
		/// Stores the convention list in a static field before the scene change so the new page's
		/// checks can read it. When called at battle end, the scene change waits for the callback
		/// of BattleEndOCFast instead of running at once.
		/// </summary>
		public static void ShowDeckCreatePage( ConventionDeckList deckList, bool isBattleEnd = false )
		{
			// 使用するクラスの設定
			_conventionDeckList = deckList;

			// SE再生
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_CANCEL_TRANS);

			// Same footer index and card-motion flag that InitTopBar uses for its back link.
			var param = new UIManager.ChangeViewSceneParam();
			param.MyPageMenuIndex = 4;
			param.IsCutCardMotion = true;

			if (isBattleEnd)
			{
				GameMgr.GetIns().GetBattleCtrl().BattleEndOCFast(() =>
						{
							UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.NtDeckCreatePage, param );
						});
			}
			else
			{
				UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.NtDeckCreatePage, param );			
			}
		}

		/// <summary>
		/// Opens the page for the practice battle's opponent: the class decided is the opponent's,
		/// whose difficulty is chosen next. Final clears the flag.
		/// </summary>
		public static void ShowPracticeEnemySelectPage()
		{
			// Set before the scene change, so OnDecideButtonClick on the page that opens takes the
			// practice branch.
			_isPracticeEnemySelect = true;
			UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.NtDeckCreatePage );
		}

		private static bool _isPracticeEnemySelect;

		#endregion

		// ---------------------------------------
		// 共通テクスチャを非表示にする
		public override bool IsUseCommonBackground()
		{
			return false;
		}

		public override void onFirstStart()
		{
			IsShowFooterMenu = true;
			base.onFirstStart();
		}

		protected override void onOpen()
		{
			base.onOpen();
			// Init runs after base.onOpen on every open, while onClose runs Final before
			// base.onClose, so this page's setup and cleanup both sit inside the base class's.
			Init();
		}

		protected override void onClose()
		{
			Final();
			base.onClose();
		}

		void Init()
		{
			// Hides the template; CreateClassButton activates each clone individually.
			_classButtonParts.gameObject.SetActive( false );
			// Both mark sprites must carry a TweenAlpha; SelectClass restarts these each time a
			// mark moves to a newly chosen button.
			_selectMarkTweenAlpha = _selectMarkSprite.GetComponent<TweenAlpha>();
			_selectSubMarkTweenAlpha = _selectSubMarkSprite.GetComponent<TweenAlpha>();

			// TopBar
			InitTopBar();
			// Footer
			InitFooter();

			// DeckCode
			UIEventListener.Get( _deckCodeButton.gameObject ).onClick = OnClickDeckCode;

			// Copy
			UIEventListener.Get( _deckCopyButton.gameObject ).onClick = OnClickCopy;

			// QRCode
			UIEventListener.Get( _deckQRCodeButton.gameObject ).onClick = OnClickDeckQRCode;
			// The QR button is visible only when the QR scan open flag is enabled.
			_deckQRCodeButton.SetActive( OpenFlagMgr.IsEnabled( OpenFlagType.QRCODE_SCAN_FLAG ) );

			// クラス選択情報
			StartCoroutine( InitClassSelection() );

			// iPhone X layout scales the background by 1.2 and shifts the grid, the info panel,
			// the line sprite and the decide button. The deck code anchor sits two parents above
			// the button and is adjusted only when a UIAnchor is found there.
			if ( UIManager.IsIphoneX )
			{
				_selectClassBgTexture.transform.localScale = Vector3.one * 1.2f;
				UIAnchor deckCodeButtonAnchor = _deckCodeButton.transform.parent.parent.GetComponent<UIAnchor>();
				if ( deckCodeButtonAnchor != null )
				{
					deckCodeButtonAnchor.pixelOffset = new Vector2( -96f, 0.0f );
					deckCodeButtonAnchor.enabled = true;
				}
				
				_classButtonGrid.transform.localPosition = new Vector3( -450f, _classButtonGrid.transform.localPosition.y, _classButtonGrid.transform.localPosition.z );
				_selectClassInfo.transform.localPosition = 96f * Vector3.right;
				
				Transform lineSprite = transform.Find("ClassSelectionRoot/LineSprite");
				lineSprite.localPosition = new Vector3( 432f, lineSprite.localPosition.y, lineSprite.localPosition.z );
				
				_decideButton.transform.localPosition = new Vector3( 432f, _decideButton.transform.localPosition.y, _decideButton.transform.localPosition.z );
			}
		}

		void Final()
		{
			// Releases exactly the paths queued in InitClassSelection and then clears every list.
			// Without clearing, the next open would append another eight classes to the lists and
			// duplicate buttons.
			Toolbox.ResourcesManager.RemoveAssetGroup( _loadPathList );
			_loadPathList.Clear();
			UsedClassIdList.Clear();
			_classIdList.Clear();
			_classCharacterMasterDatas.Clear();
			// Destroys every cloned button while keeping the hidden template child.
			foreach ( Transform tr in _classButtonGrid.GetChildList() )
			{
				if ( tr.gameObject != _classButtonParts.gameObject )
				{
					Destroy( tr.gameObject );
				}
			}
			// Resets the practice flag so a later normal open goes back to deck creation.
			_isPracticeEnemySelect = false;
		}

		void InitTopBar()
		{
			var param = new UIManager.ChangeViewSceneParam();
			param.MyPageMenuIndex = 4;
			param.IsCutCardMotion = true;

			// Back target is the deck page, using the same parameter shape as ShowDeckCreatePage.
			UIManager.GetInstance().CreateTopBar(
				gameObject,
				GetTopBarText(),
                UIManager.ViewScene.NtDeckPage,
                false,
                param
			);
		}

		string GetTopBarText()
		{
			return Data.SystemText.Get( "Card_0118" );
		}

		void InitFooter()
		{
			UIManager.GetInstance().ShowFooterMenu( false );
		}

		IEnumerator InitClassSelection()
		{
			// Class ids run from 1 to 8 inclusive; the master data for each id is stored at the
			// same index as the id.
			for ( var i = 1; i < 9; i++ ) {
				_classIdList.Add( i );
				_classCharacterMasterDatas.Add( GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId( i ) );
			}

			// キャッシュ読み込み
			var resourcesManager = Toolbox.ResourcesManager;
			// For each class, three paths are queued: button art and standing art keyed by skin
			// id, and a background indexed by classId - 1 (class 3 uses ClassBgImageNames[2]).
			// Eight classes give 24 paths.
			for ( var i = 0; i < _classIdList.Count; i++ ) {
				string skinName = GetSkinId( _classIdList[i] ).ToString();
				_loadPathList.Add( resourcesManager.GetAssetTypePath( skinName, ResourcesManager.AssetLoadPathType.NtDeckClassCharaButton, false ) );
				_loadPathList.Add( resourcesManager.GetAssetTypePath( skinName, ResourcesManager.AssetLoadPathType.ClassCharaBase, false ) );
				_loadPathList.Add( resourcesManager.GetAssetTypePath( Global.ClassBgImageNames[_classIdList[i] - 1], ResourcesManager.AssetLoadPathType.StoryBackground, false ) );
			}

			// 非同期読み込み
			yield return StartCoroutine( resourcesManager.LoadAssetGroupAsync( _loadPathList ) );

            CreateClassButton();
            UIEventListener.Get (_decideButton.gameObject).onClick = OnDecideButtonClick;
			// Reports the view scene as ready; OnFinishFadeIn is empty, so nothing runs after the
			// fade-in.
			UIManager.GetInstance().OnReadyViewScene( true, null, OnFinishFadeIn );
		}

		/// <summary>
		/// Queries the data manager on each call rather than reading _classCharacterMasterDatas.
		/// </summary>
		private ClassCharacterMasterData GetCharaPrmByClassId( int classId )
		{
			return GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId( classId );
		}

		private int GetSkinId( int classId )
		{
			return GetCharaPrmByClassId( classId ).skin_id;
		}

		/// <summary>
		/// クラス選択ボタンを生成
		/// </summary>
		void CreateClassButton()
		{
			// Clones one button per class, wires its click to SelectClass, and picks the first
			// class not in UsedClassIdList as the default. With used ids {1, 2}, for example,
			// class 3 becomes the default.
			ResourcesManager resourcesManager = Toolbox.ResourcesManager;
			GameObject haveClassObjOrNull = null;
			int defaultClassId = 0;
			for ( int i = 0, count = _classIdList.Count; i < count; i++ )
			{
				// Declared inside the loop body, so each click closure captures its own class id
				// and not the last one.
				int classId = _classIdList[i];
				ClassCharacterMasterData classCharacterMasterData = _classCharacterMasterDatas[i];
				bool isUsed = UsedClassIdList.Contains( classId );
				GameObject classButtonObj = NGUITools.AddChild( _classButtonGrid.gameObject, _classButtonParts.gameObject );
				classButtonObj.SetActive( true );

				ClassSelectionButton classsSelectBtnParts = classButtonObj.GetComponent<ClassSelectionButton>();
				classsSelectBtnParts.Init( classCharacterMasterData,
						resourcesManager.LoadObject<Texture>( resourcesManager.GetAssetTypePath( GetSkinId( classId ).ToString(), ResourcesManager.AssetLoadPathType.NtDeckClassCharaButton, true ) ),
						(ClassSelectionButton clickedButton) =>
						{
							//選択SE再生
							GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_TOGGLE_ON);
							SelectClass( clickedButton.gameObject, classId );
						},
						false,
						UsedClassIdList.Contains ( classId ),
				        false
				);

				// The clone also carries a ClassInfoParts, which is initialised from the same skin
				// id.
				classButtonObj.GetComponent<ClassInfoParts>().InitBySkinId( GetSkinId( classId ), classId );

				// 1番目のクラス
				if ( haveClassObjOrNull == null && !isUsed )
				{
					haveClassObjOrNull = classButtonObj;
					defaultClassId = classId;
				}
			}

			_classButtonGrid.Reposition();

			// The mark is shown only when some class is free; when every class is used, nothing is
			// selected and the info panel is left unfilled.
			_selectMarkSprite.gameObject.SetActive( (haveClassObjOrNull != null) );
			// The mixed format starts with nothing selected: it shows the default class's info and
			// art but leaves both mark slots empty and greys out the decide button.
			// This branch runs only when some class is still free.
			if ( Data.CurrentFormat == Format.Crossover && haveClassObjOrNull != null )
			{
				_selectMarkSprite.gameObject.SetActive( false );
                haveClassObjOrNull.GetComponent<ClassSelectionButton>().SetDarkMaskVisible( false );
				UIManager.SetObjectToGrey( _decideButton.gameObject, true );
				_effectDecideButton.SetActive( false );

				// Only the info panel, description and art are filled here; _selectClassId and the
				// main and sub clan fields are not touched, so the first real click goes through
				// SelectClass normally.
				this._selectSkinId = GetSkinId ( defaultClassId );
				int skinId = GetSkinId ( defaultClassId );
				this._selectClassInfo.InitBySkinId ( this._selectSkinId, defaultClassId );
				// Text key is the class id zero-padded to four digits, so class 3 reads
				// Class_Selection_0003.
				this._selectClassDescriptionLabel.text = Data.SystemText.Get ( "Class_Selection_" + defaultClassId.ToString ( "D4" ) );
                _selectClassBgTexture.mainTexture = resourcesManager.LoadObject<Texture>(resourcesManager.GetAssetTypePath(Global.ClassBgImageNames[defaultClassId - 1], ResourcesManager.AssetLoadPathType.StoryBackground, true));
                _selectCharaTexture.mainTexture = resourcesManager.LoadObject<Texture> ( resourcesManager.GetAssetTypePath ( skinId.ToString (), ResourcesManager.AssetLoadPathType.ClassCharaBase, true ) );
			}
			else if ( haveClassObjOrNull != null )
			{
				SelectClass( haveClassObjOrNull, defaultClassId );
			}

			// Clicking the description opens an info panel built from the same text key for the
			// class selected at that moment.
			UIEventListener.Get( _selectClassDescriptionLabel.gameObject ).onClick = ( GameObject obj ) => { onClickDescriptionLabel(); };
			Wizard.Battle.View.BattlePlayerView.SetKeyWordColor ( _selectClassDescriptionLabel.gameObject );
		}

		/// <summary>
		/// Crossover slot state, where NONE means the slot is empty. Final does not reset these two
		/// fields.
		/// </summary>
		private CardBasePrm.ClanType _selectMainClass = CardBasePrm.ClanType.NONE;
		private CardBasePrm.ClanType _selectSubClass = CardBasePrm.ClanType.NONE;
		/// <summary>
		/// Outside Crossover, this selects one class and ignores a repeat click. In Crossover it
		/// toggles the clicked clan into or out of the main and sub slots, and it redraws even on a
		/// repeat click. A mark status of 0 hides a mark, 1 moves it to the clicked button and
		/// restarts its pulse, and 2 keeps it visible where it was.
		/// </summary>
		void SelectClass( GameObject classButton, int classId )
		{
			int prevSelectedClassId = _selectClassId;
			int currentSelectClassId = classId;

			bool isWildCard = (Data.CurrentFormat == Format.Crossover);

			int sEMarkStatus = 1;
			int subSEMarkStatus = 0;

			if ( isWildCard )
			{
				ClassSelectionButton selectedClassSelectionButton = classButton.transform.GetComponent <ClassSelectionButton> ();
				// A button whose master clan is SHADOW is mapped to the ClanType with the class
				// id's value; other buttons use their master clan directly.
				CardBasePrm.ClanType selectedClanType = (selectedClassSelectionButton.ClassCharacterMasterData.clan == CardBasePrm.ClanType.SHADOW) ? (CardBasePrm.ClanType)classId : selectedClassSelectionButton.ClassCharacterMasterData.clan;
				// Each mark starts as 2 (keep) when its slot is filled and 0 (hide) when it is
				// empty; the branches below change at most one slot.
				sEMarkStatus = _selectMainClass != CardBasePrm.ClanType.NONE ? 2 : 0;
				subSEMarkStatus = _selectSubClass != CardBasePrm.ClanType.NONE ? 2 : 0;
				// Trace from empty slots: click A gives main = A; click B gives sub = B; click C
				// is ignored because both slots hold other clans; click A again clears main and
				// keeps sub B, so the next new clan fills main.
				if ( _selectMainClass != CardBasePrm.ClanType.NONE  && _selectSubClass != CardBasePrm.ClanType.NONE && _selectSubClass != selectedClanType && _selectMainClass != selectedClanType )
				{
					// Returns before any UI change, so a third clan leaves marks, text and art
					// exactly as they were.
					return;
				}
				else if ( _selectMainClass == selectedClanType && _selectSubClass != CardBasePrm.ClanType.NONE )
				{
					// This branch and its counterparts below clear whichever slot holds the
					// clicked clan, whether the other slot is filled or not.
					_selectMainClass = CardBasePrm.ClanType.NONE;
					sEMarkStatus = 0;
				}
				else if ( _selectSubClass == selectedClanType && _selectMainClass != CardBasePrm.ClanType.NONE )
				{
					_selectSubClass = CardBasePrm.ClanType.NONE;
					subSEMarkStatus = 0;
				}
				else if ( _selectMainClass == selectedClanType && _selectSubClass == CardBasePrm.ClanType.NONE )
				{
					_selectMainClass = CardBasePrm.ClanType.NONE;
					sEMarkStatus = 0;
				}
				else if ( _selectSubClass == selectedClanType && _selectMainClass == CardBasePrm.ClanType.NONE )
				{
					_selectSubClass = CardBasePrm.ClanType.NONE;
					subSEMarkStatus = 0;
				}
				else if ( _selectMainClass == CardBasePrm.ClanType.NONE )
				{
					_selectMainClass = selectedClanType;
					sEMarkStatus = 1;
				}
				else if ( _selectSubClass == CardBasePrm.ClanType.NONE )
				{
					_selectSubClass = selectedClanType;
					subSEMarkStatus = 1;
				}
			}

			if ( isWildCard )
			{
				if ( !_mainClassText.gameObject.activeSelf )
				{
					_mainClassText.gameObject.SetActive( true );
				}
			}
			else
			{
				if ( _mainClassText.gameObject.activeSelf )
				{
					_mainClassText.gameObject.SetActive( false );
				}
			}

			// 以前と同じならスキップ
			if ( prevSelectedClassId == currentSelectClassId && !isWildCard )
			{
				return;
			}

			_selectClassId = currentSelectClassId;
			_selectSkinId = GetSkinId( _selectClassId );

			// 選択状態リセット
			if ( sEMarkStatus == 0 )
			{
				if ( _selectMarkSprite.gameObject.activeSelf )
				{
					_selectMarkSprite.gameObject.SetActive( false );
				}
			}
			// 新規選択
			else if ( sEMarkStatus == 1 )
			{
				if ( !_selectMarkSprite.gameObject.activeSelf )
				{
					_selectMarkSprite.gameObject.SetActive( true );
				}
			        
				// 選択マーク移動
				_selectMarkSprite.transform.position = classButton.transform.position;
				_selectMarkTweenAlpha.PlayPingPong( false );
			}
			// 再選択
			else
			{
				if ( !_selectMarkSprite.gameObject.activeSelf )
				{
					_selectMarkSprite.gameObject.SetActive( true );
				}
			}

			//選択状態リセット
			if ( subSEMarkStatus == 0 )
			{
				if ( _selectSubMarkSprite.gameObject.activeSelf )
				{
					_selectSubMarkSprite.gameObject.SetActive( false );
				}
			}
			else if ( subSEMarkStatus == 1 )
			{
				// Same scheme for the sub mark: status 1 moves it onto the clicked button and
				// restarts its pulse.
				_selectSubMarkSprite.transform.position = classButton.transform.position;
				if ( !_selectSubMarkSprite.gameObject.activeSelf )
				{
					_selectSubMarkSprite.gameObject.SetActive( true );
				}
				_selectSubMarkTweenAlpha.PlayPingPong( false );
			}
			else
			{
				if ( !_selectSubMarkSprite.gameObject.activeSelf )
				{
					_selectSubMarkSprite.gameObject.SetActive( true );
				}
			}


			// 選択クラス情報
			_selectClassInfo.InitBySkinId( _selectSkinId, _selectClassId );
			// Info, description, art and background always follow the last clicked class, even
			// when that click cleared its Crossover slot.
			_selectClassDescriptionLabel.text = Data.SystemText.Get( "Class_Selection_" + _selectClassId.ToString( "D4" ) );

			// 立ち絵差し替え
			ResourcesManager resourcesManager = Toolbox.ResourcesManager;
			_selectCharaTexture.mainTexture = resourcesManager.LoadObject<Texture>(resourcesManager.GetAssetTypePath( _selectSkinId.ToString(), ResourcesManager.AssetLoadPathType.ClassCharaBase, true ));

			// 立ち絵のアンカー調整
			bool IsTallSkin = ( this.m_tallSkinIds.IndexOf ( this._selectSkinId ) != -1 ) ? true : false;
			// Only the absolute anchor offsets change; ResetAnchors and UpdateAnchors then apply
			// the new offsets at once.
			_selectCharaTexture.topAnchor.absolute = IsTallSkin ? (int)_charaTallAnchorPos.x : (int)_charaShortAnchorPos.x;
			_selectCharaTexture.bottomAnchor.absolute = IsTallSkin ? (int)_charaTallAnchorPos.y : (int)_charaShortAnchorPos.y;
			_selectCharaTexture.ResetAnchors();
			_selectCharaTexture.UpdateAnchors();

			// 立ち絵移動
			GameObject selectPanelGameObject = _selectCharaTexturePanel.gameObject;
			// Stops any running tween first, so rapid clicks restart the slide from the start
			// position instead of stacking moves.
			iTween.Stop( selectPanelGameObject );
			selectPanelGameObject.transform.localPosition = _charaMoveStartPos;
			iTween.MoveTo( selectPanelGameObject,
					iTween.Hash(
						"position", _charaMoveEndPos,
						"time", _charaMoveTime,
						"islocal", true,
						"easetype", _charaMoveEaseType
					)
			);

			// BG
			_selectClassBgTexture.mainTexture = resourcesManager.LoadObject<Texture>(resourcesManager.GetAssetTypePath( Global.ClassBgImageNames[_selectClassId - 1], ResourcesManager.AssetLoadPathType.StoryBackground, true ));

			// 取っていないクラスボタンは暗く
			foreach ( Transform tr in _classButtonGrid.GetChildList() )
			{
				// Dark mask: in Crossover, once both slots are full, every button whose master
				// clan is neither chosen clan is darkened, and otherwise none is. Outside
				// Crossover, every button except the clicked one (or its parent) is darkened.
				ClassSelectionButton selectionButton = tr.GetComponent<ClassSelectionButton>();
				if ( selectionButton != null )
				{
					if ( isWildCard )
					{
						CardBasePrm.ClanType clanType = selectionButton.transform.GetComponent <ClassSelectionButton> ().ClassCharacterMasterData.clan;
						if ( _selectMainClass != CardBasePrm.ClanType.NONE && _selectSubClass != CardBasePrm.ClanType.NONE )
						{
							selectionButton.SetDarkMaskVisible ( clanType != _selectMainClass && clanType != _selectSubClass  );
						}
						else
						{
							selectionButton.SetDarkMaskVisible ( false );
						}
					}
					else
					{
						selectionButton.SetDarkMaskVisible( ( classButton.transform.parent != tr ) && ( classButton.transform != tr ) );
					}
				}
			}

			if ( isWildCard )
			{
				// In Crossover the decide button stays grey until both slots are filled; outside
				// Crossover any selection enables it.
				if ( _selectMainClass == CardBasePrm.ClanType.NONE || _selectSubClass == CardBasePrm.ClanType.NONE )
				{
					UIManager.SetObjectToGrey( _decideButton.gameObject, true );
					_effectDecideButton.SetActive( false );
				}
				else
				{
					UIManager.SetObjectToGrey( _decideButton.gameObject, false );
					_effectDecideButton.SetActive( true );
				}
			}
			else
			{
				UIManager.SetObjectToGrey( _decideButton.gameObject, false );
				_effectDecideButton.SetActive( true );
			}
		}

		void onClickDescriptionLabel()
		{
			// Reads the text key for the current _selectClassId at click time, not the key of the
			// class shown when the handler was wired.
			Wizard.Battle.View.BattlePlayerView.CreateInfoPanelNT( "Nt_Story_007", Data.SystemText.Get( ("Class_Selection_" + _selectClassId.ToString( "D4" )) ), _selectClassDescriptionLabel );
		}

		/// <summary>
		/// In practice mode the choice goes to the difficulty dialog and no deck is created.
		/// Otherwise the chosen class becomes the edit scene's main class, or in Crossover the main
		/// and sub pair becomes its class set.
		/// </summary>
		void OnDecideButtonClick( GameObject g )
		{
			if ( _isPracticeEnemySelect )
			{
				ShowSelectDifficultyDialog();
				return;
			}
			// Cleared before either deck edit path, so the edit scene starts without a
			// carried-over deck name.
			DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
			if ( Data.CurrentFormat != Format.Crossover )
			{
				// 決定SE再生
				GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
				// The class id is cast straight to ClanType, so the ids 1 to 8 are used as clan
				// values.
				DeckCardEdit.DeckCardEditUI.ClassSet.MainClass = (CardBasePrm.ClanType)_selectClassId;

				UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();

				// The footer texture update is requested only outside convention mode.
				if ( !Convention.Offline.IsConventionMode )
				{
					param.IsUpdateFooterMenuTexture = true;
				}

				UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.DeckCardEdit, param );
				return;
			}

			// Returns when either slot is empty, so an incomplete pair never reaches the edit
			// scene.
			if (_selectMainClass == CardBasePrm.ClanType.NONE || _selectSubClass == CardBasePrm.ClanType.NONE) {
				return;
			}

			if ( Data.CurrentFormat == Format.Crossover ) {
				DeckCardEdit.DeckCardEditUI.ClassSet = new ClassSet( _selectMainClass, _selectSubClass );
				var param = new UIManager.ChangeViewSceneParam();
				if ( !Convention.Offline.IsConventionMode )
				{
					param.IsUpdateFooterMenuTexture = true;
				}
				param.OnChange = () => UIManager.GetInstance().GetUiBaseOfCurrentScene();

				UIManager.GetInstance().ChangeViewScene(
						UIManager.ViewScene.DeckCardEdit,
						param
						);
			}
		}

		private StoryLeaderSelectData GetStoryLeaderSelectDataByClassID( int classId )
		{
			return Data.StoryLeaderSelect.DataList.Find( ( StoryLeaderSelectData data ) => { return data.ClassId == classId; } );
		}


		/// <summary>
		/// Lists the practice entries for the selected class in a drum roll, defaulting to the
		/// first entry not under maintenance, or to index 0 when every entry is. Flags [true,
		/// false, false], for example, give a default of 1. Decide stores the enemy class and
		/// difficulty degree, starts the practice task and opens the battle on success.
		/// </summary>
		void ShowSelectDifficultyDialog()
		{
			int enemyClassId = _selectClassId;

			List<PracticeData> practiceDataList = Data.PracticeDataMgr.GetClassDataList( enemyClassId );

			// With no entries no dialog opens, so decide does nothing in practice mode for that
			// class.
			if ( practiceDataList.Count <= 0 )
			{
				return;
			}

			int defaultIndex = -1;

			var itemList = new List<string>();
			for ( var i = 0; i < practiceDataList.Count; i++ )
			{
				itemList.Add( practiceDataList[i].Text );
				if ( defaultIndex < 0 && !practiceDataList[i].IsMaintenance )
				{
					defaultIndex = i;
				}
			}

			if ( defaultIndex < 0 )
			{
				defaultIndex = 0;
			}

			// The closure reads dia, which holds the dialog once Create has returned; it greys the
			// decide button whenever the highlighted entry is under maintenance.
			DialogBase dia = null;
			int selectIndex = defaultIndex;
			Action<int> onSelectedItem = (int selectIdx) =>
			{
				selectIndex = selectIdx;
				UIManager.SetObjectToGrey( dia.button1.gameObject, practiceDataList[selectIndex].IsMaintenance );
			};

			dia = DrumrollDialog.Create( itemList, defaultIndex, onSelectedItem );
			dia.SetTitleLabel( Data.SystemText.Get( "Story_0022" ) );
			dia.SetButtonLayout( DialogBase.ButtonLayout.DecisionBtn );
			dia.onPushButton1 = () =>
			{
				DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
				dataMgr.Load();
				// The enemy class id is set before LoadEnemyClassData is called, and the degree is
				// taken from the entry chosen last in the drum roll.
				dataMgr.SetEnemyCharaId( enemyClassId );
				PracticeData practiceData = practiceDataList[selectIndex];
				dataMgr.LoadEnemyClassData();
				dataMgr.PracticeDifficultyDegreeId = practiceData.DegreeId;
				dia.CloseWithoutSelect();

				// The battle scene opens only from the task's success callback.
				var task = new PracticeStartTask();
				StartCoroutine(
						Cute.Toolbox.NetworkManager.Connect(
								task,
								(ret) =>
								{
									UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();
									param.IsShow_CardIntroduction = true;
									UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.Battle, param );
								}
						)
			      );
			};
			dia.ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE_TRANS;
		}

		void OnFinishFadeIn()
		{
		}

		/// <summary>
		/// Opens an input dialog for a deck code. Input of up to 16 characters goes to the server.
		/// Longer input is treated as a long code; if it starts with '#' and splits into six parts
		/// on '#', the fifth part minus its last character is used, so "#p#q#r#LONGCODE12345x#s"
		/// becomes "LONGCODE12345".
		/// </summary>
		void OnClickDeckCode( GameObject g )
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);

			DialogBase nameEditDialog = InputDialog.Create(
					150,
					150,
					UIInput.KeyboardType.EmailAddress
					);

			nameEditDialog.InputAreaObjs.labels[2].text = Data.SystemText.Get( "Card_0110" );
			nameEditDialog.InputAreaObjs.labels[3].text = "";
			nameEditDialog.SetTitleLabel( Data.SystemText.Get( "Card_0111" ) );

			System.Action deckCodeInput = () =>
			{
				string code = nameEditDialog.InputAreaObjs.labels[0].text;

				// Empty input also takes this branch, since 0 <= 16.
				if ( 16 >= code.Length )
				{
					GetDeckDataFromCodeTask task = new GetDeckDataFromCodeTask();
					task.SetParameter( code );
					UIManager.GetInstance().StartCoroutine( Cute.Toolbox.NetworkManager.Connect( task, OnSuccessDeckCodeInfo, OnFailedDeckCodeInfo, OnFailedDeckCodeInfo, false, false ) );
					return;
				}
				else if ( code.StartsWith( "#" ) )
				{
					string[] splitquery = code.Split( '#' );
					if ( splitquery.Length == 6 )
					{
						code = splitquery[4].Substring( 0 , splitquery[4].Length - 1 );
					}
				}
				OpenDeckLongCode( code );
			};

			// With the deck code interface flag, the dialog gets a second handler that opens the
			// deck introduction; the extra blue button is added only outside Crossover.
			if ( OpenFlagMgr.IsEnabled( OpenFlagType.DECK_CODE_INTERFACE ) )
			{
				string labelText = Data.SystemText.Get( "Nt_DeckEdit_050" );
				string urlKey = Data.SystemText.Get( "Nt_Url_013" );

				if ( Data.CurrentFormat != Format.Crossover )
				{
					nameEditDialog.AddButton( DialogBase.ButtonType.Blue, true, labelText );
				}
				nameEditDialog.SetButtonDelegate( deckCodeInput, () =>
						{
							GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
							if ( _deckIntroductionPrefab == null )
							{
								_deckIntroductionPrefab = Resources.Load( "UI/layoutParts/MyPage/DeckIntroduction" ) as GameObject;
							}
							// DeckIntroductionを開く
							DeckIntroduction.Create( _deckIntroductionPrefab, gameObject, -1, Format.Rotation, true );
						}
			      );
			}
			else
			{
				nameEditDialog.SetButtonDelegate( deckCodeInput );
			}

			nameEditDialog.SetPanelDepth( 2000 );
			// Buttons start disabled and are enabled as soon as the input holds any text.
			nameEditDialog.SetButtonDisable( true );
			UIInput deckCodeInput_ = nameEditDialog.GetComponentInChildren<UIInput>();
			if ( deckCodeInput_ != null )
			{
				deckCodeInput_.onChange.Add( new EventDelegate( () =>
							{
								nameEditDialog.SetButtonDisable( deckCodeInput_.value.Length == 0 );
							} ) );
			}

            // The current deck name is cleared when the dialog opens, before any code is entered.
            DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
		}

		/// <summary>
		/// Shared end point for server codes and scanned QR codes, reading
		/// Data.DeckDataFromDeckCode. Outside Crossover, a sub class id other than 10 is refused
		/// with a message. The convention check then runs for every format. After it, a Crossover
		/// deck with sub class 10 first asks for a sub class, and any other deck shows the confirm
		/// dialog whose close builds the deck.
		/// </summary>
		void OnSuccessDeckCodeInfo( NetworkTask.ResultCode errorcode )
		{
            if (Data.DeckDataFromDeckCode.SubClanId != 10 && Data.CurrentFormat != Format.Crossover)
            {
                DialogBase d1 = UIManager.GetInstance().CreateDialogClose(false);
                d1.SetTitleLabel(Data.SystemText.Get( "Card_0142" ));
                d1.SetText( Data.SystemText.Get( "Nt_Common_012" ), false );
                d1.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
                d1.SetPanelDepth(2000);
                d1.SetSize(DialogBase.Size.M);
                d1.OnClose = () =>
                {
                    d1.Close();
                };
                return;
            }

            bool usedClass = false;
            //コンベンション時、使用禁止クラスチェック
            if( _conventionDeckList != null )
            {
                // Linear scan of the convention list; only the deck's main clan id is compared.
                List<int> conventionUsedClassIdList = _conventionDeckList.GetConventionDeckClassList();
                for( int i = 0; i < conventionUsedClassIdList.Count; i++ )
                {
                    if( conventionUsedClassIdList[i] == Data.DeckDataFromDeckCode.ClanId )
                    {
                        usedClass = true;
                        break;
                    }
                }
            }

            if( usedClass )
            {
                DialogBase d1 = UIManager.GetInstance().CreateDialogClose(false);
                d1.SetTitleLabel(Data.SystemText.Get( "ErrorHeader_10002" ));
                d1.SetText( Data.SystemText.Get( "Arena_0067" ), false );
                d1.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
                d1.SetPanelDepth(2000);
                d1.SetSize(DialogBase.Size.M);
                d1.OnClose = () =>
                {
                    DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
                };
                return;
            }

            if (Data.CurrentFormat == Format.Crossover && Data.DeckDataFromDeckCode.SubClanId == 10)
            {
                // Deck built from the code in Crossover format; the second DeckData carries only
                // the current deck id as the edit target.
                DeckData newDeck = new DeckData( Format.Crossover, DeckAttributeType.Invalid );
                newDeck.SetDeckSubClassID( Data.DeckDataFromDeckCode.SubClanId );
                newDeck.SetDeckClassID( Data.DeckDataFromDeckCode.ClanId );
                newDeck.SetDeckName( "" );
                newDeck.SetDeckSleeveID( 3000011L );
                newDeck.SetDeckIsComplete( true );
                newDeck.SetCardIdList( Data.DeckDataFromDeckCode.CardIds.ToList<int>(), false );
                DeckData deck = new DeckData( Data.CurrentFormat, DeckAttributeType.CustomDeck );
                deck.SetDeckID( DeckCardEdit.DeckCardEditUI.CurrentDeckId );

                DeckCardEdit.DeckCardEditUI.SetBuildDeckEditParameter ( newDeck, null, deck );
                OnCreateDeckFromCodeSelectSubClass ( newDeck );
            }
            else
            {
                DialogBase d1 = UIManager.GetInstance().CreateDialogClose(false);
                showCreateDeckSuccess(d1);
            }
		}

		/// <summary>
		/// The picked sub class is written into the deck, which is then passed as copy parameters
		/// before the edit scene opens; the dialog receives the convention class list so it can
		/// take those classes into account.
		/// </summary>
		void OnCreateDeckFromCodeSelectSubClass(DeckData deck)
		{
			System.Action<int> onSelectedItem = (int classId) =>
			{
				deck.SetDeckSubClassID( classId );
				DeckCardEdit.DeckCardEditUI.SetDeckCopyParameter ( deck, true, false, _conventionDeckList );
				UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.DeckCardEdit );
				OnSelectFinally();
			};
			SubClassSelectDialog.Create( deck, _subClassSelectDialogPrefab, GetConventionUsedClassIdList(), onSelectedItem );
		}

		/// <summary>
		/// Connect receives this name for two failure parameters; both overloads only clear the
		/// current deck name.
		/// </summary>
		void OnFailedDeckCodeInfo( NetworkTask.ResultCode errorcode )
		{
            DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
		}

		void OnFailedDeckCodeInfo( int errorcode )
		{
            DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
		}

		/// <summary>
		/// Builds the deck from Data.DeckDataFromDeckCode with Format.Max and pairs it with the
		/// current custom deck, looked up by id in the current format. Sub class copying is set
		/// whenever the sub class id is not 10.
		/// </summary>
		void ChangeViewFromDeckCode()
		{
			DeckData newDeck = new DeckData( Format.Max, DeckAttributeType.Invalid );
			newDeck.SetDeckClassID( Data.DeckDataFromDeckCode.ClanId );
			newDeck.SetDeckSubClassID( Data.DeckDataFromDeckCode.SubClanId );
			newDeck.SetDeckName( "" );
			newDeck.SetDeckSleeveID( 3000011L );
			newDeck.SetDeckIsComplete( true );
			newDeck.SetCardIdList( Data.DeckDataFromDeckCode.CardIds.ToList<int>(), false );

			DeckData deck = GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData.GetDeckByAttribute( DeckAttributeType.CustomDeck, DeckCardEdit.DeckCardEditUI.CurrentDeckId, Data.CurrentFormat );

			DeckCardEdit.DeckCardEditUI.SetBuildDeckEditParameter( newDeck, null, deck );
			DeckCardEdit.DeckCardEditUI.SetIsCopySubClass(newDeck.GetDeckSubClassID() != 10);

			UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.DeckCardEdit );
		}

		// デッキコピー実行時の処理
		public void OnClickCopy( GameObject g )
		{
			// Fetches the deck lists for all formats, then opens a deck picker on the last format
			// the player used; picking a deck leads to returnDeckSelect.
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
			GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.None;


			DeckInfoTask task = new DeckInfoTask( false );
			task.SetParameter( Format.All );

			UIManager.GetInstance().StartCoroutine( Cute.Toolbox.NetworkManager.Connect( task, ( NetworkTask.ResultCode result ) =>
			{
				DeckGroupListData deckGroupListData = task.DeckGroupListData;
				if ( Data.CurrentFormat != Format.Crossover )
				{
					// Outside Crossover, decks that use a sub class are removed from the choices.
					deckGroupListData.RemoveUseSubClassDeckList();
				}

				// Pre-rotation decks are forced visible when Prerelease.Status is non-zero.
				deckGroupListData.ForceVisiblePreRotation( (int)Prerelease.Status != 0 );
				Format format = (Format)PlayerPrefsWrapper.GetValue( PlayerPrefsWrapper.LAST_SELECT_DECK_FORMAT );
				DeckSelectUIDialog.Create( Data.SystemText.Get( "Card_0109" ), deckGroupListData, format, DeckSelectUIDialog.eFormatChangeUIType.UseOtherCategory, false, returnDeckSelect, new DeckSelectUI.InitOptions() { OnUpdateDeckUICustomize = OnUpdateDeckUIForConvention } ).SetPanelDepth(12);

                DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
			} ) );
		}

		/// <summary>
		/// Runs per deck entry only when a convention list exists: unusable decks become
		/// unselectable, and decks whose main class is already in the convention list get a label
		/// and become unselectable.
		/// </summary>
		private void OnUpdateDeckUIForConvention( DeckUI deckUI )
		{
			if ( _conventionDeckList == null ) { return; }

			if ( !deckUI.Deck.IsUsable( false ) )
			{
				deckUI.SetSelectable( false );
				return;
			}

			if ( _conventionDeckList.GetConventionDeckClassList().Contains( deckUI.Deck.GetDeckClassID() ) )
			{
				deckUI.SetTextCenterLabe( Data.SystemText.Get( "RoomBattle_0085" ) );
				deckUI.SetSelectable( false );
			}
		}

		/// <summary>
		/// Confirmation for the picked deck. In Crossover, a deck whose copy format is Unlimited or
		/// 0 first needs a sub class. Every other case copies with the deck's main class and either
		/// its sub class (Crossover) or 10.
		/// </summary>
		private void returnDeckSelect( DialogBase dialogDeckList, DeckData deck )
		{
			SystemText systemText = Data.SystemText;

			// デッキコピーを選択するとき
			DeckCopyDialog copyDialog = Instantiate( _deckCopyDialogPrefab.gameObject ).GetComponent<DeckCopyDialog>();
			copyDialog.SetText( systemText.Get( "Card_0112", deck.GetDeckName() ) );

			DialogBase dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetTitleLabel( systemText.Get( "Card_0121" ) );
			dialog.SetObj( copyDialog.gameObject );
			dialog.SetButtonLayout( DialogBase.ButtonLayout.BlueBtn_CancelBtn );
			dialog.SetButtonText( systemText.Get( "Card_0122" ) );

			dialog.onPushButton1 = () =>
					{
						if ( Data.CurrentFormat == Format.Crossover )
						{
							if ( deck.DeckCopyFormat == Format.Unlimited || (int)deck.DeckCopyFormat == 0 )
							{
								OnSelectSubClassFromDeckCopy( dialog, dialogDeckList, deck );
								return;
							}
						}

						DeckCardEdit.DeckCardEditUI.CopySrcDeckData = deck;

						if ( Data.CurrentFormat == Format.Crossover )
						{
							DeckCardEdit.DeckCardEditUI.ClassSet = new ClassSet( deck.GetDeckClassID(), deck.GetDeckSubClassID() );
						}
						else
						{
							DeckCardEdit.DeckCardEditUI.ClassSet = new ClassSet( deck.GetDeckClassID(), 10 );
						}
						// Whether skin and sleeve are copied comes from the saved player option.
						DeckCardEdit.DeckCardEditUI.IsCopySkinAndSleeve = PlayerPrefsWrapper.GetBool( PlayerPrefsWrapper.IS_COPY_SLEEVE_AND_SKIN );

						// The picker is closed before the scene change, on this path and in
						// OnChangeViewSceneFromDeckCopy.
						dialogDeckList.CloseWithoutSelect();
						DeckCardEdit.DeckCardEditUI.SetIsCopySubClass(deck.GetDeckSubClassID() != 10);
						UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.DeckCardEdit );
                        DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;

						DeckCardEdit.DeckCardEditUI.IsCreatedByBuilder = false;
						DeckCardEdit.DeckCardEditUI.IsCreateAuto = false;
					};
			dialog.SetPanelDepth( 100 );
			dialog.name = "CopyTutorialDialog";
			// The named dialog is handed to the tutorial manager for the copy confirmation page.
			Tutorial.NtTutorialMgr.Instance.OpenTutorialByPageId( Tutorial.NtTutorialPageId.CopyDialongConfirm, dialog );
		}

		private void OnSelectSubClassFromDeckCopy(DialogBase dialog, DialogBase dialogDeckList, DeckData deck)
		{
			// Closes only the confirmation; the deck picker stays open until a sub class is
			// chosen.
			dialog.Close();

			System.Action<int> onSelectedItem = ( int classId ) =>
			{
				deck.SetDeckSubClassID(classId);
				OnChangeViewSceneFromDeckCopy(dialogDeckList, deck);
			};

			SubClassSelectDialog.Create( deck, _subClassSelectDialogPrefab, GetConventionUsedClassIdList(), onSelectedItem );
		}

		private List<int> GetConventionUsedClassIdList()
		{
			// Returns an empty list when no convention is set, so callers never receive null in
			// that case.
			List<int> rv = new List<int>();
			if ( _conventionDeckList == null ) { return rv; }
			return _conventionDeckList.GetConventionDeckClassList();
		}

		private void OnChangeViewSceneFromDeckCopy(DialogBase dialogDeckList, DeckData deck)
		{
			// Sub class cards are copied only when the deck format's behavior uses sub classes and
			// the player's saved option is on.
			bool isCopySubClass = FormatBehaviorManager.Create( deck.Format, _conventionDeckList ).UseSubClass && PlayerPrefsWrapper.GetBool( PlayerPrefsWrapper.IS_COPY_SUBCLASS_CARDS );
			DeckCardEdit.DeckCardEditUI.SetDeckCopyParameter( deck, false, isCopySubClass, _conventionDeckList );

			dialogDeckList.CloseWithoutSelect();
			UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.DeckCardEdit );
			OnSelectFinally();
		}

		private void OnSelectFinally()
		{
			DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
		}

		void OnClickDeckQRCode( GameObject g )
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
			// The callback is registered before the scanner starts, so the scan result reaches
			// OnScannedDeckQRCode.
			Zenvalor.QRCodeMgr.OnScanned = OnScannedDeckQRCode;
			SdkU3d.ntScannerQRCode( "" );
            DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
		}

		// A scanned deck share link builds the deck as a deck code does; a cancelled scan does nothing.
		void OnScannedDeckQRCode( int code, string text )
		{
			// Any non-zero code ends the handler without changing anything.
			if ( code != 0 ) return;
			if ( !QRCodeUtility.SetDeckFromQRCodeText( text, CardMaster.CardMasterId.Default ) )
			{
				DialogBase dialogClose = UIManager.GetInstance().CreateDialogClose( false );
				dialogClose.SetButtonLayout( DialogBase.ButtonLayout.OkBtn );
				dialogClose.SetSize( DialogBase.Size.S );
				dialogClose.SetPanelDepth( 500 );
				dialogClose.SetTitleLabel( Data.SystemText.Get( "Nt_DeckEdit_048" ) );
				dialogClose.SetText( Data.SystemText.Get( "Nt_DeckEdit_049" ) );
				return;
			}
			QRCodeUtility.DeckDataFromQRCode qr = QRCodeUtility.deckDataFromQRCode;
			Data.DeckDataFromDeckCode.ClanId = (int)qr.ClanId;
			// Without a sub class in the QR data, 10 is stored, the value the sub class checks in
			// OnSuccessDeckCodeInfo compare against.
			Data.DeckDataFromDeckCode.SubClanId = qr.IsSubClassSet ? (int)qr.SubClanId : 10;
			Data.DeckDataFromDeckCode.CardIds = qr.CardIds;
			// Passing Success runs the same sub class and convention checks that a server code
			// gets.
			OnSuccessDeckCodeInfo( NetworkTask.ResultCode.Success );
		}
		// デッキコード入力実行時の処理
		void OnClickDeckCodeNew( GameObject g )
		{
			// Builds a dialog from _deckCodeInputPrefab and, after 0.4 s, opens a web view on the
			// Nt_Url_013 text; offline it closes at once and shows an error. Its input routes
			// codes as OnClickDeckCode does, without the '#' handling. A paste button stays grey
			// unless the clipboard passes CanPasteString.
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);

			DialogBase dialog = UIManager.GetInstance().CreateDialogClose( false );
			dialog.SetSize( DialogBase.Size.XL );

			dialog.InputAreaObjs = NGUITools.AddChild( dialog.gameObject, _deckCodeInputPrefab.gameObject ).GetComponent<NguiObjs>();
			_deckCodeInput = dialog.InputAreaObjs;

			UIInput deckCodeInput = dialog.GetComponentInChildren<UIInput>();
			UIInputWizard[] uiInputWizards = dialog.InputAreaObjs.GetComponentsInChildren<UIInputWizard>( true );
			if ( uiInputWizards != null )
			{
				// One delegate, calling OnTouchScreenKeyboardClose with 150, is shared by the
				// submit and deselect events of every input found.
				var evd = new EventDelegate( UIManager.GetInstance(), "OnTouchScreenKeyboardClose" );
				evd.parameters[ 0 ].value = 150;
				for ( int i = 0; i < uiInputWizards.Length; i++ )
				{
					UIInputWizard uiUIInputWizard = uiInputWizards[i];
					uiUIInputWizard.keyboardType = UIInput.KeyboardType.EmailAddress;
					uiUIInputWizard.characterLimit = 150;
					uiUIInputWizard.onSubmit.Add( evd );
					uiUIInputWizard.onDeselect.Add( evd );
				}
			}

			dialog.SetTitleLabel( string.Empty );
			dialog.SetAnchors();
			dialog.SetDepthAndSortingOrder( 4500, 1 );
			dialog.SetBackViewLayer( LayerMask.NameToLayer( "SystemUI" ) );
			dialog.SetButtonLayout( DialogBase.ButtonLayout.NONE );

			dialog.InputAreaObjs.objs[ 0 ].GetComponent<UIWidget>().SetAnchor( dialog.WindowSprite.gameObject );

			UIManager.GetInstance().WebViewHelper.SetWebViewDialog( dialog, false );
			WebViewScreen wvs = WebViewManager.getInstance().m_WebViewScreen;
			wvs.CurBoxCollider.size = new Vector2( 1100,  510 );
			wvs.CurBoxCollider.center = new Vector2( 0, -40 );

			// In Unity, NotReachable is 0, so this holds only when there is no connection.
			if ( (int)Application.internetReachability <= (int)NetworkReachability.NotReachable )
			{
				dialog.CloseSe = Se.TYPE.NONE;
				// Runs the close-without-select callbacks, closes with no sound, then shows the
				// open-failure error.
				dialog.onCloseWithoutSelect.Call();
				dialog.Close();
				Wizard.ErrorDialog.Dialog.Create( "WEBVIEW_OPEN_FAIL" );
			}
			else
			{
				StartCoroutine( Timer.DelayMethod( 0.4f, () =>
						{
							if ( !UIManager.GetInstance().WebViewHelper.IsWebViewDestroyed() ) // WebViewの二重openを防止
							{
								string urlKey = Data.SystemText.Get( "Nt_Url_013" );
								// A timestamp is appended as ?v=, so each open requests a
								// different URL.
								urlKey = urlKey + "?v=" + TimeUtil.GetTimeStamp( true );
								WebViewManager.getInstance().OpenWeb( urlKey );
								dialog.Close();
							}
						} ) );
			}

			System.Action returnCodeInput = () =>
			{
				string code = dialog.InputAreaObjs.labels[0].text;
				// Same split as OnClickDeckCode: up to 16 characters, empty included, go to the
				// server, and anything longer is decoded locally.
				if ( 16 >= code.Length )
				{
					GetDeckDataFromCodeTask task = new GetDeckDataFromCodeTask();
					task.SetParameter( code );
					UIManager.GetInstance().StartCoroutine( Cute.Toolbox.NetworkManager.Connect( task, OnSuccessDeckCodeInfo, OnFailedDeckCodeInfo, OnFailedDeckCodeInfo, false, false ) );
					return;
				}
				OpenDeckLongCode( code );
			};

			// The submit button sends the code and then closes the dialog.
			dialog.InputAreaObjs.buttons[ 2 ].onClick.Add( new EventDelegate( () =>
						{
							returnCodeInput();
							dialog.Close();
						} ) );


			dialog.SetPanelDepth( 2000 );
			// The paste button's grey state is set from the clipboard at open; OnApplicationFocus
			// refreshes it later.
			UIManager.SetObjectToGrey( dialog.InputAreaObjs.buttons[ 1 ].gameObject, !CheckClipboard() );
			if ( deckCodeInput != null )
			{
				UIManager.SetObjectToGrey( dialog.InputAreaObjs.buttons[ 2 ].gameObject, (deckCodeInput.value.Length == 0) );

				deckCodeInput.onChange.Add( new EventDelegate( () =>
							{
								// Label 7 is shown only while the input is empty.
								dialog.InputAreaObjs.labels[ 7 ].gameObject.SetActive( deckCodeInput.value.Length == 0 );
								UIManager.SetObjectToGrey( dialog.InputAreaObjs.buttons[ 2 ].gameObject, (deckCodeInput.value.Length == 0) );
							} ) );

				dialog.InputAreaObjs.buttons[ 1 ].onClick.Add( new EventDelegate( () =>
							{
								// Only non-empty clipboard text is pasted; the change then runs
								// the onChange handler above.
								string str = SdkU3d.GetStringFromClipboard();
								if ( !string.IsNullOrEmpty( str ) )
								{
									deckCodeInput.value = str;
								}
							} ) );
			}
            DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
		}

		bool CheckClipboard()
		{
			string str = SdkU3d.GetStringFromClipboard();
			return CanPasteString( str );
		}

		/// <summary>
		/// Accepts 4 to 150 characters, each a letter or digit by char.IsLetterOrDigit (non-ASCII
		/// letters included), '_' or '-'. "AB-12" passes, "AB 12" fails on the space, and "ABC"
		/// fails on length.
		/// </summary>
		bool CanPasteString( string pasteStr )
		{
			if (string.IsNullOrEmpty(pasteStr)
					|| 150 < pasteStr.Length
					|| DECK_CODE_LENGTH_MIN > pasteStr.Length )
				{
					return false;
				}

				foreach (char c in pasteStr)
				{
					if (!char.IsLetterOrDigit(c) && !c.Equals('_') && !c.Equals('-'))
						return false;
				}

			return true;
		}

		/// <summary>
		/// Unity calls this on focus changes. On regaining focus it re-checks the clipboard, so
		/// text copied in another app can enable paste; it does nothing until OnClickDeckCodeNew
		/// has set _deckCodeInput.
		/// </summary>
		void OnApplicationFocus( bool isFocus )
		{
			if ( isFocus )
			{
				if ( _deckCodeInput != null )
				{
					UIManager.SetObjectToGrey( _deckCodeInput.buttons[ 1 ].gameObject, !CheckClipboard() );
				}
			}
		}

		/// <summary>
		/// Decodes a long code locally after stripping its four-character prefix. A code without
		/// the AADE prefix throws, and so does a null code; both, like any decode error, land in
		/// the catch that shows the invalid-code dialog. Results go into Data.DeckDataFromDeckCode
		/// and pass the same checks as OnSuccessDeckCodeInfo, except that the convention check runs
		/// after the Crossover sub class branch.
		/// </summary>
		void OpenDeckLongCode( string deck_code )
		{
			try
			{
				if ( !deck_code.StartsWith( "AADE" ) )
				{
					throw new ArgumentNullException( "deck_code : " + deck_code );
				}
				NtUniSdk.NtDRPF.UseDeckLongCode( deck_code.Substring( 4 ) );
				DeckBuilder.GetDeckDataFromCode gc = Zenvalor.NtDeckLongCode.ConvToCardList(deck_code.Substring(4));
				Data.DeckDataFromDeckCode.ClanId = gc.ClanId;
				Data.DeckDataFromDeckCode.CardIds = gc.CardIds;
				Data.DeckDataFromDeckCode.SubClanId = gc.SubClanId;

                if (Data.DeckDataFromDeckCode.SubClanId != 10 && Data.CurrentFormat != Format.Crossover)
				{
					DialogBase d1 = UIManager.GetInstance().CreateDialogClose(false);
					d1.SetTitleLabel(Data.SystemText.Get( "Card_0142" ));
					d1.SetText( Data.SystemText.Get( "Nt_Common_012" ), false );
					d1.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
					d1.SetPanelDepth(2000);
					d1.SetSize(DialogBase.Size.M);
					d1.OnClose = () =>
					{
						d1.Close();
					};

					return;
				}
				if (Data.CurrentFormat == Format.Crossover && Data.DeckDataFromDeckCode.SubClanId == 10)
				{
					DeckData newDeck = new DeckData( Format.Crossover, DeckAttributeType.Invalid );
					newDeck.SetDeckSubClassID( Data.DeckDataFromDeckCode.SubClanId );
					newDeck.SetDeckClassID( Data.DeckDataFromDeckCode.ClanId );
					newDeck.SetDeckName( "" );
					newDeck.SetDeckSleeveID( 3000011L );
					newDeck.SetDeckIsComplete( true );
					newDeck.SetCardIdList( Data.DeckDataFromDeckCode.CardIds.ToList<int>(), false );
					DeckData deck = new DeckData( Data.CurrentFormat, DeckAttributeType.CustomDeck );
					deck.SetDeckID( DeckCardEdit.DeckCardEditUI.CurrentDeckId );

					DeckCardEdit.DeckCardEditUI.SetBuildDeckEditParameter ( newDeck, null, deck );
					OnCreateDeckFromCodeSelectSubClass ( newDeck );
					return;
				}

				// A single dialog is created here and then filled with either the convention error
				// or the success content.
				DialogBase resultDialog = UIManager.GetInstance().CreateDialogClose(false);
				bool usedClass = false;
				//コンベンション時、使用禁止クラスチェック
				if ( _conventionDeckList != null )
				{
					List<int> conventionUsedClassIdList = _conventionDeckList.GetConventionDeckClassList();
					for ( int i = 0; i < conventionUsedClassIdList.Count; i++ )
					{
						if ( conventionUsedClassIdList[i] == Data.DeckDataFromDeckCode.ClanId )
						{
							usedClass = true;
							break;
						}
					}
				}

				if ( usedClass )
				{
					resultDialog.SetTitleLabel(Data.SystemText.Get( "ErrorHeader_10002" ));
					resultDialog.SetText( Data.SystemText.Get( "Arena_0067" ), false );
					resultDialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
					resultDialog.SetPanelDepth(2000);
					resultDialog.SetSize(DialogBase.Size.M);
					resultDialog.OnClose = () =>
					{
						DeckCardEdit.DeckCardEditUI.CurrentDeckName = null;
					};
				}
				else
				{
					showCreateDeckSuccess(resultDialog);
				}
			}
			catch (Exception)
			{
				// Any exception in the try block ends here with the invalid-code message.
				DialogBase dialogClose = UIManager.GetInstance().CreateDialogClose( false );
				dialogClose.SetButtonLayout( DialogBase.ButtonLayout.OkBtn );
				dialogClose.SetTextAlignment( NGUIText.Alignment.Center );
				dialogClose.SetSize( DialogBase.Size.S );
				dialogClose.SetPanelDepth( 500 );
				dialogClose.SetTitleLabel( Data.SystemText.Get( "Nt_DeckEdit_048" ) );
				dialogClose.SetText( Data.SystemText.Get( "Nt_DeckEdit_049" ) );
			}
		}

		/// <summary>
		/// Fills the confirm dialog, creating one if it is null. The deck is built only when the
		/// dialog starts to close, through ChangeViewFromDeckCode.
		/// </summary>
		private void showCreateDeckSuccess(DialogBase dialog)
		{
			// SE再生
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_CANCEL);

			if ( dialog == null )
			{
				dialog = UIManager.GetInstance().CreateDialogClose( false );
			}

			dialog.SetTitleLabel(Data.SystemText.Get( "Card_0142" ));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			dialog.OnCloseStart = () =>
			{
				ChangeViewFromDeckCode();
            };

			dialog.SetPanelDepth( 2000 );

			// The toggle part is loaded from resources; if it lacks NguiObjs, it is still
			// attached, with its labels and toggle left unset.
			GameObject dialogPartsObj = GameObject.Instantiate( Toolbox.ResourcesManager.LoadObject<GameObject>( "UI/NtLabelToggleDialogPart", false ) );

			NguiObjs parts = dialogPartsObj.GetComponent<NguiObjs>();

			if ( parts != null )
			{
				parts.labels[ 0 ].text = Data.SystemText.Get( "Card_0115" );
				parts.labels[ 1 ].text = Data.SystemText.Get( "Card_0207" );

				// The toggle starts from the saved foil preference, and each change is sent
				// straight to the config update.
				parts.toggles[ 0 ].value = Data.Load.data._userConfig.IsFoilPreferred;
				parts.toggles[ 0 ].onChange.Add( new EventDelegate( () =>
						{
							DeckCardEdit.DeckCardEditUI.SendConfigUpdateFoilPreferred(parts.toggles[0].value);
						} ) );
			}
			dialog.SetObj( dialogPartsObj );
		}
	}
}
