/*
 * Shows one gacha banner and runs its draw flow, from the confirmation dialog through the pay
 * request to the scenario and the result page. Start resolves the banner, shows either the free or
 * the paid draw button, and fills the texts and image. A confirmed draw adds a BELGachaPayLogic
 * component whose callback, GachaPayFinished, turns the response into a static result object. That
 * result then reaches the result page either directly or after a scenario and a continue or end
 * page. The btnCanClick flag links the two halves: it is cleared when a draw starts and set again
 * when the pay callback runs.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Util;
using Game.Common;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Common.Popup;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Scenario;
using Game.Common.Delegate;
using Game.Common.View;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Language;
using UnityEngine.UI;
using Game.Common.Data;
using Game.Main.StoryPage;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Gacha
{
    /// <summary>
    /// Screen component for one gacha banner; the banner itself is held in a static field, so it
    /// outlives any single instance of the screen.
    /// </summary>
    public class GachaDetail : MonoBehaviour
    {
        public Button backBtn;
        public Button detailBtn;
        public Button gachaHelpBtn;
        public Button gachaBtn;
        public Button gachaFreeBtn;
        public Button buyGachaCoinBtn;
        public Button collectionBtn;

        public Text name;
        public Text timeText;
        public Image itemImage;
        public Text description;
        public Text gachaMoney;
        public Text gachaBtnTips;
        public Text gachaTextTips;

        /// <summary>
        /// Static, so a banner passed to SetData, or found once by Start, stays in place for every
        /// later GachaDetail until it is overwritten.
        /// </summary>
        private static GachaInfo gachaInfo = null;
        /// <summary>
        /// Last ticket count read from local player data, shown through gachaMoney; 0 when the
        /// player holds no ticket item.
        /// </summary>
        private int gachaItemNum = 0;

        /// <summary>
        /// Result of the last successful draw, filled in GachaPayFinished and read later by
        /// OpenContinuePage and OpenEndPage after the scenario ends.
        /// </summary>
        public static BELGachaCollectionMeterial getGachaCollectionMeterial = null;

        /// <summary>
        /// Cleared when a draw starts and set back to true when the draw request returns, so back,
        /// paid draw, free draw, coin shop and collection are blocked while it is pending. Detail and
        /// help do not check it.
        /// </summary>
        private bool btnCanClick = true;

        //  Use this for initialization
        void Start()
        {
            // Listeners for the two draw buttons are not added here, because only the visible one
            // of them is wired below.
            backBtn.onClick.AddListener(BackBtnClickHandler);
            detailBtn.onClick.AddListener(DetailBtnClickHandler);
            gachaHelpBtn.onClick.AddListener(GachaHelpBtnClickHandler);
            buyGachaCoinBtn.onClick.AddListener(BuyGachaCoinBtnClickHandler);
            collectionBtn.onClick.AddListener(CollectionBtnClickHandler);

            // The lookup runs only when SetData has not already supplied a banner, so SetData has
            // to run before Start for its value to be used.
            if (gachaInfo == null)
            {
                Dictionary<int, GachaInfo> gachaInfoDic = PlayerDataGetter.GetPlayerGachaInfoDictionary();
                foreach (KeyValuePair<int, GachaInfo> pair in gachaInfoDic)
                {
                    // Matches the banner id stored in the scene data and takes the first hit; if
                    // nothing matches, gachaInfo stays null.
                    if (pair.Value.id == GlobalData.PlayerSenceData.gachaId)
                    {
                        gachaInfo = pair.Value;
                        break;
                    }
                }
            }

            // free_gacha equal to 1 shows only the free button; any other value shows only the
            // paid button, and each gets its handler only in its own branch.
            if (gachaInfo.free_gacha == 1)
            {
                gachaFreeBtn.gameObject.SetActive(true);
                gachaFreeBtn.onClick.AddListener(GachaFreeBtnClickHandler);
                gachaBtn.gameObject.SetActive(false);
            }
            else
            {
                gachaFreeBtn.gameObject.SetActive(false);
                gachaBtn.onClick.AddListener(GachaBtnClickHandler);
                gachaBtn.gameObject.SetActive(true);
            }

            // Runs last, because Init reads gachaInfo, which is resolved above.
            Init();
        }

        /// <summary>
        /// Writes the shared static field, not a per-instance copy, so it affects every GachaDetail
        /// that reads gachaInfo afterwards.
        /// </summary>
        public void SetData(GachaInfo gachaInfo)
        {
            GachaDetail.gachaInfo = gachaInfo;
        }

        private void Init()
        {
            SetItemImage(AssetBundleName.gacha, gachaInfo.image_resource_name);
            name.text = gachaInfo.name;
            // A zero timestamp means the bound is absent. Both set gives "start~end"; only start
            // gives "start~"; only end gives just the end date with no tilde; neither gives an
            // empty string.
            string time = gachaInfo.start_time == 0 ? string.Empty : DateTimeUtil.TimestampToDateTime(gachaInfo.start_time).ToString("MM/dd") + "~";
            time += gachaInfo.end_time == 0 ? string.Empty : DateTimeUtil.TimestampToDateTime(gachaInfo.end_time).ToString("MM/dd");
            timeText.text = time;
            description.text = gachaInfo.description;
            RefreshGachaItemNum();
            gachaBtnTips.text = string.Format(LanguageJP.GACHA_GACHABUTTON_TIPS, gachaInfo.price.ToString());
            gachaTextTips.text = string.Format(LanguageJP.GACHA_GACHATEXT_TIPS, gachaInfo.gacha_scenario_count.ToString());
        }

        /// <summary>
        /// Adds a new AssetBundleSpriteSetter on each call and lets it load the sprite into
        /// itemImage. The bundle name is the enum member's name as text.
        /// </summary>
        void SetItemImage(AssetBundleName type, string sourcName)
        {
            this.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(
                type.ToString(), sourcName, itemImage);
        }

        /// <summary>
        /// Public, so other screens can refresh the ticket display after the count changes, for
        /// example after a purchase.
        /// </summary>
        public void RefreshGachaItemNum()
        {
            PlayerItem item = BELLocalPlayerData.GetPlayerItemByType((int)GlobalData.ItemType.gachaTicket);
            // A missing ticket item counts as 0 tickets.
            gachaItemNum = item == null ? 0 : item.num;
            gachaMoney.text = NumberFormat.NumberThreeSprite(gachaItemNum);
        }

        private void BackBtnClickHandler()
        {
            if (!btnCanClick) return;
            ViewController.GetInstance().Back(null, true);
        }

        private void DetailBtnClickHandler()
        {
            GameObject webViewDlgGo = GameObjectFactory.Create(
                "Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform) as GameObject;
            WebViewDlg dlg = webViewDlgGo.GetComponent<WebViewDlg>();
            dlg.OpenUrl(gachaInfo.url, LanguageJP.WEBVIEW_TITLE_GACHA);
        }

        private void GachaHelpBtnClickHandler()
        {
            GameObject webViewDlgGo = GameObjectFactory.Create(
                "Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform) as GameObject;
            WebViewDlg dlg = webViewDlgGo.GetComponent<WebViewDlg>();
            dlg.OpenUrl("gacha_story.html", LanguageJP.WEBVIEW_TITLE_GACHA_STORY);
        }

        /// <summary>
        /// Creates the confirmation dialog first and then chooses its mode from the current ticket
        /// count.
        /// </summary>
        private void GachaBtnClickHandler()
        {
            if (!btnCanClick) return;
            GameObject confirmDialogGo = GameObjectFactory.Create(
                "Game/Main/Gacha/Prefab/GachaConfirmDlg", SceneConstant.UIContainer.transform) as GameObject;
            GachaConfirmDlg confirmDialog = confirmDialogGo.GetComponent<GachaConfirmDlg>();

            // Re-reads the count here instead of using gachaItemNum, so a purchase made since Init
            // is taken into account.
            PlayerItem item = BELLocalPlayerData.GetPlayerItemByType((int)GlobalData.ItemType.gachaTicket);
            gachaItemNum = item == null ? 0 : item.num;
            // With a price of 3, 3 or more tickets set up a priced confirm that starts the draw.
            // Holding 2 tickets sets up the not-enough mode, whose confirm opens the shop.
            if (gachaItemNum >= gachaInfo.price)
            {
                confirmDialog.SetData(true, gachaInfo.price);
                confirmDialog.confirmBtnClick = GachaConfirmGachaBtnClick;
            }
            else
            {
                confirmDialog.SetData(false, 0);
                confirmDialog.confirmBtnClick = GachaConfirmGotoShopBtnClick;
            }
        }

        /// <summary>
        /// The free path skips the ticket check; its confirm goes straight to the draw.
        /// </summary>
        private void GachaFreeBtnClickHandler()
        {
            if (!btnCanClick) return;
            GameObject confirmDialogGo = GameObjectFactory.Create(
                "Game/Main/Gacha/Prefab/GachaConfirmDlg", SceneConstant.UIContainer.transform) as GameObject;
            GachaConfirmDlg confirmDialog = confirmDialogGo.GetComponent<GachaConfirmDlg>();
            confirmDialog.SetFreeGachaData();
            confirmDialog.confirmBtnClick = GachaConfirmGachaBtnClick;
        }

        /// <summary>
        /// Public, since the confirmation dialog calls it through its confirmBtnClick delegate.
        /// </summary>
        public void GachaConfirmGachaBtnClick()
        {
            // 开始抽卡时，关掉声音。避免再次进入Gacha时，1S声音播放结束
            Common.Sound.SoundControll.getInstance().DeleteAllSounds();
            // The pay logic component reports back through functionDel, and setting launch starts
            // it. The click lock is set before the request is started.
            BELGachaPayLogic cmd = this.gameObject.AddComponent<BELGachaPayLogic>();
            cmd.gachaId = gachaInfo.id;
            cmd.functionDel = this.GachaPayFinished;
            btnCanClick = false;
            cmd.launch = true;
        }

        /// <summary>
        /// Pay callback. succeed and obj come from BELGachaPayLogic, and obj is expected to be a
        /// BELResponse.
        /// </summary>
        private void GachaPayFinished(bool succeed, object obj)
        {
            // Re-enabled first, so the screen unlocks whichever branch follows.
            btnCanClick = true;
            // 因为抽卡中可以再次进来，这里强制更改为收费的
            Dictionary<int, GachaInfo> gachaInfoDic = PlayerDataGetter.GetPlayerGachaInfoDictionary();
            // Changes the cached GachaInfo entry in the player dictionary, so a later Start lookup
            // sees this banner as paid.
            foreach (KeyValuePair<int, GachaInfo> pair in gachaInfoDic)
            {
                GachaInfo gachaEachInfo = pair.Value;
                if (gachaEachInfo.id == gachaInfo.id)
                {
                    gachaEachInfo.free_gacha = 0;
                    break;
                }
            }

            BELResponse response = obj as BELResponse;
            // Both the transport result and the API-level error flag must be good before a result
            // is built.
            if (succeed && !response.API_INFO.is_error)
            {
                Common.MasterEntities.MJacketMaterial jacketMaterial = GlobalData.MasterData.GetMJacketMaterial(response.API_INFO.m_jacket_material_id);
                getGachaCollectionMeterial = new BELGachaCollectionMeterial();
                getGachaCollectionMeterial.jacketMaterial = jacketMaterial;
                getGachaCollectionMeterial.jacketMaterialImage = GlobalData.MasterData.GetMJacketMaterialImage(jacketMaterial.id);

                getGachaCollectionMeterial.id = jacketMaterial.id;
                // is_new of 0 means the material was already owned; any other value marks it as
                // new.
                getGachaCollectionMeterial.isOwn = response.API_INFO.is_new == 0 ? true : false;
                // Null scenario names and paths become empty strings, so the checks below and
                // later readers see "" rather than null.
                getGachaCollectionMeterial.gacha_utage_file_name = string.IsNullOrEmpty(response.API_INFO.gacha_utage_file_name) ? string.Empty : response.API_INFO.gacha_utage_file_name;
                getGachaCollectionMeterial.gacha_utage_file_path = string.IsNullOrEmpty(response.API_INFO.gacha_utage_file_path) ? string.Empty : response.API_INFO.gacha_utage_file_path;
                getGachaCollectionMeterial.gacha_scenario_type = response.API_INFO.gacha_scenario_type;
                getGachaCollectionMeterial.bonus_utage_file_name = string.IsNullOrEmpty(response.API_INFO.bonus_utage_file_name) ? string.Empty : response.API_INFO.bonus_utage_file_name;
                getGachaCollectionMeterial.bonus_utage_file_path = string.IsNullOrEmpty(response.API_INFO.bonus_utage_file_path) ? string.Empty : response.API_INFO.bonus_utage_file_path;
                getGachaCollectionMeterial.bonus_scenario_type = response.API_INFO.bonus_scenario_type;

                // A bonus exists exactly when a bonus scenario file name came back.
                if (!string.IsNullOrEmpty(response.API_INFO.bonus_utage_file_name))
                {
                    getGachaCollectionMeterial.isBonus = true;
                }
                else
                {
                    getGachaCollectionMeterial.isBonus = false;
                }

                // A scenario file means the draw plays a story first. is_scenario_end decides
                // whether it is followed by the continue page or the end page, and both lead to
                // PageCallBack.
                if (!string.IsNullOrEmpty(response.API_INFO.gacha_utage_file_name) && !response.API_INFO.is_scenario_end) // 还有章节内容
                {
                    GameObjectFactory.Create(
                        "Game/Main/Gacha/Prefab/GachaAnima", SceneConstant.animeEffectContainer.transform);
                    ScenarioController.GetInstance().PlaySingle(
                            response.API_INFO.gacha_scenario_type,
                            response.API_INFO.gacha_utage_file_path,
                            response.API_INFO.gacha_utage_file_name,
                            ScenarioEntrance.None, OpenContinuePage, true);
                }
                else if (!string.IsNullOrEmpty(response.API_INFO.gacha_utage_file_name) && response.API_INFO.is_scenario_end) // 早就是最后一章了
                {
                    GameObjectFactory.Create(
                        "Game/Main/Gacha/Prefab/GachaAnima", SceneConstant.animeEffectContainer.transform);
                    ScenarioController.GetInstance().PlaySingle(
                            response.API_INFO.gacha_scenario_type,
                            response.API_INFO.gacha_utage_file_path,
                            response.API_INFO.gacha_utage_file_name,
                            ScenarioEntrance.None, OpenEndPage, true);
                }
                else
                {
                    // With no scenario file, the flow goes straight to the result page with no
                    // story.
                    PageCallBack(getGachaCollectionMeterial);
                }
            }
            else
            {
                // Any failure, whether transport or API error, reuses the not-enough dialog, whose
                // confirm opens the item shop.
                GameObject confirmDialogGo = GameObjectFactory.Create(
                    "Game/Main/Gacha/Prefab/GachaConfirmDlg", SceneConstant.UIContainer.transform) as GameObject;
                GachaConfirmDlg confirmDialog = confirmDialogGo.GetComponent<GachaConfirmDlg>();
                confirmDialog.SetData(false, 0);
                confirmDialog.confirmBtnClick = GachaConfirmGotoShopBtnClick;
            }
        }

        /// <summary>
        /// Given to GachaAnim as its OpenGachaGet callback. It looks for an existing child named
        /// GachaGet under the page container and does nothing if none is found.
        /// </summary>
        private void OpenGachaGetPage(BELGachaCollectionMeterial gachaCollectionMeterial)
        {
            Transform getTransform = SceneConstant.sceneContainer.pageContainer.FindChild("GachaGet");
            if (getTransform != null)
            {
                GachaGet gachaGet = getTransform.GetComponent<GachaGet>();
                gachaGet.GachaSuccee(gachaCollectionMeterial);
            }
        }

        /// <summary>
        /// Reads the static result set in GachaPayFinished, which runs before the scenario starts.
        /// Clicking through this page goes to PageCallBack.
        /// </summary>
        private void OpenContinuePage()
        {
            GameObject confirmDialogGo = GameObjectFactory.Create(
                "Game/Main/StoryPage/Prefab/ContinuePage", SceneConstant.UIContainer.transform) as GameObject;
            confirmDialogGo.GetComponent<ContinuePage>().SetData(getGachaCollectionMeterial);
            confirmDialogGo.GetComponent<ContinuePage>().clickCallBack = new ContinuePage.ClickCallBackDelegate(PageCallBack);
        }

        /// <summary>
        /// Same as OpenContinuePage, but for the case where the story chapter had already ended.
        /// </summary>
        private void OpenEndPage()
        {
            GameObject confirmDialogGo = GameObjectFactory.Create(
                "Game/Main/StoryPage/Prefab/EndPage", SceneConstant.UIContainer.transform) as GameObject;
            confirmDialogGo.GetComponent<EndPage>().SetData(getGachaCollectionMeterial);
            confirmDialogGo.GetComponent<EndPage>().clickCallBack = new EndPage.ClickCallBackDelegate(PageCallBack);
        }

        /// <summary>
        /// Single exit to the result. It pushes the GachaGet page with the result and banner, adds
        /// a temporary background, and then starts GachaAnim.
        /// </summary>
        private void PageCallBack(BELGachaCollectionMeterial gachaCollectionMeterial)
        {
            GameObject gachaGetPageGo = StackViewFactory.Create(
                "Game/Main/Gacha/Prefab/GachaGet", SceneConstant.sceneContainer.pageContainer).gameObject;
            GachaGet gachaGet = gachaGetPageGo.GetComponent<GachaGet>();
            gachaGet.SetData(gachaCollectionMeterial, gachaInfo);

            GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaTempBg", SceneConstant.sceneContainer.pageContainer);

            // The animation goes on the effect container above the pages, and is given the result
            // and OpenGachaGetPage to call back.
            GameObject gachaAnimGo = GameObjectFactory.Create(
                "Game/Main/Gacha/Prefab/GachaAnim", SceneConstant.animeEffectContainer.transform);
            GachaAnim gachaAnim = gachaAnimGo.GetComponent<GachaAnim>();
            gachaAnim.gachaCollectionMeterial = gachaCollectionMeterial;
            gachaAnim.OpenGachaGet = OpenGachaGetPage;
        }

        /// <summary>
        /// Public, so the confirmation dialog can call it. It does not check btnCanClick.
        /// </summary>
        public void GachaConfirmGotoShopBtnClick()
        {
            GameObject itemBuyGo = GameObjectFactory.Create(
                "Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform) as GameObject;
        }

        /// <summary>
        /// Opens the same item purchase dialog as the shop confirm, but only when no draw is
        /// pending.
        /// </summary>
        private void BuyGachaCoinBtnClickHandler()
        {
            if (!btnCanClick) return;

            GameObject itemBuyGo = GameObjectFactory.Create(
                "Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform) as GameObject;
        }

        /// <summary>
        /// Pushes the collection sheet for the current banner onto the page stack.
        /// </summary>
        private void CollectionBtnClickHandler()
        {
            if (!btnCanClick) return;

            GameObject gachaCollectionPageGo = StackViewFactory.Create(
                "Game/Main/Gacha/Prefab/GachaCollectionSheet", SceneConstant.sceneContainer.pageContainer).gameObject;
            GachaCollectionSheet gachaCollction = gachaCollectionPageGo.GetComponent<GachaCollectionSheet>();
            gachaCollction.SetData(gachaInfo);
        }

        void OnDestroy()
        {
            backBtn.onClick.RemoveListener(BackBtnClickHandler);
            detailBtn.onClick.RemoveListener(DetailBtnClickHandler);
            gachaHelpBtn.onClick.RemoveListener(GachaHelpBtnClickHandler);
            // The draw buttons get all their listeners removed, because Start added a handler to
            // only one of them.
            gachaBtn.onClick.RemoveAllListeners();
            gachaFreeBtn.onClick.RemoveAllListeners();
            buyGachaCoinBtn.onClick.RemoveListener(BuyGachaCoinBtnClickHandler);
            collectionBtn.onClick.RemoveListener(CollectionBtnClickHandler);
        }

        /// <summary>
        /// Runs on every enable, not only the first, so the shared header is shown again whenever
        /// this screen becomes active.
        /// </summary>
        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }
    }
}
