/*
 * Shows up to four entry players for voting, drawn at random from a pool unless few entries exist.
 * entryPlayerList is the pool not yet shown and tempList holds the players on screen; showing a
 * player moves it out of the pool, and a refresh discards the shown ones. With four or fewer
 * entries, every entry is shown and refresh stays off. When the pool runs low, a refresh fetches a
 * new vote list through BELVoteListLogic before redrawing, and a successful vote through
 * BELDoVoteLogic redraws with a replacement.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Main.Ranking
{
	public class RankingVote : MonoBehaviour
	{
		public GameObject grid;
		public Button backBtn;
		public Button refreshBtn;
		public Button voteWayBtn;
		/// <summary>
		/// Set once in Start: true when four or fewer entries exist. It is not recomputed after a
		/// refetch.
		/// </summary>
		private bool isLackUser;
		private List<EntryPlayer> entryPlayerList = new List<EntryPlayer>();
		/// <summary>
		/// Players currently shown; entryPlayerList holds the pool not yet shown.
		/// </summary>
		private List<EntryPlayer> tempList = new List<EntryPlayer>();
		private float itemWidth = 260f;
		private float itemSpace = 13f;
		/// <summary>
		/// Thumb objects for tempList, destroyed before each redraw.
		/// </summary>
		private List<GameObject> tempGameObjectList = new List<GameObject>();
		private void Start()
		{
			this.isLackUser = (PlayerDataGetter.GetEntryPlayerDictionary().Count <= 4);
			if (this.isLackUser)
			{
				this.refreshBtn.enabled = false;
			}
			else
			{
				this.refreshBtn.enabled = true;
				// Refresh is wired only when more than four entries exist.
				this.refreshBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.RefreshBtnClickHandler));
			}
			this.backBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.BackBtnClickHandler));
			this.voteWayBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.VoteWayBtnClickHandler));
			this.InitEntryPlayerListData();
			this.ShowItemData();
		}
		private void BackBtnClickHandler()
		{
			ViewController.GetInstance().Back(null, true);
		}
		private void RefreshBtnClickHandler()
		{
			foreach (GameObject thumbObject in this.tempGameObjectList)
			{
				UnityEngine.Object.Destroy(thumbObject);
			}
			this.tempGameObjectList.Clear();
			// Shown players are dropped rather than returned to the pool, so each refresh uses up
			// the pool.
			for (int i = this.tempList.Count - 1; i >= 0; i--)
			{
				this.tempList.RemoveAt(i);
			}
			this.tempList.Clear();
			// With fewer than four players left in the pool, a new vote list is requested and
			// reported to GetVoteListFinish; otherwise new players are drawn from what remains.
			if (this.entryPlayerList.Count < 4)
			{
				BELVoteListLogic voteListLogic = base.gameObject.AddComponent<BELVoteListLogic>();
				voteListLogic.functionDel = new BELGeneralAPILogic.FunctionDel(this.GetVoteListFinish);
				voteListLogic.launch = true;
			}
			else
			{
				this.ShowItemData();
			}
		}
		private void GetVoteListFinish(bool succeed, object obj)
		{
			// On failure nothing is redrawn, so the grid stays without thumbs after the refresh
			// cleared it.
			if (succeed)
			{
				Debug.Log("data refresh succeed...");
				this.InitEntryPlayerListData();
				this.ShowItemData();
			}
		}
		private void InitEntryPlayerListData()
		{
			for (int i = this.entryPlayerList.Count - 1; i >= 0; i--)
			{
				this.entryPlayerList.RemoveAt(i);
			}
			this.entryPlayerList.Clear();
			Dictionary<int, EntryPlayer> entryPlayerDictionary = PlayerDataGetter.GetEntryPlayerDictionary();
			foreach (KeyValuePair<int, EntryPlayer> entry in entryPlayerDictionary)
			{
				this.entryPlayerList.Add(entry.Value);
			}
		}
		private void VoteWayBtnClickHandler()
		{
			GameObject dialogObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
			WebViewDlg webViewDlg = dialogObject.GetComponent<WebViewDlg>();
			webViewDlg.OpenUrl(PlayerDataGetter.GetVoteRankingInfo().vote_description_url, LanguageJP.WEBVIEW_TITLE_RANKING_VOTE_DES);
		}
		private void ShowItemData()
		{
			// With few entries, every pool entry moves to the shown list at once and the pool is
			// left empty; later redraws just show what remains.
			if (this.isLackUser)
			{
				foreach (EntryPlayer player in this.entryPlayerList)
				{
					this.tempList.Add(player);
				}
				for (int i = this.entryPlayerList.Count - 1; i >= 0; i--)
				{
					this.entryPlayerList.RemoveAt(i);
				}
			}
			else
			{
				// Too few players are left in total to fill four slots, so a refresh runs instead,
				// which may refetch.
				if (this.entryPlayerList.Count + this.tempList.Count < 4)
				{
					this.RefreshBtnClickHandler();
					return;
				}
				// Draws random pool entries until four are shown. An entry is taken only if its
				// player_id differs from every shown player, and taken entries leave the pool; for
				// example, 3 shown and 10 pooled ends with 4 shown and 9 pooled.
				while (this.tempList.Count < 4)
				{
					int index = UnityEngine.Random.Range(0, this.entryPlayerList.Count);
					EntryPlayer entryPlayer = this.entryPlayerList[index];
					int differentCount = 0;
					foreach (EntryPlayer shownPlayer in this.tempList)
					{
						if (shownPlayer.player_id != entryPlayer.player_id)
						{
							differentCount++;
						}
					}
					if (differentCount == this.tempList.Count)
					{
						this.tempList.Add(entryPlayer);
						this.entryPlayerList.Remove(entryPlayer);
					}
				}
			}
			// After the thumbs are created, the grid width is set to fit them: n times 260 plus 13
			// between each pair, so 4 thumbs give 1079.
			foreach (EntryPlayer shownPlayer in this.tempList)
			{
				GameObject thumbObject = GameObjectFactory.Create("Game/Main/Ranking/Prefab/RankingVoteThumb", this.grid.transform);
				RankingVoteThumb thumb = thumbObject.GetComponent<RankingVoteThumb>();
				thumb.SetData(shownPlayer);
				thumb.confirmClicked = new VoteConfirmDlg.ConfirmClickDelegate(this.VoteItemClickHandler);
				this.tempGameObjectList.Add(thumbObject);
			}
			(this.grid.transform as RectTransform).sizeDelta = new Vector2(this.itemWidth * (float)this.tempList.Count + this.itemSpace * (float)(this.tempList.Count - 1), this.grid.GetComponent<RectTransform>().rect.height);
		}
		private void VoteItemClickHandler(EntryPlayer entry)
		{
			VoteRankingInfo voteRankingInfo = PlayerDataGetter.GetVoteRankingInfo();
			BELDoVoteLogic doVoteLogic = base.gameObject.AddComponent<BELDoVoteLogic>();
			doVoteLogic.rankingid = voteRankingInfo.m_ranking_id;
			doVoteLogic.playerid = entry.player_id;
			doVoteLogic.functionDel = new BELGeneralAPILogic.FunctionDel(this.DoVoteFinish);
			doVoteLogic.launch = true;
			// The player leaves both lists before the result arrives, whatever the outcome; its
			// thumb stays until the next redraw.
			this.entryPlayerList.Remove(entry);
			this.tempList.Remove(entry);
		}
		private void DoVoteFinish(bool succeed, object obj)
		{
			BELResponse response = obj as BELResponse;
			if (succeed)
			{
				// The reward dialog and the header money update appear only when money was
				// granted.
				if (response.API_INFO.get_money != 0)
				{
					GameObject dialogObject = GameObjectFactory.Create("Game/Main/Ranking/Prefab/VoteSuccessDlg", SceneConstant.UIContainer.transform);
					VoteSuccessDlg successDlg = dialogObject.GetComponent<VoteSuccessDlg>();
					successDlg.SetData(response.API_INFO.get_money, response.API_INFO.reward_times_a_day);
					SceneConstant.sceneContainer.header.SetMoneyNum(response.UPDATE_INFO.player.money);
				}
				else
				{
					Debug.Log("do vote get no money...");
				}
				// When fewer than four players remain across the pool and the screen, a full
				// refresh runs. Otherwise the grid is redrawn, which draws one replacement; with
				// few entries it just shows the rest.
				if (this.entryPlayerList.Count + this.tempList.Count < 4 && !this.isLackUser)
				{
					this.RefreshBtnClickHandler();
				}
				else
				{
					this.RemoveOneItem();
				}
			}
		}
		/// <summary>
		/// All thumbs are rebuilt from tempList, not just the voted one.
		/// </summary>
		private void RemoveOneItem()
		{
			foreach (GameObject thumbObject in this.tempGameObjectList)
			{
				UnityEngine.Object.Destroy(thumbObject);
			}
			this.tempGameObjectList.Clear();
			this.ShowItemData();
		}
		private void OnEnable()
		{
			SceneConstant.sceneContainer.header.Show();
		}
		private void OnDestroy()
		{
			this.backBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.BackBtnClickHandler));
			// Removing the refresh listener has no effect when it was never added.
			this.refreshBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.RefreshBtnClickHandler));
			this.voteWayBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.VoteWayBtnClickHandler));
		}
	}
}
