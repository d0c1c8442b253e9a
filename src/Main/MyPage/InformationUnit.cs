/*
 * Creates news or event thumbnails in a container, wires their clicks, and loads all their images
 * from the news/event asset bundle in one batch. News clicks open an in-app web view or the system
 * browser. Event clicks branch on the event's effect status to request entry, show rankings, or
 * open the pre-start page. The entry request's callback opens character selection plus an optional
 * post-start page, or the event home page.
 */
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Assetbundle;
using Game.Common.Factory;
using Game.Common.MyJacketImage;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Events.Jacket;
using Game.Events.MyPage;
using Game.Events.Ranking;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Popup;
using Game.Common.Language;
using static Game.Common.Delegate.DelegateConstant;
using Game.Common.MasterEntities;

namespace Game.Main.MyPage
{
    public class InformationUnit : GridDisplay
    {
        public GameObject durationObj;
        private List<JacketImageData> imageDataList = new List<JacketImageData>();

        private List<GameObject> destroyList = new List<GameObject>();

        /// <summary>
        /// Counts event thumbnails created; if it is zero after the loop, SetData adds a
        /// placeholder Events prefab.
        /// </summary>
        private int i;

        /// <summary>
        /// Counts news thumbnails across all SetData calls without reset, and sets the news
        /// container width.
        /// </summary>
        private int newsCount;

        private float scale = 0.68f;

        public void SetData(List<Information> informations, GameObject container, int newsWidth, int newsHeight,
            int displayLimit, InformationType infoType = InformationType.news)
        {
            foreach (Information info in informations)
            {
                GameObject gameObject = null;
                if (infoType == InformationType.news)
                {
                    gameObject = GameObjectFactory.Create("Game/Main/MyPage/Prefab/News", container.transform);
                    newsCount++;
                }
                else
                {
                    // Only the first nonzero relation id sets the current event id. For example,
                    // starting from 0, items with ids 0, 7 and 9 leave it at 7.
                    EventInstance.GetInstance().currentEventId = EventInstance.GetInstance().currentEventId == 0
                        ? info.relation_data_id
                        : EventInstance.GetInstance().currentEventId;
                    gameObject = GameObjectFactory.Create("Game/Main/MyPage/Prefab/Events", container.transform);
                    EventsImgScale(gameObject);
                    InitData(info);
                    i++;
                }
                // Each prefab must contain an InformationThumb. Clicks route back to this unit's
                // InformationClick, not to InformationTask.
                InformationThumb infoThumb = gameObject.GetComponentInChildren<InformationThumb>();
                infoThumb.InformationClick =
                        new InformationThumb.InformationClickDelegate(InformationClick);
                infoThumb.SetData(info);
                JacketImageData jacketImageData = new JacketImageData(info.image_resource_name, infoThumb.image);
                imageDataList.Add(jacketImageData);
                destroyList.Add(gameObject);
            }
            // The placeholder gets no data, no click handler and no image entry.
            if (infoType == InformationType.events && i == 0)
            {
                GameObject gameObject = GameObjectFactory.Create("Game/Main/MyPage/Prefab/Events", container.transform);
                EventsImgScale(gameObject);
            }
            // All collected images are requested in one call after the loop, and each SetData call
            // adds a new AssetBundleSpriteSetter to this object.
            this.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprites(AssetBundleName.newsEvent.ToString(),
                imageDataList);
            if (infoType == InformationType.news)
            {
                // Only news resizes the container, from newsCount items of newsWidth by newsHeight
                // and the display limit.
                SetHorizontalContainerWidth(container, newsWidth, newsHeight, newsCount, displayLimit);
            }
        }

        private void InitData(Information info)
        {
            // Statuses 1, 2 and 3 each add their own animation prefab under durationObj; any other
            // value adds nothing.
            int status = EventInstance.GetInstance().GetEventEffectStatus();
            switch (status)
            {
                case 1:
                    GameObjectFactory.Create("Game/Main/Ranking/Prefab/IconRankingAnima",
                        durationObj.transform);
                    break;
                case 2:
                    GameObjectFactory.Create("Game/Main/Ranking/Prefab/IconRankingResultAnima",
                        durationObj.transform);
                    break;
                case 3:
                    GameObjectFactory.Create("Game/Events/MyPage/Prefab/EventFutureAnima",
                        durationObj.transform);
                    break;
            }
        }

        private void InformationClick(Information info)
        {
            // Type 1 is handled as news and 2 as events; any other value is ignored.
            if (info.information_type == 1)
            {
                NewsInformationClick(info);
            }
            else if (info.information_type == 2)
            {
                EventInforamtionClick(info);
            }
        }

        private void NewsInformationClick(Information info)
        {
            // A URL not marked external opens in the in-app web view. An external one goes to the
            // system browser through Application.OpenURL. With no URL, nothing opens.
            if (!string.IsNullOrEmpty(info.url) && info.is_external_links != 1)
            {
                PopupWebView(info);
            }
            else
            {
                if (info.is_external_links == 1 && !string.IsNullOrEmpty(info.url))
                {
                    Application.OpenURL(info.url);
                }
                Debug.Log("not a webview popup!");
            }
        }

        private void EventInforamtionClick(Information info)
        {
            // Items with a zero relation id ignore clicks.
            if (info.relation_data_id == 0)
            {
                return;
            }
            int status = EventInstance.GetInstance().GetEventEffectStatus();
            EventWebView(status);
        }

        /// <summary>
        /// Uses the same status codes as InitData. 1 sends an entry request, 2 opens the ranking
        /// page, and 3 opens the event's start_before_url in a web view.
        /// </summary>
        public void EventWebView(int status)
        {
            MEvents myEvent = EventInstance.GetInstance().GetEvent();
            switch (status)
            {
                case 1:
                    EventEntryRequest();
                    break;
                case 2:
                    StackViewFactory.Create("Game/Events/Ranking/Prefab/EventRanking", SceneConstant.sceneContainer.pageContainer, true);
                    break;
                case 3:
                    GameObject gameObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
                    WebViewDlg dialog = gameObject.GetComponent<WebViewDlg>();
                    dialog.OpenUrl(myEvent.start_before_url, LanguageJP.WEBVIEW_TITLE_EVENT);
                    break;
                default:
                    break;
            }
        }

        private void EventEntryRequest()
        {
            // Sets up the request component with the current event id; functionDel delivers its
            // result to EventEntryCallBack.
            BELEventInfoLogic eventInfo = gameObject.AddComponent<BELEventInfoLogic>();
            eventInfo.m_event_id = EventInstance.GetInstance().currentEventId;
            eventInfo.functionDel = new BELGeneralAPILogic.FunctionDel(EventEntryCallBack);
            eventInfo.launch = true;
        }

        private void EventEntryCallBack(bool success, object obj)
        {
            BELResponse info = obj as BELResponse;
            // event_status 2 opens character selection, plus a web view of start_after_url when
            // that is set. 0 opens the event home page, and other values do nothing. obj must be a
            // BELResponse.
            if (info.API_INFO.event_status == 2)
            {
                StackViewFactory.Create("Game/Events/Prologue/EventCharacterSelect", SceneConstant.sceneContainer.pageContainer, true);
                if (string.IsNullOrEmpty(EventInstance.GetInstance().GetEvent().start_after_url))
                    return;
                GameObject gameObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
                WebViewDlg dialog = gameObject.GetComponent<WebViewDlg>();
                dialog.OpenUrl(EventInstance.GetInstance().GetEvent().start_after_url, LanguageJP.WEBVIEW_TITLE_EVENT);
            }
            else if (info.API_INFO.event_status == 0)
            {
                StackViewFactory.Create("Game/Events/MyPage/Prefab/EventMyPage", SceneConstant.sceneContainer.pageContainer, true);
            }
        }

        public void PopupWebView(Information information)
        {
            Debug.Log( "webView has display."+ information.image_resource_name + ", type : " + information.information_type + information.url);
            GameObject gameObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
            WebViewDlg dialog = gameObject.GetComponent<WebViewDlg>();
            // Passes the news id and URL as InformationTask.PopupWebView does, but without its
            // PlayerPrefs checks.
            dialog.NewsInfoId = information.id;
            dialog.OpenUrl(information.url, LanguageJP.WEBVIEW_TITLE_NEWS);
        }

        private void EventsImgScale(GameObject events)
        {
            if (events == null)
            {
                return;
            }
            // Shrinks the first Image found in the prefab and moves the prefab's anchored
            // position.
            events.GetComponentInChildren<Image>().rectTransform.localScale =
            new Vector3(scale, scale, 1);
            events.GetComponent<RectTransform>().anchoredPosition = new Vector2(-4, 2);
        }
    }
}
