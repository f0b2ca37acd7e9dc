/*
 * Builds a purchase-reward dialog with two rows of reward thumbnails, one for normal rewards and
 * one for NT purchase rewards, each browsed five at a time with left and right arrows. Create
 * stores both lists in static fields, instantiates the prefab, wraps it in a close-button dialog
 * and calls Initialize. Initialize sets up page state, shows a loading overlay and starts
 * LoadResources, which loads item, sleeve and emblem textures and then card objects before filling
 * both rows. A second page system with an indicator, prev/next buttons and flick gestures acts on
 * the normal row. OnDestroy destroys the card objects and releases the loaded textures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cute;
using UnityEngine;
using Wizard;

namespace Zenvalor
{
	using static Wizard.Data;

	public class NTPurchaseRewardDialog : MonoBehaviour
	{
		
		
		/// <summary>
		/// These are static so the arrow handlers can redraw after Create returns. Each Create call
		/// overwrites them with its own lists.
		/// </summary>
		private static List<PurchaseRewardInfo> m_normalRewardsList = new List<PurchaseRewardInfo>();
		private static List<PurchaseRewardInfo> m_ntpurchaseRewardsList = new List<PurchaseRewardInfo>();

		/// <summary>
		/// Stored by Create for the same arrow redraws.
		/// </summary>
		private static bool m_useLargeDetailDialog = false;
		
		/// <summary>
		/// 1-based page shown by the indicator paging; _lastPageIndex holds the page count.
		/// </summary>
		private int _currentPageIndex = 1;

		private int _lastPageIndex = 1;

		private readonly List<GameObject> _rewardObjectsList = new List<GameObject>();
	    
		private readonly List<GameObject> _ntRewardObjectsList = new List<GameObject>();

		/// <summary>
		/// Size of the BoxCollider added to each card thumbnail so it can be tapped.
		/// </summary>
		private readonly Vector3 CARDOBJECT_COLLIDER_SIZE = new Vector3(175.0f, 230.0f, 1);

		// Reward List -----------------
		[SerializeField] private UIGrid _itemGrid = null;

		[SerializeField] private GameObject _purchaseRewardItemOriginal = null;

		/// <summary>
		/// Items per page for the indicator paging. InitializePage divides by it, so a value of
		/// zero throws DivideByZeroException.
		/// </summary>
		[SerializeField] private int _rewardNumParPage = 0;

		// Button ----------------------
		[SerializeField] private UIButton _btnPrevPage = null;

		[SerializeField] private UIButton _btnNextPage = null;

		// Flick -----------------------
		[SerializeField] private BoxCollider _flickCollider = null;

		/// <summary>
		/// Set when a drag starts and cleared once the drag passes FLICK_MARGIN, so one drag turns
		/// at most one page.
		/// </summary>
		private bool _flickStart = false;

		// Indicator -------------------
		[SerializeField] private UIPageIndicator _indicator = null;

		// Card object
		private List<UIBase_CardManager.CardObjData> _cardObjList = null;
		// Detail dialog from distribution
		private CardDetailUI _cardDetail = null;

		// HACK, サムネイルをタップしたときの詳細ダイアログのタイトルテキストをセットするために隙間的にもっておいてます
		private string _detailDialogTitleOverride = null;

		/// <summary>
		/// Horizontal delta of a single drag event needed to count as a flick.
		/// </summary>
		private const float FLICK_MARGIN = 70;

		/// <summary>
		/// SetCardObj adds this to every texture and label depth of a card and then pins the frame
		/// to it, with the card texture at CARD_TEXTURE_DEPTH just below.
		/// </summary>
		private const int CARD_OBJECT_DEPTH = 23;
		private const int CARD_TEXTURE_DEPTH = 21;

		[SerializeField] private GameObject _centerLine = null;
		[SerializeField] private GameObject _attachPointBottom = null;

		[SerializeField] private GameObject _leftBtn = null;
		[SerializeField] private GameObject _rightBtn = null;
		[SerializeField] private GameObject _ntLeftBtn = null;
		[SerializeField] private GameObject _ntRightBtn = null;
		[SerializeField] private GameObject _useLabel = null;
		[SerializeField] private UIGrid _ntItemGrid = null;

		private DialogBase _dialog;
		private const string NT_PATH_LAYOUT_10 = "UI/layoutParts/Dialog/NTPurchaseRewardDialog10";

		/// <summary>
		/// Returns the NT_PATH_LAYOUT_10 prefab path for every list.
		/// </summary>
		private static string GetPrefabPath(List<PurchaseRewardInfo> purchaseRewardsList)
		{
			var prefabPath = NT_PATH_LAYOUT_10;
			return prefabPath;
		}

		/// <summary>
		/// Stores the lists in the static fields before instantiating, because the arrow handlers
		/// read them later. It returns the wrapping DialogBase rather than the component.
		/// </summary>
		public static DialogBase Create(List<PurchaseRewardInfo> purchaseRewardsList, CardDetailUI cardDetail,
		    bool useLargeDetailDialog, GameObject attachBottomObj = null, string detailDialogTitleOverride = null,
		    PackConfig packConfig = null, List<PurchaseRewardInfo> ntpurchaseRewardsList = null)
		{
			m_normalRewardsList = purchaseRewardsList;
			m_ntpurchaseRewardsList = ntpurchaseRewardsList;
			m_useLargeDetailDialog = useLargeDetailDialog;

		    var instantiatedDialog = Instantiate(Resources.Load(GetPrefabPath(purchaseRewardsList))) as GameObject;
		    var purchaseRewardDialog = instantiatedDialog.GetComponent<NTPurchaseRewardDialog>();

		    // The buy label is set only when the pack config carries AppendSpecialGraceGachaInfo,
		    // shown as current/total, for example "3/10".
		    if (packConfig != null)
		    {
		        if (packConfig.AppendSpecialGraceGachaInfo != null)
		        {
		            purchaseRewardDialog.SetBuyLabelContent(SystemText.Get("Nt_Shop_091", packConfig.AppendSpecialGraceGachaInfo.CurrentCount.ToString() + "/" + packConfig.AppendSpecialGraceGachaInfo.TotalCount.ToString()));
		        }
		    }
		    // CreateDialog has to run before Initialize so that _dialog exists by the time it is
		    // returned.
		    purchaseRewardDialog.CreateDialog();
		    purchaseRewardDialog.Initialize(purchaseRewardsList, cardDetail, useLargeDetailDialog, attachBottomObj, detailDialogTitleOverride, ntpurchaseRewardsList);

			return purchaseRewardDialog._dialog;
		}

		private void CreateDialog()
		{
			// Wraps this prefab's object as the dialog content, with a single close button.
			_dialog = UIManager.GetInstance().CreateDialogClose(false);
			_dialog.SetSize(DialogBase.Size.M);
			_dialog.SetTitleLabel(SystemText.Get("Shop_0142"));
			_dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
			_dialog.SetObj(this.gameObject);
		}

        private void SetBuyLabelContent(string text)
        {
            _useLabel.GetComponent<UILabel>().text = text;
        }
        /// <summary>
        /// Both lists must be non-null, because each one is enumerated to build the resource list.
        /// </summary>
        private void Initialize(List<PurchaseRewardInfo> purchaseRewardsList, CardDetailUI cardDetail, bool useLargeDetailDialog, GameObject attachBottomObj, string detailDialogTitleOverride, List<PurchaseRewardInfo> ntPurchaseRewardsList = null)
		{
			// Each arrow moves its row by five items; true means moving back toward the first
			// item.
			UIEventListener.Get(_leftBtn).onClick += g => ChangeNormalPage(true);
			UIEventListener.Get(_rightBtn).onClick += g => ChangeNormalPage(false);
			UIEventListener.Get(_ntLeftBtn).onClick += g => ChangeNtPurchasePage(true);
			UIEventListener.Get(_ntRightBtn).onClick += g => ChangeNtPurchasePage(false);

			_detailDialogTitleOverride = detailDialogTitleOverride;

			// The optional object is reparented to the bottom attach point, with zero offset and
			// unit scale.
			if (attachBottomObj != null)
			{
				attachBottomObj.transform.parent = _attachPointBottom.transform;
				attachBottomObj.transform.localPosition = Vector3.zero;
				attachBottomObj.transform.localScale = Vector3.one;
			}

			_cardDetail = cardDetail;


			// Page setup uses only the normal list and runs before loading, so the page count and
			// flick handlers are ready when the rows are filled.
			InitializePage(purchaseRewardsList);
			// The overlay opened here is closed in the LoadResources callback after both rows are
			// drawn.
			UIManager.GetInstance().createInSceneCenterLoading(false, false, true);
		    // Merging normal and NT rewards lets one coroutine load the textures and cards for
		    // both rows.
		    var resourceList = new List<PurchaseRewardInfo>();
		    foreach (var p in purchaseRewardsList)
		    {
		        resourceList.Add(p);
		    }

		    foreach (var p in ntPurchaseRewardsList)
		    {
		        resourceList.Add(p);
		    }

		    // Rows are filled only after cards exist, because GetCardObj searches the loaded card
		    // list. ShowPage then applies page visibility to the normal objects that were just
		    // created.
		    StartCoroutine(LoadResources(resourceList, () =>
		    {
		        SetRewards(purchaseRewardsList, useLargeDetailDialog);
		        ShowPage(_currentPageIndex);
		        SetNTRewards(ntPurchaseRewardsList, useLargeDetailDialog);
		        UIManager.GetInstance().closeInSceneCenterLoading(true);
            }));
		}

		/// <summary>
		/// Shifts the normal row's window by five. A move that would make startIndex negative is
		/// ignored, so going left from 3 leaves it at 3. The row is redrawn only when the stored
		/// list is not empty.
		/// </summary>
		private void ChangeNormalPage(bool isLeft)
        {
            var moveLength = isLeft ? -5 : 5;
            if (startIndex + moveLength >= 0)
            {
                startIndex = startIndex + moveLength;
                if (startIndex < 0)
                {
                    startIndex = 0;
                }

	            if (m_normalRewardsList.Count > 0)
	            {
		            SetRewards(m_normalRewardsList, m_useLargeDetailDialog);
	            }
            }
        }

		/// <summary>
		/// The same five-step shift for the NT row, using appendStartIndex and the static NT list.
		/// </summary>
		private void ChangeNtPurchasePage(bool isLeft)
		{
			var moveLength = isLeft ? -5 : 5;
			if (appendStartIndex + moveLength >= 0)
			{
				appendStartIndex = appendStartIndex + moveLength;
				if (appendStartIndex < 0)
				{
					appendStartIndex = 0;
				}

				if (m_ntpurchaseRewardsList.Count > 0)
				{
					SetNTRewards(m_ntpurchaseRewardsList, m_useLargeDetailDialog);
				}
			}
		}

		/// <summary>
		/// First reward index shown in the normal row; appendStartIndex plays the same role for the
		/// NT row.
		/// </summary>
		private int startIndex = 0;
		
		private int appendStartIndex = 0;

		/// <summary>
		/// Shows the NT rewards from appendStartIndex up to five items later, reusing objects
		/// cached by reward index. The right arrow appears while appendStartIndex &lt; Count - 6,
		/// so with 12 rewards it shows at 0 and 5 but not at 10.
		/// </summary>
		private void SetNTRewards(List<PurchaseRewardInfo> purchaseRewardsList, bool useLargeDetailDialog, bool isPaging = false)
		{
			_ntLeftBtn.SetActive(appendStartIndex > 0);
			_ntRightBtn.SetActive(appendStartIndex < purchaseRewardsList.Count - 5  - 1);
			var count = purchaseRewardsList.Count;

			
			// With five or fewer rewards the window ends at Count. Otherwise it ends at
			// appendStartIndex + 5, capped at Count, so 12 rewards starting at 10 end at 12.
			var goIndex = purchaseRewardsList.Count;
			if (purchaseRewardsList.Count > 5)
			{
				goIndex = Mathf.Min(appendStartIndex + 5, purchaseRewardsList.Count);
			}

			// Hides every cached object so that only the current window is visible after the loop.
			foreach (var rewardObject in _ntRewardObjectsList)
			{
				rewardObject.SetActive(false);
			}
			
			// 一覧生成
			for (var i = appendStartIndex; i < goIndex; i++)
			{
				GameObject rewardObj;
				// Reuses the cached object at this index when one exists; otherwise a new grid
				// child is created and named after the index.
				if (i < _ntRewardObjectsList.Count)
				{
					if (_ntRewardObjectsList[i] != null)
					{
						rewardObj =  _ntRewardObjectsList[i];
					}
					else
					{
						rewardObj = NGUITools.AddChild(_ntItemGrid.gameObject, _purchaseRewardItemOriginal.gameObject);
						rewardObj.name = "" + i;
					}
				}
				else
				{
					rewardObj = NGUITools.AddChild(_ntItemGrid.gameObject, _purchaseRewardItemOriginal.gameObject);
					rewardObj.name = "" + i;
				}

				var rewardInfo = purchaseRewardsList[i];
				// Only the first reward entry decides the thumbnail, and a card entry is given its
				// loaded card object.
				var commonRewardInfo = rewardInfo.RewardInfoList[0];
				
				var rewardItem = rewardObj.GetComponent<PurchaseRewardItem>();
				if (commonRewardInfo.Type == 5) // card
				{
					var cardObj = GetCardObj(commonRewardInfo.UserGoodsId);
					rewardItem.SetUserGoods(rewardInfo, useLargeDetailDialog, cardObj, isPaging);
				}
				else
				{
					rewardItem.SetUserGoods(rewardInfo, useLargeDetailDialog, null, isPaging);
				}
				rewardItem.DetailDialogTitleOverride = _detailDialogTitleOverride;
				rewardObj.SetActive(true);
				// Appending keeps each cache index equal to its reward index only while windows
				// are reached in order from zero, which the five-step arrows do.
				if (i >= _ntRewardObjectsList.Count)
				{
					_ntRewardObjectsList.Add(rewardObj);	
				}
			}
			
			// With fewer than five NT rewards, the grid is recentred at x = 0 with a centre pivot.
			if (count < 5)
			{
				_ntItemGrid.transform.localPosition = new Vector3(0, _ntItemGrid.transform.localPosition.y, _ntItemGrid.transform.localPosition.z);
				_ntItemGrid.pivot = UIWidget.Pivot.Center;
			}
			_ntItemGrid.Reposition();
		}

		
		/// <summary>
		/// Normal-row counterpart of SetNTRewards, using startIndex, _leftBtn, _rightBtn and
		/// _itemGrid. It leaves recentring to InitializePage, which handles four or fewer rewards.
		/// </summary>
		private void SetRewards(List<PurchaseRewardInfo> purchaseRewardsList, bool useLargeDetailDialog, bool isPaging = false)
		{
			var count = purchaseRewardsList.Count;
			
			_leftBtn.SetActive(startIndex > 0);
			_rightBtn.SetActive(startIndex < purchaseRewardsList.Count - 5  - 1);
			
			var goIndex = purchaseRewardsList.Count;
			if (purchaseRewardsList.Count > 5)
			{
				goIndex = Mathf.Min(startIndex + 5, purchaseRewardsList.Count);
			}

			foreach (var rewardObject in _rewardObjectsList)
			{
				rewardObject.SetActive(false);
			}
			
			// 一覧生成
			for (var i = startIndex; i < goIndex; i++)
			{
				GameObject rewardObj;
				if (i < _rewardObjectsList.Count)
				{
					if (_rewardObjectsList[i] != null)
					{
						rewardObj =  _rewardObjectsList[i];
					}
					else
					{
						rewardObj = NGUITools.AddChild(_itemGrid.gameObject, _purchaseRewardItemOriginal.gameObject);
						rewardObj.name = "" + i;
					}
				}
				else
				{
					rewardObj = NGUITools.AddChild(_itemGrid.gameObject, _purchaseRewardItemOriginal.gameObject);
					rewardObj.name = "" + i;
				}

				var rewardInfo = purchaseRewardsList[i];
				var commonRewardInfo = rewardInfo.RewardInfoList[0];
				
				var rewardItem = rewardObj.GetComponent<PurchaseRewardItem>();
				if (commonRewardInfo.Type == 5) // card
				{
					var cardObj = GetCardObj(commonRewardInfo.UserGoodsId);
					rewardItem.SetUserGoods(rewardInfo, useLargeDetailDialog, cardObj, isPaging);
				}
				else
				{
					rewardItem.SetUserGoods(rewardInfo, useLargeDetailDialog, null, isPaging);
				}
				rewardItem.DetailDialogTitleOverride = _detailDialogTitleOverride;
				if (i >= _rewardObjectsList.Count)
				{
					_rewardObjectsList.Add(rewardObj);	
				}
				rewardObj.gameObject.SetActive(true);
			}
			
			_itemGrid.Reposition();
		}


		/// <summary>
		/// The page count rounds up: 11 rewards at 5 per page gives 10 / 5 + 1 = 3. An empty list
		/// gives -1 / 5 + 1 = 1, because integer division truncates toward zero.
		/// </summary>
		private void InitializePage(List<PurchaseRewardInfo> rewardsList)
		{
			_lastPageIndex = (rewardsList.Count - 1) / _rewardNumParPage + 1;

			// 最後に取得した報酬のページを初期ページとして開く
			_currentPageIndex = _lastPageIndex;
			// Opens on the page holding the first reward not yet obtained, so index 7 at 5 per
			// page opens page 2. If every reward is obtained, it stays on the last page.
			for (var i = 0; i < rewardsList.Count; i++)
			{
				if (rewardsList[i].IsGet == false)
				{
					_currentPageIndex = i / _rewardNumParPage + 1;
					break;
				}
			}

			_indicator.Init(_lastPageIndex);

			// フリックのセットアップ
			if (_lastPageIndex > 1)
			{
				// Flick and prev/next handlers are attached only when there is more than one page.
				_flickCollider.gameObject.SetActive(true);

				UIEventListener.Get(_flickCollider.gameObject).onDragStart += OnDragStart;
				UIEventListener.Get(_flickCollider.gameObject).onDrag += OnDrag;

				UIEventListener.Get(_btnPrevPage.gameObject).onClick += g => ShowPrevPage();
				UIEventListener.Get(_btnNextPage.gameObject).onClick += g => ShowNextPage();
			}

			// With four or fewer rewards, the grid is centred at x = 0.
			if (rewardsList.Count <= 4)
			{
				_itemGrid.transform.localPosition = new Vector3(0, _itemGrid.transform.localPosition.y, _itemGrid.transform.localPosition.z);
				_itemGrid.pivot = UIWidget.Pivot.Center;
			}
		}

		/// <summary>
		/// Activates only this page's cached normal objects, clipped to how many exist. Page 2 at 5
		/// per page shows indexes 5 to 9.
		/// </summary>
		private void ShowPage(int pageIndex)
		{
			_currentPageIndex = pageIndex;

			for (var i = 0; i < _rewardObjectsList.Count; i++)
			{
				_rewardObjectsList[i].gameObject.SetActive(false);
			}

			// This local shadows the startIndex field that the arrow paging uses.
			var startIndex = (_currentPageIndex - 1) * _rewardNumParPage;
			var max = Mathf.Min(startIndex + _rewardNumParPage, _rewardObjectsList.Count);
			for (var j = startIndex; j < max; j++)
			{
				_rewardObjectsList[j].gameObject.SetActive(true);
			}

			_itemGrid.Reposition();

			// The prev button is hidden on the first page and the next button on the last.
			_btnPrevPage.gameObject.SetActive(!IsFirstPage);
			_btnNextPage.gameObject.SetActive(!IsLastPage);

			_indicator.UpdateIndicator(_currentPageIndex);
		}

		/// <summary>
		/// Returns before the slide sound at the first page, so the sound plays only on a real page
		/// change.
		/// </summary>
		private void ShowPrevPage()
		{
			if (IsFirstPage)
			{
				return;
			}
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SLIDE_BTN);
			ShowPage(_currentPageIndex - 1);
		}

		/// <summary>
		/// Returns before the slide sound at the last page, so the sound plays only on a real page
		/// change.
		/// </summary>
		private void ShowNextPage()
		{
			if (IsLastPage)
			{
				return;
			}
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SLIDE_BTN);
			ShowPage(_currentPageIndex + 1);
		}

		private void OnDragStart(GameObject obj)
		{
			_flickStart = true;
		}

		/// <summary>
		/// A drag event with x delta at or above FLICK_MARGIN, a rightward drag, goes to the
		/// previous page. One at or below its negative goes to the next page. Smaller deltas keep
		/// waiting for a larger one.
		/// </summary>
		private void OnDrag(GameObject obj, Vector2 dir)
		{
			if (!_flickStart)
			{
				return;
			}

			if (dir.x >= FLICK_MARGIN)
			{
				_flickStart = false;

				ShowPrevPage();
			}
			else if (dir.x <= -FLICK_MARGIN)
			{
				_flickStart = false;

				ShowNextPage();
			}
		}

		private bool IsFirstPage
		{
			get { return _currentPageIndex <= 1; }
		}

		private bool IsLastPage
		{
			get { return _currentPageIndex >= _lastPageIndex; }
		}

		/// <summary>
		/// Texture paths this dialog has loaded; OnDestroy releases them, and LoadResources skips
		/// any path already in the list.
		/// </summary>
		protected List<string> _loadedResourceList = new List<string>();

		/// <summary>
		/// Collects distinct texture paths for items, sleeves and emblems across every reward
		/// entry, and premium sleeves add extra paths through the card manager. The textures are
		/// loaded as one group, then card objects are loaded, and only then does onFinish run.
		/// </summary>
		private IEnumerator LoadResources(List<PurchaseRewardInfo> purchaseRewardsList, Action onFinish)
		{
			var rewardPathList = new List<string>();
			for (var i = 0; i < purchaseRewardsList.Count; i++)
			{
				for (var j = 0; j < purchaseRewardsList[i].RewardInfoList.Count; j++)
				{
					var commonReward = purchaseRewardsList[i].RewardInfoList[j];

					var texturePath = string.Empty;
					switch ((UserGoods.Type) commonReward.Type)
					{
						case UserGoods.Type.Item:
							var itemName = UserGoods.GetUserGoodsImageName(UserGoods.Type.Item, commonReward.UserGoodsId);
							texturePath = Toolbox.ResourcesManager.GetAssetTypePath(itemName, ResourcesManager.AssetLoadPathType.Item);
							break;
						case UserGoods.Type.Sleeve:
							var sleeveId = Toolbox.ResourcesManager.GetExistingSleeveId(commonReward.UserGoodsId);
							texturePath = Toolbox.ResourcesManager.GetAssetTypePath(sleeveId.ToString(), ResourcesManager.AssetLoadPathType.SleeveTexture);
							Sleeve sleeveMaster = null;
							sleeveMaster = Wizard.Data.Master.SleeveMgr.Get(sleeveId);
							if (sleeveMaster.IsPremiumSleeve)
							{
								UIManager.GetInstance().getUIBase_CardManager().AddPremireSleevePath(ref rewardPathList, sleeveMaster);
							}
							break;
						case UserGoods.Type.Emblem:
							texturePath = Toolbox.ResourcesManager.GetAssetTypePath(commonReward.UserGoodsId.ToString(),
								ResourcesManager.AssetLoadPathType.Emblem_M);
							break;
						default:
							texturePath = string.Empty;
							break;
					}

					// Empty paths, paths already queued and paths this dialog already loaded are
					// left out.
					if (texturePath != string.Empty &&
						!rewardPathList.Contains(texturePath) &&
						!_loadedResourceList.Contains(texturePath))
					{
						rewardPathList.Add(texturePath);
					}
				}
			}

			yield return StartCoroutine(Toolbox.ResourcesManager.LoadAssetGroupAsync(rewardPathList));
			// Recorded after the group load so that OnDestroy can release these paths.
			_loadedResourceList.AddRange(rewardPathList);

			yield return StartCoroutine(LoadCardObject(purchaseRewardsList));

			onFinish.Call();
		}
		/// <summary>
		/// Returns at once when no reward is a card. Otherwise it asks UIManager to build card
		/// objects on the MyPage layer and polls every frame until creation has ended and all
		/// assets are ready.
		/// </summary>
		private IEnumerator LoadCardObject(List<PurchaseRewardInfo> purchaseRewardsList)
		{
			var cardIdList = GetCardIdList(purchaseRewardsList);
			if (cardIdList.Count == 0)
			{
				yield break;
			}

			var uiCardMgr = UIManager.GetInstance().getUIBase_CardManager();
			var parentLayer = LayerMask.NameToLayer("MyPage");
			UIManager.GetInstance().CardLoadSelect(this.gameObject, cardIdList, parentLayer, true);

			while (!uiCardMgr.getCreateEndFlag() || !uiCardMgr.isAssetAllReady)
			{
				yield return null;
			}

			SetCardObj();
		}

		/// <summary>
		/// Collects distinct card IDs in first-seen order from every reward entry, not only from
		/// the first entry of each reward.
		/// </summary>
		private List<int> GetCardIdList(List<PurchaseRewardInfo> purchaseRewardsList)
		{
			var cardIdList = new List<int>();
			for (var i = 0; i < purchaseRewardsList.Count; i++)
			{
				var product = purchaseRewardsList[i];
				for (var j = 0; j < product.RewardInfoList.Count; j++)
				{
					var userGoods = product.RewardInfoList[j];
					if (userGoods.Type == (int) RewardInfo.RewardInfoType.Card)
					{
						if (!cardIdList.Contains((int) userGoods.UserGoodsId))
						{
							cardIdList.Add((int) userGoods.UserGoodsId);
						}
					}
				}
			}

			return cardIdList;
		}

		/// <summary>
		/// Takes the card objects UIManager built and prepares each non-null one as a hidden
		/// thumbnail. Its depths are raised above the dialog, it gets a tap collider that opens the
		/// card detail, and it gets flick handlers when there are several pages.
		/// </summary>
		private void SetCardObj()
		{
			_cardObjList = UIManager.GetInstance().getCardList2DObjs();

			if (_cardObjList == null)
			{
				return;
			}

			for (var i = 0; i < _cardObjList.Count; i++)
			{
				var cardObj = _cardObjList[i].CardObj;
				if (null == cardObj)
				{
					continue;
				}

				cardObj.SetActive(false);

				var cardListTemplate = cardObj.GetComponent<CardListTemplate>();

				// レアリティ
				cardListTemplate.HideNum();

				// new
				cardListTemplate._newLabel.gameObject.SetActive(false);

				var textureList = cardObj.GetComponentsInChildren<UITexture>(true);
				for (var j = 0; j < textureList.Length; j++)
				{
					textureList[j].depth += CARD_OBJECT_DEPTH;
				}

				var labelList = cardObj.GetComponentsInChildren<UILabel>(true);
				for (var k = 0; k < labelList.Length; k++)
				{
					labelList[k].depth += CARD_OBJECT_DEPTH;
				}

				// 自分の上に来るとクリックできないので、
				cardListTemplate._frameSprite.depth = CARD_OBJECT_DEPTH;
				cardListTemplate._cardTexture.depth = CARD_TEXTURE_DEPTH;

				// The collider lets NGUI deliver clicks and drags to the card object.
				var boxCollider = cardObj.AddComponent<BoxCollider>();
				boxCollider.size = CARDOBJECT_COLLIDER_SIZE;

				// 選択した時のコールバックを登録
				UIEventListener.Get(cardObj).onClick = _cardDetail.OnPushCardDetailOn;

				// フリックの１つ目のコールバック
				if (_lastPageIndex > 1)
				{
					UIEventListener.Get(cardObj).onDragStart += OnDragStart;
					// フリックの２つ目のコールバック
					UIEventListener.Get(cardObj).onDrag += OnDrag;
				}
			}
		}

		/// <summary>
		/// Returns the card object of the first entry whose ids equals userGoodsId, or null when
		/// none matches. SetCardObj must already have filled _cardObjList.
		/// </summary>
		private GameObject GetCardObj(long userGoodsId)
		{
			GameObject cardObj = null;
			for (var i = 0; i < _cardObjList.Count; i++)
			{
				if (_cardObjList[i] != null)
				{
					if (userGoodsId == _cardObjList[i].ids)
					{
						cardObj = _cardObjList[i].CardObj;
						break;		
					}
				}
			}

			return cardObj;
		}

		/// <summary>
		/// Destroys every card object handed over by UIManager and releases the texture group this
		/// dialog loaded.
		/// </summary>
		private void OnDestroy()
		{
			if (_cardObjList != null)
			{
				for (var i = 0; i < _cardObjList.Count; ++i)
				{
					Destroy(_cardObjList[i].CardObj.gameObject);
				}

				_cardObjList.Clear();
			}

			if (_loadedResourceList.Count > 0)
			{
				Toolbox.ResourcesManager.RemoveAssetGroup(_loadedResourceList);
				_loadedResourceList.Clear();
			}
		}
	}
}
