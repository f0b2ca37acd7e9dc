/*
 * Wraps the card pack result view in an extra-large close dialog on the MyPage layer. Create must
 * run first: it builds the dialog, instantiates and initializes the view, and starts showing page
 * 1. When closing starts, paging is blocked and the view's asset path list is kept. After the
 * close, it waits for the card manager, destroys the card objects it reports, adds any leftover
 * paths and unloads the whole list.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cute;
using Shop;
using static Cute.Toolbox;

namespace Wizard
{
    public class GachaResultBuyCardPackDialog : MonoBehaviour
    {
        const int PANEL_DEPTH_RESULT_DIALOG = 500;
        const int PANEL_ORDER_RESULT_DIALOG = 2;

        [SerializeField]
        private GachaResultBuyCardPack _prefabGachaResultBuyCardPack;

        private GachaResultBuyCardPack _objGachaResultBuyCardPack;
        private List<string> _loadedAssetPathListResultDialog;

        public DialogBase Dialog { get; private set; }

        /// <summary>
        /// Reads from the instantiated view, so it is valid only after Create.
        /// </summary>
        public bool IsLoading { get { return _objGachaResultBuyCardPack.IsLoading; } }
        public bool IsFlickEnable
        {
            set
            {
                // Does nothing before Create.
                if (_objGachaResultBuyCardPack != null) _objGachaResultBuyCardPack.IsFlickEnable = value;
            }
        }

        public void Create(PackOpenDetail packOpenData, CardDetailUI cardDetailDialog, int purchaseGachaNum)
        {
            Dialog = UIManager.GetInstance().CreateDialogClose(false);
            Dialog.gameObject.layer = LayerMask.NameToLayer("MyPage");
            Dialog.SetBackViewLayer(LayerMask.NameToLayer("MyPage"));
            Dialog.SetPanelSortingOrder(PANEL_ORDER_RESULT_DIALOG);
            Dialog.SetPanelDepth(PANEL_DEPTH_RESULT_DIALOG);
            Dialog.SetSize(global::DialogBase.Size.XL);
            Dialog.SetTitleLabel(Data.SystemText.Get("Shop_0010"));
            Dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
            Dialog.OpenSe = Se.TYPE.NONE;
            Dialog.OnCloseStart = OnCloseStartResultDialog;
            Dialog.OnClose = OnCloseResultDialog;

            _objGachaResultBuyCardPack = Instantiate(_prefabGachaResultBuyCardPack);
            Dialog.SetObj(_objGachaResultBuyCardPack.gameObject);
            // The view's panel gets the same sorting order as the dialog panel.
            _objGachaResultBuyCardPack.GetComponent<UIPanel>().sortingOrder = PANEL_ORDER_RESULT_DIALOG;
            _objGachaResultBuyCardPack.Init(packOpenData.pack_list, cardDetailDialog, purchaseGachaNum);
            StartCoroutine(_objGachaResultBuyCardPack.ViewCardList(1));
        }

        public void AddOnCloseStart(Action onCloseStart)
        {
            Dialog.OnCloseStart += onCloseStart;
        }

        public void AddOnClose(Action onClose)
        {
            Dialog.OnClose += onClose;
        }

        private void OnCloseStartResultDialog()
        {
            _objGachaResultBuyCardPack.IsDialogCloseStart = true;
            // Keeps a reference to the view's own list, not a copy, so paths added there stay
            // visible here.
            _loadedAssetPathListResultDialog = _objGachaResultBuyCardPack._loadedAssetPathList;
        }

        private void OnCloseResultDialog()
        {
            StartCoroutine(RemoveResultDialogResources());
        }

        /// <summary>
        /// Waits until the card manager has finished creating cards and assets, so objects and
        /// paths from a pending load are included before unloading.
        /// </summary>
        IEnumerator RemoveResultDialogResources()
        {
            UIBase_CardManager cardManager = UIManager.GetInstance().getUIBase_CardManager();
            while (cardManager.getCreateEndFlag() == false || cardManager.isAssetAllReady == false)
            {
                yield return null;
            }

            var cardObjList = UIManager.GetInstance().getCardList2DObjs();

            if (cardObjList.Count > 0)
            {
                cardObjList.ForEach(g => Destroy(g.CardObj));
            }
            // Paths still in the shared list are added so that RemoveAssetGroup unloads them along
            // with the view's paths.
            if (Cute.Toolbox.ResourcesManager.CardListAssetPathList.Count > 0)
            {
                _loadedAssetPathListResultDialog.AddRange(Cute.Toolbox.ResourcesManager.CardListAssetPathList);
                Cute.Toolbox.ResourcesManager.CardListAssetPathList.Clear();
            }

            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_loadedAssetPathListResultDialog);
            _loadedAssetPathListResultDialog.Clear();
        }
    }
}
