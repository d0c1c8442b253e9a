/*
 * Builds the news and event lists for the home page and decides which news item, if any, opens on
 * its own in a web view dialog. Awake splits the player's information dictionary by type. Start
 * fills the two containers through InformationUnit. StartTask must follow Awake: it collects
 * popup-flagged news ids, prunes stored per-news times in PlayerPrefs, and a second later shows at
 * most one popup. PlayerPrefs keeps state across sessions: a stored id list, a per-id display time
 * and a per-id review flag.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Assetbundle;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.MyJacketImage;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Events.Jacket;
using Game.Events.Live;
using Game.Events.MyPage;
using Game.Util;
using UnityEngine;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
namespace Game.Main.MyPage
{
    public class InformationTask : MonoBehaviour
    {
        /// <summary>
        /// Filled only by StartTask and read by CreateNewsPopup, so it is null until StartTask
        /// runs.
        /// </summary>
        private List<Information> newsInfoPopupList;

        private List<Information> eventInformations = new List<Information>();

        [SerializeField]
        public GameObject newsContainer, eventsContainer, topContainer;

        private List<Information> newsInformations = new List<Information>();

        private List<JacketImageData> imageDataList = new List<JacketImageData>();

        /// <summary>
        /// Ids of popup-flagged news, gathered by GetPopupList and written back to PlayerPrefs by
        /// RestoreNews; it is appended to, never cleared.
        /// </summary>
        private List<int> popupIdList = new List<int>();

        private List<GameObject> destroyList = new List<GameObject>();

        private int newsWidth = 294;

        private int newsHeight = 99;

        private int eventsWidth = 401;

        private int eventsHeight = 158;

        /// <summary>
        /// Passed through InformationUnit.SetData, which uses it only when sizing the news
        /// container.
        /// </summary>
        private int displayLimit = 2;

        void Awake()
        {
            eventInformations = AssortmentInformation(InformationType.events);
            newsInformations = AssortmentInformation(InformationType.news);
        }

        void Start()
        {
            StartCoroutine("CreateNews");
            StartCoroutine("CreateEvents");
        }

        public void StartTask()
        {
            newsInfoPopupList = GetPopupList(InformationType.news);
            CleanNewsPopHistory();
            // Invoke finds the method by its name, so renaming CreateNewsPopup breaks this call.
            Invoke("CreateNewsPopup", 1f);
        }

        /// <summary>
        /// Deletes the per-id "news__" key of every stored id that is no longer a popup, then
        /// overwrites the stored id list with the current popup ids.
        /// </summary>
        private void CleanNewsPopHistory()
        {
            List<int> popIds = GetStoredNews();
            foreach (int webId in popIds)
            {
                if (!popupIdList.Contains(webId))
                {
                    PlayerPrefs.DeleteKey("news__" + webId);
                }
            }
            RestoreNews();
        }

        private List<int> GetStoredNews()
        {
            string[] strs = new string[0];
            List<int> storedIdList = new List<int>();
            string newsIds = PlayerPrefs.GetString("news_web_views");
            // A missing or empty stored string yields an empty list; a piece that is not a number
            // makes int.Parse throw.
            if (!string.IsNullOrEmpty(newsIds))
            {
                strs = newsIds.Split(Constants.SPLIT_SYM);
            }
            foreach (string id in strs)
            {
                storedIdList.Add(int.Parse(id));
            }
            return storedIdList;
        }

        private void RestoreNews()
        {
            int index = 0;
            string newsIds = string.Empty;
            // Joins the ids with commas: ids 5, 8 and 12 give "5,8,12", and a single id 5 gives
            // "5". An empty popup list stores an empty string, which GetStoredNews reads back as
            // no ids.
            foreach (int id in popupIdList)
            {
                if (popupIdList.Count > 1)
                {
                    newsIds += (index == 0 ? id.ToString() : "," + id);
                    ++index;
                }
                else
                {
                    newsIds = id.ToString();
                }
            }
            PlayerPrefs.SetString("news_web_views", newsIds);
        }

        private void CreateNewsPopup()
        {
            if (newsInfoPopupList.Count <= 0)
            {
                return;
            }
            // Tries at most one popup per call. A non-review item is added to
            // PlayerSenceData.hasPopupInformations before display, so it is not tried again while
            // that set holds it. A review item is skipped once its review flag is nonzero.
            // PopupWebView may still decline either kind.
            foreach (Information info in newsInfoPopupList)
            {
                if (info.is_review == 0)
                {
                    if (!PlayerSenceData.hasPopupInformations.Contains(info.id))
                    {
                        PlayerSenceData.hasPopupInformations.Add(info.id);
                        PopupWebView(info, true);
                        break;
                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("news_review_" + info.id, 0) == 0)
                    {
                        PopupWebView(info, true);
                        break;
                    }
                }
            }
        }

        private IEnumerator CreateNews()
        {
            if (newsInformations.Count == 0)
            {
                topContainer.SetActive(false);
            }
            else
            {
                newsContainer.GetComponent<InformationUnit>().SetData(newsInformations, newsContainer, newsWidth, newsHeight, displayLimit);
            }
            // The whole body runs in the first step; the yield only makes this usable as a
            // coroutine started by name.
            yield return 1;
        }

        private IEnumerator CreateEvents()
        {
            eventsContainer.GetComponent<InformationUnit>().SetData(eventInformations, eventsContainer, eventsWidth, eventsHeight, displayLimit, InformationType.events);
            yield return 1;
        }

        public void LinkToExternalSite(Information information)
        {
        }

        private void InformationClick(Information info)
        {
            if (info.is_display_popup == 1)
            {
                Debug.Log("webview has clicked!");
                PopupWebView(info);
            }
            else
            {
                Debug.Log("not a webview popup!");
            }
        }

        public void PopupWebView(Information information, bool autoPopup = false)
        {
            if (information.is_display_popup == 0)
            {
                return;
            }
            // Only automatic display is gated; clicks skip these checks. Reviewed items are
            // skipped. Otherwise the item shows only when DateTimeUtil judges the stored time
            // expired, and that time is then reset to now. If the time is not judged expired, an
            // empty one is set to now and nothing is shown.
            if (autoPopup)
            {
                if (information.is_review == 1 && PlayerPrefs.GetInt("news_review_" + information.id, 0) == 1)
                {
                    return;
                }
                if (DateTimeUtil.IsMessageExpire(PlayerPrefs.GetString("news__" + information.id)))
                {
                    PlayerPrefs.SetString("news__" + information.id, System.DateTime.Now.ToString());
                }
                else
                {
                    if (string.IsNullOrEmpty(PlayerPrefs.GetString("news__" + information.id)))
                    {
                        PlayerPrefs.SetString("news__" + information.id, System.DateTime.Now.ToString());
                    }
                    return;
                }
                
            }
            GameObject gameObject = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
            WebViewDlg dialog = gameObject.GetComponent<WebViewDlg>();
            dialog.NewsInfoId = information.id;
            dialog.OpenUrl(information.url, LanguageJP.WEBVIEW_TITLE_NEWS);
        }

        private void WaitCreateNewsPopup()
        {
            Invoke("CreateNewsPopup", 1f);
        }

        private void CreateEventsPopup()
        {

        }

        /// <summary>
        /// The news branch also appends each popup id to popupIdList, which CleanNewsPopHistory and
        /// RestoreNews use; the events branch leaves that list alone.
        /// </summary>
        private List<Information> GetPopupList(InformationType type)
        {
            List<Information> informations = new List<Information>();
            if (type == InformationType.news)
            {
                foreach (Information info in newsInformations)
                {
                    if (info.is_display_popup == 1)
                    {
                        informations.Add(info);
                        popupIdList.Add(info.id);
                    }
                }
            }
            else
            {
                foreach (Information info in eventInformations)
                {
                    if (info.is_display_popup == 1)
                    {
                        informations.Add(info);
                    }
                }
            }
            return informations;
        }

        /// <summary>
        /// Matches on the numeric value of the type enum; the result follows the dictionary's
        /// enumeration order.
        /// </summary>
        public List<Information> AssortmentInformation(InformationType informationType)
        {
            List<Information> assortmentInformation = new List<Information>();
            Dictionary<int, Information> dictionaryInformation = PlayerDataGetter.GetInformationDictionary();
            foreach (KeyValuePair<int, Information> t in dictionaryInformation)
            {
                if (t.Value.information_type == (int)informationType)
                {
                    assortmentInformation.Add(t.Value);
                }
            }
            return assortmentInformation;
        }

        public void Destroy()
        {
            foreach (GameObject destroy in destroyList)
            {
                // The GameObject argument makes this resolve to Unity's Object.Destroy, not to
                // this parameterless method.
                Destroy(destroy);
            }
        }
    }
}
