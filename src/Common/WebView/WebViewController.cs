/*
 * Shows a page in an in-game web view and turns messages sent from that page into game navigation.
 * Open creates the WebViewObject with CreateView as its message callback. CreateView maps the
 * message prefix through SplitParam to a ViewEnum case, opens the matching screen or request and,
 * in most cases, calls Close. The gacha and event-entry cases finish later in GachaListGetFinish
 * or EventEntryCallBack, which read gachaId or the response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Language;
using Game.Common.Scene;
using Game.Common.WebView;
using Game.Common.Factory;
using Game.Common;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Main.Gacha;
using Game.Events.Jacket;
using Game.Common.Popup;
using Game.Common.MasterEntities;
using Game.Common.Util;

namespace Game.Common.WebView{
    public class WebViewController
    {
        private GameObject parent;
        private WebViewObject webViewObject;
        /// <summary>
        /// Set by the caller before a review message arrives; it keys the PlayerPrefs flag and is
        /// handed to the review reward logic.
        /// </summary>
        public int newInfoId = 0;

		/// <summary>
		/// Taken from the number after ':' in a gacha message, so 'gacha:12' gives 12; a message
		/// without ':' leaves the earlier value for GachaListGetFinish.
		/// </summary>
		private int gachaId;

        public WebViewController()
        {
        }

        public void Open(string url,GameObject parent = null)
        {
            webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
            if (parent != null)
            {
                this.parent = parent;
                webViewObject.transform.SetParent(parent.transform);
            }
            webViewObject.Init(CreateView);
			float adjust = Screen.width / 1136f;   //大半の端末は1136(640 × 2)で割れる
			// Example: a 1136x768 screen gives adjust 1 and heightAdjust 64, so top is 152 and
			// bottom 101; screens wider than the layout's aspect make this negative and pull top
			// and bottom in.
			float heightAdjust = (Screen.height - (640 * adjust)) / 2;
            int left = (int)(100 * adjust);
			int top = (int)( 88 * adjust + heightAdjust);   //情報バーの為48px増
			int right = (int)(100 * adjust);
			int bottom = (int)(37 * adjust + heightAdjust);  //情報バーの為30px増
            webViewObject.SetMargins(left, top, right, bottom);
            webViewObject.SetVisibility(true);
			// The random query value gives each load a distinct URL, so a cached copy of the page
			// is not reused.
			webViewObject.LoadURL(url + "?random=" + UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue));
        }

        public void Close()
        {
            if(parent!=null){
                GameObject.Destroy(parent);
            }else{
                GameObject.Destroy(webViewObject.gameObject);
            }
        }

        /// <summary>
        /// 行先判定
        /// </summary>
        /// <param name="param">Parameter.</param>
        public WebViewController.ViewEnum SplitParam(string param)
        {
            // 'gacha:12' is cut to 'gacha', upper-cased and parsed as GACHA, and a message
            // beginning 'http:' parses as HTTP; an unknown name makes Enum.Parse throw
            // ArgumentException, and null fails at ToUpper.
            string stageString = param;

            //* 「:」で渡される場所指定子を切り捨てる
            if (!string.IsNullOrEmpty(param) && param.IndexOf(":") != -1)
            {
                stageString = param.Substring(0, param.IndexOf(":"));
            }

            //* 大文字に直して、名前がViewEnumの中にあるか調べて、enumにキャストして返す
            return (WebViewController.ViewEnum)(Enum.Parse(typeof(WebViewController.ViewEnum), stageString.ToUpper()));
        }

        /// <summary>
        /// Views
        /// </summary>
        /// <param name="param">Message.</param>
        public void CreateView(string message)
        {
            if(string.IsNullOrEmpty(message)){
                return;
            }

			WebViewController.ViewEnum view;
			try {
				view = SplitParam(message);
			} catch (ArgumentException) {
				return;
			}
			switch (view) {
			case WebViewController.ViewEnum.GACHA:
				if (message.Contains (":")) {
					gachaId = Convert.ToInt32 (message.Split (':') [1]);
				}
				// Close runs right after the list request is launched, without waiting for
				// GachaListGetFinish.
				BELGachaListGetLogic gachalogic = SceneConstant.UIContainer.AddComponent<BELGachaListGetLogic> ();
				gachalogic.functionDel = GachaListGetFinish;
				gachalogic.launch = true;
                Close();
				break;
			case WebViewController.ViewEnum.EVENT:
				int eventStaus = EventInstance.GetInstance ().GetEventEffectStatus ();
				EventWebView (eventStaus);
                Close();
				break;
			case WebViewController.ViewEnum.LOGINBONUS:
				GameObjectFactory.Create("Game/Main/Present/Prefab/LoginBonusDlg",SceneConstant.UIContainer.transform);
                Close();
				break;
			case WebViewController.ViewEnum.VOTERANKING:
				StackViewFactory.Create ("Game/Main/Ranking/Prefab/RankingVoteResult", SceneConstant.sceneContainer.pageContainer, true);
                Close();
				break;
			case WebViewController.ViewEnum.HTTP:
				// The whole message is opened externally, and this is the only case that leaves
				// the web view open.
				Application.OpenURL(message);
				break;
            case WebViewController.ViewEnum.REVIEW:
				//レビュー報酬発生
				if(PlayerPrefs.GetInt("news_review_" + newInfoId, 0) == 0){
					// Written once per notice: with newInfoId 5 the key is 'news_review_5', and
					// later messages find it already set to 1.
					PlayerPrefs.SetInt("news_review_" + newInfoId, 1);
				}
				//レビュー報酬表示 
				BELReviewRewardLogic reviewlogic = SceneConstant.UIContainer.AddComponent<BELReviewRewardLogic>();
				reviewlogic.infoId = this.newInfoId;
				reviewlogic.launch = true;
				//AppStoreへの遷移
				AppManager.GetInstance().OpenAppStoreNotRestart();
				Close();
                break;
			}
        }

		/// <summary>
		/// ガチャリストの取得後の処理
		/// </summary>
		/// <param name="succeed">結果</param>
		/// <param name="obj">返り値</param>
		private void GachaListGetFinish(bool succeed, object obj) {
			// ガチャの情報をdictionaryで持ってくる
			Dictionary<int, Game.Api.Model.PlayerSignIn.GachaInfo> gachaInfo = PlayerDataGetter.GetPlayerGachaInfoDictionary();

			// リストをクリアしたときにガチャデータが取れてない場合があるので
			// ガチャイベント開催中のみ探しに行く
			foreach (var info in gachaInfo) {
				// succeed and obj are not read; each entry's id is compared with gachaId, and the
				// first match opens the detail view.
				Game.Api.Model.PlayerSignIn.GachaInfo gachaData = info.Value;
				if (gachaData.id == gachaId) {
					// URLで指定されているガチャの情報が見つかったのでモーダルを開いて終了
					GameObject obj2 = StackViewFactory.Create("Game/Main/Gacha/Prefab/GachaDetail", SceneConstant.sceneContainer.pageContainer, true).gameObject;
					GachaDetail detail = obj2.GetComponent<GachaDetail>();
					detail.SetData(gachaData);
					PlayerSenceData.gachaId = gachaData.id;
					return;
				}
			}
			// URLで指定されているガチャのデータが見つからなかったので
			// ガチャトップを出しとく
			GameObject topObj = StackViewFactory.Create("Game/Main/Gacha/Prefab/GachaTop", SceneConstant.sceneContainer.pageContainer, true).gameObject;
			// Nothing matched, so the gacha top page opens instead, with haveGachaList set.
			GachaTop top = topObj.GetComponent<GachaTop>();
			top.haveGachaList = true;
		}

		//遷移したイベントのステータスを元にWebViewの行先を判定
		public void EventWebView(int status){
			// Status 1 sends an entry request, 2 opens the event ranking and 3 opens a dialog on
			// start_before_url; any other value does nothing.
			MEvents eventData = EventInstance.GetInstance ().GetEvent ();
			switch (status) {
			case 1://発表前
				EventEntryRequest ();
				break;
			case 2://開催中
				StackViewFactory.Create ("Game/Events/Ranking/Prefab/EventRanking", SceneConstant.sceneContainer.pageContainer, true);
				break;
			case 3://終了済み
				GameObject webViewDlg = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg",SceneConstant.UIContainer.transform);
				WebViewDlg webView = webViewDlg.GetComponent<WebViewDlg>();
				webView.OpenUrl(eventData.start_before_url, LanguageJP.WEBVIEW_TITLE_EVENT);
				break;
			}
		}

		#region イベントプレイガイドからWebViewに遷移してきた時

		private void EventEntryRequest() {
			BELEventInfoLogic logic = SceneConstant.coroutine.AddComponent<BELEventInfoLogic>();
			logic.m_event_id=EventInstance.GetInstance().currentEventId;
			logic.functionDel=EventEntryCallBack;
			logic.launch=true;
		}

		private void EventEntryCallBack(bool success,object obj) {
			//graph/event/:event_id の情報を渡して終わったら発表後の表示に戻す
			BELResponse response = obj as BELResponse;
			// The success flag is ignored. Status 2 opens character selection and, when
			// start_after_url is set, a web dialog over it; status 0 opens the event my page.
			if(response.API_INFO.event_status==2) {

				StackViewFactory.Create("Game/Events/Prologue/EventCharacterSelect", SceneConstant.sceneContainer.pageContainer, true);

				// 発表後WebViewが存在すれば展開
				if(string.IsNullOrEmpty(EventInstance.GetInstance().GetEvent().start_after_url)){
					return;
				}
					GameObject webViewDlg = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg",SceneConstant.UIContainer.transform);
				WebViewDlg webView = webViewDlg.GetComponent<WebViewDlg>();
				webView.OpenUrl(EventInstance.GetInstance().GetEvent().start_after_url, LanguageJP.WEBVIEW_TITLE_EVENT);

			} else if(response.API_INFO.event_status==0) {
				// エントリー期間外
				StackViewFactory.Create("Game/Events/MyPage/Prefab/EventMyPage", SceneConstant.sceneContainer.pageContainer, true);

			}
				
		}

		#endregion

        /// <summary>
        /// Names must stay upper-case, because SplitParam upper-cases the prefix and Enum.Parse
        /// matches names case-sensitively by default.
        /// </summary>
        public enum ViewEnum
        {
			GACHA,
			EVENT,
			LOGINBONUS,
			VOTERANKING,
			HTTP,
			REVIEW

        }
    }
}
