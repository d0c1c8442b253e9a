/*
 * Shows the vote ranking list as a paged grid, with buttons for the previous and next page, the
 * player's own entry and the reward page. Start requests the list. On success SetData fills the
 * grid from the vote ranking dictionary held by PlayerDataGetter, shows the own-entry button only
 * when the player has an entry, resets to page 1 and updates the arrows. Prev and Next move
 * currentPageNum, request that page and rebuild the grid in PagingRankingListFinish. Listeners
 * added in Start are removed in OnDestroy.
 */
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Common.View;
using UnityEngine;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Ranking
{
    public class RankingVoteResult : GridDisplay
    {
        public UnityEngine.UI.Button backBtn;
        public GameObject grid;
        public UnityEngine.UI.Button prevBtn;
        public UnityEngine.UI.Button nextBtn;
        public UnityEngine.UI.Button ownRankingBtn;
        public UnityEngine.UI.Button rankingRewardBtn;

        /// <summary>
        /// Page shown, counted from 1; SetPrevNextBtnActive compares it with the total page count.
        /// </summary>
        private int currentPageNum;

        private List<GameObject> tempList = new List<GameObject>();
        /// <summary>
        /// Item width passed to SetArrowBtn on each grid rebuild.
        /// </summary>
        private float width = 320f;
        private float height = 380f;

        void Start()
        {
            backBtn.onClick.AddListener(BackBtnClickHandle);
            prevBtn.onClick.AddListener(PrevBtnClickHandler);
            nextBtn.onClick.AddListener(NextBtnClickHandler);
            ownRankingBtn.onClick.AddListener(OwnRankingBtnClickHandler);
            rankingRewardBtn.onClick.AddListener(RankingRewardBtnClickHandler);

            BELVoteListLogic _logic = gameObject.AddComponent<BELVoteListLogic>();
            _logic.functionDel = GetVoteListFinish;
            _logic.launch = true;
        }

        private void GetVoteListFinish(bool succeed, object obj)
        {
            // On failure the grid stays unfilled and currentPageNum keeps its default 0. The
            // arrows are not updated.
            if (succeed)
            {
                SetData();
            }
        }
        
        private void SetData()
        {
            List<VoteRanking> _datas = new List<VoteRanking>();
            Dictionary<int, VoteRanking> voteRankingDictionary = PlayerDataGetter.GetVoteRankingDictionary();
            OneselfVoteRankingInfo oneselfVoteRankingInfo = PlayerDataGetter.GetOneSelfVoteRankingInfo();

            // A group id of 0 means the player has no entry, so the button that opens the own
            // detail is hidden.
            if (oneselfVoteRankingInfo.m_character_group_id == 0)
            {
                ownRankingBtn.gameObject.SetActive(false);
            }
            else
            {
                ownRankingBtn.gameObject.SetActive(true);
            }
            
            //遍历投票排名数据
            foreach (var v in voteRankingDictionary)
            {
                // Items keep the dictionary's enumeration order, and no sorting is done here.
                _datas.Add(v.Value);
            }

            SetArrowBtn( grid, _datas.Count, width, 3);
            
            ItemControllerRankingVote _itemController = grid.GetComponent<ItemControllerRankingVote>();
            if (_itemController != null)
            {
                _itemController.SetData(GlobalData.RankingDataType.voteRankingData,_datas);
            }

            InfiniteScroll _script = grid.GetComponent<InfiniteScroll>();
            if (_script != null)
            {
                // Items are created up front only up to Constants.CREATE_DETAULT_ITEM_COUNT. A
                // shorter list uses its own count, and an empty list creates none.
                _script.DefaultItemCount = _datas.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : _datas.Count;
                _script.CreatDefaultItem();
            }

            // A full list load always returns to page 1, so Prev ends up hidden.
            currentPageNum = 1;
            SetPrevNextBtnActive();
        }
        
        
        private void BackBtnClickHandle()
        {
            ViewController.GetInstance().Back();
        }

        private void OwnRankingBtnClickHandler()
        {
            // The own-detail dialog reads the player's data itself in Awake and Start, so nothing
            // is passed to it.
            GameObject voteItemDetailObj =
                GameObjectFactory.Create("Game/Main/Ranking/Prefab/RankingVoteOwnDetail", SceneConstant.UIContainer.transform);
        }

        private void RankingRewardBtnClickHandler()
        {
            GameObject webViewDlgObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
            // The reward URL comes from the vote ranking info held by PlayerDataGetter, shown
            // under the ranking reward title.
            WebViewDlg webViewDlg = webViewDlgObject.GetComponent<WebViewDlg>();
            //VoteRankingInfo代表的是投票排名信息,reward_url 投票排名奖励URL
            webViewDlg.OpenUrl(PlayerDataGetter.GetVoteRankingInfo().reward_url,LanguageJP.WEBVIEW_TITLE_RANKING_REWARD);
        }

        private void SetPrevNextBtnActive()
        {
            if (currentPageNum == 1)
            {
                prevBtn.gameObject.SetActive(false);
            }
            else
            {
                prevBtn.gameObject.SetActive(true);
            }
            // Next is shown only while later pages remain. With 3 total pages, page 1 hides Prev
            // and shows Next, and page 3 shows Prev and hides Next. A total of 0 or 1 hides Next
            // on page 1.
            int totalPage = PlayerDataGetter.GetVoteRankingTotalPage();

            if (currentPageNum < totalPage)
            {
                nextBtn.gameObject.SetActive(true);
            }
            else
            {
                nextBtn.gameObject.SetActive(false);
            }
        }

        private void PrevBtnClickHandler()
        {
            // The counter moves before the request so that pageNo carries the target page. Each
            // click adds another logic component to this object.
            currentPageNum--;
            BELRankingListLogic _rankingListLogic = gameObject.AddComponent<BELRankingListLogic>();
            _rankingListLogic.mode = 3;
            _rankingListLogic.pageNo = currentPageNum;
            _rankingListLogic.functionDel = PagingRankingListFinish;
            _rankingListLogic.launch = true;
            
        }

        private void NextBtnClickHandler()
        {
            currentPageNum++;
            BELRankingListLogic _rankingListLogic = gameObject.AddComponent<BELRankingListLogic>();
            _rankingListLogic.mode = 3;
            _rankingListLogic.pageNo = currentPageNum;
            _rankingListLogic.functionDel = PagingRankingListFinish;
            _rankingListLogic.launch = true;
        }
        
        private void PagingRankingListFinish(bool succeed, object obj)
        {
            // Rebuilds the grid the same way as SetData but leaves currentPageNum and the
            // own-entry button unchanged.
            List<VoteRanking> _datas = new List<VoteRanking>();
            Dictionary<int, VoteRanking> voteRankingDictionary = PlayerDataGetter.GetVoteRankingDictionary();

            //遍历投票排名数据
            foreach (var v in voteRankingDictionary)
            {
                _datas.Add(v.Value);
            }

            SetArrowBtn( grid, _datas.Count, width, 3);
            
            ItemControllerRankingVote _itemController = grid.GetComponent<ItemControllerRankingVote>();
            if (_itemController != null)
            {
                _itemController.SetData(GlobalData.RankingDataType.voteRankingData,_datas);
            }

            InfiniteScroll _script = grid.GetComponent<InfiniteScroll>();
            if (_script != null)
            {
                _script.DefaultItemCount = _datas.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : _datas.Count;
                _script.CreatDefaultItem();
            }
            SetPrevNextBtnActive();
        }
        
        /// <summary>
        /// Runs each time the page becomes enabled, so the header is shown again whenever the page
        /// returns.
        /// </summary>
        private void OnEnable()
        {
            //显示header
            SceneConstant.sceneContainer.header.Show();
        }

        private void OnDestroy()
        {
            // Removes every listener added in Start.
            backBtn.onClick.RemoveListener(BackBtnClickHandle);
            prevBtn.onClick.RemoveListener(PrevBtnClickHandler);
            nextBtn.onClick.RemoveListener(NextBtnClickHandler);
            ownRankingBtn.onClick.RemoveListener(OwnRankingBtnClickHandler);
            rankingRewardBtn.onClick.RemoveListener(RankingRewardBtnClickHandler);
        }
    }
}
