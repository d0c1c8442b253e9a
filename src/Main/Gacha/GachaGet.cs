/*
 * Shows one gacha result and drives repeat draws. SetData fills the page from a
 * BELGachaCollectionMeterial and locks the buttons. GachaSuccee is reached through a GachaAnim
 * callback; it waits one second, shows the bonus dialog when isBonus is set, then unlocks the
 * buttons. Continuing compares the gacha-ticket count with gachaInfo.price and opens a confirm
 * dialog that either pays through BELGachaPayLogic or opens the shop. GachaPayFinished turns the
 * API reply into a new record and may play a scenario followed by a continue or end page;
 * PageCallBack then stacks a fresh GachaGet page with a temporary background and a GachaAnim,
 * while btnCanClick gates both buttons across these steps.
 */
using UnityEngine;
using System.Collections;
using Game.Common.Assetbundle;
using UnityEngine.UI;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Delegate;
using Game.Common.Data;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Factory;
using Game.Scenario;
using Game.Common.Scene;
using Game.Common.MasterEntities;
using Game.Common.View;
using DG.Tweening;
using Game.Common.GlobalData;

namespace Game.Main.Gacha
{
    public class GachaGet : MonoBehaviour
    {
        public Image effectImage;
        public Image rareGetImage;
        public Image itemImage;
        public Image headImage;
        public Image newGetImage;
        public Text itemTitle;
        public Text ptValue;
        public Image iconDetailImage;
        public Image onlySuitImage;
        public Button continueGachaBtn;
        public Button backBtn;
        /// <summary>
        /// Shared gate for both buttons. SetData and GachaConfirmGachaBtnClick set it false,
        /// ShowGachaBonus sets it true after its one-second wait, and a failed or error pay reply
        /// sets it true again; both click handlers return early while it is false.
        /// </summary>
        private bool btnCanClick = true;

        /// <summary>
        /// Record shown on this page. GachaPayFinished replaces it with the new draw so that
        /// OpenContinuePage and OpenEndPage can read it after the scenario.
        /// </summary>
        private BELGachaCollectionMeterial gachaCollectionMeterial;
        /// <summary>
        /// Gacha being drawn. Its price is compared with the ticket count, and PageCallBack hands
        /// it to each new GachaGet page.
        /// </summary>
        private GachaInfo gachaInfo;
        private void Start()
        {
            continueGachaBtn.onClick.AddListener(ContinueGachaBtnClickHandler);
            backBtn.onClick.AddListener(BackBtnClickHandler);

            // Removes the temporary background that PageCallBack creates under the page container,
            // if a child with that name is present. Start runs only after PageCallBack has
            // returned, and by then it has also created the background.
            Transform bgTransform = SceneConstant.sceneContainer.pageContainer.FindChild("GachaTempBg");
            if (bgTransform != null)
            {
                GameObject.Destroy(bgTransform.gameObject);
            }
        }

        public void GachaSuccee(BELGachaCollectionMeterial tempGachaCollectionMeterial)
        {
            // The bonus dialog and the button unlock run in a coroutine so they come one second
            // after the reveal; the background music starts at once.
            StartCoroutine(ShowGachaBonus(tempGachaCollectionMeterial));

            Game.Common.Sound.SoundControll.getInstance().CreateSound("live", AssetBundleName.bgm.ToString());
        }

        private IEnumerator ShowGachaBonus(BELGachaCollectionMeterial tempGachaCollectionMeterial)
        {
            // Holds the bonus dialog back for one second after GachaSuccee is called.
            yield return new WaitForSeconds(1);

            if (tempGachaCollectionMeterial.isBonus)
            {
                // Only draws whose reply named a bonus scenario file get this dialog, which can
                // play that scenario.
                GameObject gachaSRgetDlg = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaSRgetDlg", global::Game.Common.Scene.SceneConstant.UIContainer.transform);
                GachaSRgetDlg gachaSRgetDlgScript = gachaSRgetDlg.GetComponent<GachaSRgetDlg>();
                gachaSRgetDlgScript.SetData(tempGachaCollectionMeterial);
            }
            // The buttons stay locked from SetData until here, so neither continue nor back can
            // fire while the reveal runs.
            btnCanClick = true;
        }

        /// <summary>
        /// Fills every widget from the material record and keeps the record and the gacha for later
        /// draws. The optional parts (rarity effect, rarity title, only-character tag, new badge)
        /// are switched on here but never off, so for a draw that lacks them, what shows depends on
        /// their state in the prefab.
        /// </summary>
        public void SetData(BELGachaCollectionMeterial gachaCollectionMeterial, GachaInfo gachaInfo)
        {
            this.gachaCollectionMeterial = gachaCollectionMeterial;
            this.gachaInfo = gachaInfo;

            itemTitle.text = gachaCollectionMeterial.jacketMaterial.title;
            ptValue.text = global::Game.Util.NumberFormat.NumberThreeSprite(gachaCollectionMeterial.jacketMaterial.jacket_point);

            // The material type code picks the asset bundle that holds its image. For example,
            // type 4 loads image_resource_name from the face bundle; a type outside 1 to 6 loads
            // nothing and leaves itemImage as it was.
            switch (gachaCollectionMeterial.jacketMaterial.type)
            {
                case 5:
                    SetItemImage(AssetBundleName.body, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 4:
                    SetItemImage(AssetBundleName.face, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 3:
                    SetItemImage(AssetBundleName.make, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 6:
                    SetItemImage(AssetBundleName.background, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 2:
                    SetItemImage(AssetBundleName.effect, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
                case 1:
                    SetItemImage(AssetBundleName.logo, gachaCollectionMeterial.jacketMaterial.image_resource_name);
                    break;
            }

            // Rarity id 1, 2 or 3 selects the N, R or SR detail icon. Any other id leaves
            // detailName empty, and the lookup then uses only the folder path.
            string detailName = string.Empty;
            if (gachaCollectionMeterial.jacketMaterial.m_jacket_material_rarity_id == 1)
            {
                detailName = "icon_Detail_N";
            }
            else if (gachaCollectionMeterial.jacketMaterial.m_jacket_material_rarity_id == 2)
            {
                detailName = "icon_Detail_R";
            }
            else if (gachaCollectionMeterial.jacketMaterial.m_jacket_material_rarity_id == 3)
            {
                detailName = "icon_Detail_SR";
            }
            iconDetailImage.sprite = global::Game.Util.PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + detailName);

            // An only_m_character_id of zero means the material is not tied to a character.
            // Otherwise, the character's image_resource_name plus the _name_only suffix names the
            // tag sprite.
            if (gachaCollectionMeterial.jacketMaterial.only_m_character_id != 0)
            {
                string cardName = Game.Common.GlobalData.MasterData.GetMcharacter(gachaCollectionMeterial.jacketMaterial.only_m_character_id).image_resource_name;
                onlySuitImage.sprite = global::Game.Util.PrefabImage.Get("Game/Main/Shop/Prefab/Image/" + cardName + "_name_only");
                onlySuitImage.gameObject.SetActive(true);
            }

            // The head image shows exactly when the draw carries a bonus.
            headImage.gameObject.SetActive(gachaCollectionMeterial.isBonus);

            // isOwn is false for a first-time draw, which gets the pulsing new badge.
            if (!gachaCollectionMeterial.isOwn)
            {
                NewGetImageScale();
            }

            // Stays locked until ShowGachaBonus unlocks it after GachaSuccee.
            btnCanClick = false;
            // Rarity ids 2 and 3 get the rotating effect plus the rare or super rare title; rarity
            // 1 gets neither.
            switch (gachaCollectionMeterial.jacketMaterial.m_jacket_material_rarity_id)
            {
                case 2:
                    EffectImageRotate();
                    rareGetImage.gameObject.SetActive(true);
                    rareGetImage.sprite = global::Game.Util.PrefabImage.Get("Game/Main/Gacha/Prefab/Image/title_Rare");
                    break;
                case 3:
                    EffectImageRotate();

                    rareGetImage.gameObject.SetActive(true);
                    rareGetImage.sprite = global::Game.Util.PrefabImage.Get("Game/Main/Gacha/Prefab/Image/title_superRare");
                    break;
            }
        }

        /// <summary>
        /// Adds a new AssetBundleSpriteSetter component on every call; it loads the named sprite
        /// from the bundle into itemImage.
        /// </summary>
        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            this.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, itemImage);

        }

        private void EffectImageRotate()
        {
            effectImage.gameObject.SetActive(true);
            // Turns to -180 degrees on z over 3.5 seconds at constant speed. A loop count of -1
            // makes DOTween repeat this forever, restarting each loop.
            effectImage.rectTransform.DORotate(new Vector3(0, 0, -180), 3.5f, RotateMode.Fast).SetLoops(-1).SetEase(Ease.Linear);
        }

        private void NewGetImageScale()
        {
            newGetImage.gameObject.SetActive(true);
            // Scales from the badge's current scale to 1 over 0.8 seconds and back, forever, so
            // the badge pulses.
            newGetImage.transform.DOScale(Vector3.one, 0.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }

        /// <summary>
        /// Opens the confirm dialog for another draw. Depending on the tickets held, its confirm
        /// button either pays or opens the shop.
        /// </summary>
        private void ContinueGachaBtnClickHandler()
        {
            if (!btnCanClick)
            {
                return;
            }

            // A missing ticket entry counts as zero tickets. For example, 3 tickets against a
            // price of 5 takes the shop branch, while 5 against 5 pays.
            PlayerItem playerItem = BELLocalPlayerData.GetPlayerItemByType((int)ItemType.gachaTicket);
            int ticketCount = playerItem == null ? 0 : playerItem.num;

            GameObject gachaConfirmDlg = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaConfirmDlg", global::Game.Common.Scene.SceneConstant.UIContainer.transform);
            GachaConfirmDlg gachaConfirmScript = gachaConfirmDlg.GetComponent<GachaConfirmDlg>();
            if (ticketCount >= gachaInfo.price)
            {
                gachaConfirmScript.SetData(true, gachaInfo.price);
                gachaConfirmScript.confirmBtnClick = GachaConfirmGachaBtnClick;
            }
            else
            {
                gachaConfirmScript.SetData(false, 0);
                gachaConfirmScript.confirmBtnClick = GachaConfirmGotoShopBtnClick;
            }
        }

        /// <summary>
        /// Callback of BELGachaPayLogic. On success it builds the new draw's record from the reply
        /// and master data, then goes through the scenario or straight to the result page. On
        /// failure or an API error it unlocks the buttons and offers the shop.
        /// </summary>
        private void GachaPayFinished(bool succeed, object obj)
        {
            Game.Common.Api.Model.BELResponse apiResponse = obj as Game.Common.Api.Model.BELResponse;

            if (succeed && !apiResponse.API_INFO.is_error)
            {
                Game.Common.MasterEntities.MJacketMaterial jd = global::Game.Common.GlobalData.MasterData.GetMJacketMaterial(apiResponse.API_INFO.m_jacket_material_id);
                BELGachaCollectionMeterial gachaCollectionMeterial = new BELGachaCollectionMeterial();
                gachaCollectionMeterial.jacketMaterial = jd;
                gachaCollectionMeterial.jacketMaterialImage = global::Game.Common.GlobalData.MasterData.GetMJacketMaterialImage(jd.id);
                gachaCollectionMeterial.id = jd.id;
                // An is_new of 0 means the item is already owned; any other value marks it new.
                gachaCollectionMeterial.isOwn = (apiResponse.API_INFO.is_new == 0) ? true : false;
                // Null or empty file names and paths from the reply are stored as empty strings.
                gachaCollectionMeterial.gacha_utage_file_name = string.IsNullOrEmpty(apiResponse.API_INFO.gacha_utage_file_name) ? string.Empty : apiResponse.API_INFO.gacha_utage_file_name;
                gachaCollectionMeterial.gacha_utage_file_path = string.IsNullOrEmpty(apiResponse.API_INFO.gacha_utage_file_path) ? string.Empty : apiResponse.API_INFO.gacha_utage_file_path;
                gachaCollectionMeterial.gacha_scenario_type = apiResponse.API_INFO.gacha_scenario_type;
                gachaCollectionMeterial.bonus_utage_file_name = string.IsNullOrEmpty(apiResponse.API_INFO.bonus_utage_file_name) ? string.Empty : apiResponse.API_INFO.bonus_utage_file_name;
                gachaCollectionMeterial.bonus_utage_file_path = string.IsNullOrEmpty(apiResponse.API_INFO.bonus_utage_file_path) ? string.Empty : apiResponse.API_INFO.bonus_utage_file_path;
                gachaCollectionMeterial.bonus_scenario_type = apiResponse.API_INFO.bonus_scenario_type;

                this.gachaCollectionMeterial = gachaCollectionMeterial;

                // A bonus is present exactly when the reply names a bonus scenario file; SetData
                // and GachaSuccee both read this flag.
                if (!string.IsNullOrEmpty(apiResponse.API_INFO.bonus_utage_file_name))
                {
                    gachaCollectionMeterial.isBonus = true;
                }
                else
                {
                    gachaCollectionMeterial.isBonus = false;
                }

                // With a gacha scenario, the draw plays it over a GachaAnima effect, then opens
                // the continue page, or the end page when is_scenario_end is set; both pages call
                // PageCallBack when clicked. Without a scenario, the draw goes straight to the
                // result page.
                if (!string.IsNullOrEmpty(apiResponse.API_INFO.gacha_utage_file_name) && !apiResponse.API_INFO.is_scenario_end)
                {
                    GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaAnima", global::Game.Common.Scene.SceneConstant.animeEffectContainer.transform);
                    ScenarioController.GetInstance().PlaySingle(apiResponse.API_INFO.gacha_scenario_type, apiResponse.API_INFO.gacha_utage_file_path, apiResponse.API_INFO.gacha_utage_file_name, ScenarioEntrance.None,
                        OpenContinuePage, true);
                }
                else if (!string.IsNullOrEmpty(apiResponse.API_INFO.gacha_utage_file_name) && apiResponse.API_INFO.is_scenario_end)
                {
                    GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaAnima", global::Game.Common.Scene.SceneConstant.animeEffectContainer.transform);
                    ScenarioController.GetInstance().PlaySingle(apiResponse.API_INFO.gacha_scenario_type, apiResponse.API_INFO.gacha_utage_file_path, apiResponse.API_INFO.gacha_utage_file_name, ScenarioEntrance.None,
                        OpenEndPage, true);
                }
                else
                {
                    PageCallBack(gachaCollectionMeterial);
                }
            }
            else
            {
                // A failed draw unlocks the buttons and opens the confirm dialog in its no-ticket
                // state, whose confirm button leads to the shop.
                btnCanClick = true;
                GameObject gachaConfirmDlg = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaConfirmDlg", global::Game.Common.Scene.SceneConstant.UIContainer.transform);
                GachaConfirmDlg gachaConfirmScript = gachaConfirmDlg.GetComponent<GachaConfirmDlg>();
                gachaConfirmScript.SetData(false, 0);
                gachaConfirmScript.confirmBtnClick = GachaConfirmGotoShopBtnClick;
            }
        }

        /// <summary>
        /// Scenario-finished callback when the story continues; shows the continue page for the
        /// stored record.
        /// </summary>
        private void OpenContinuePage()
        {
            GameObject continuePage = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/ContinuePage", global::Game.Common.Scene.SceneConstant.UIContainer.transform);
            continuePage.GetComponent<Game.Main.StoryPage.ContinuePage>().SetData(gachaCollectionMeterial);
            continuePage.GetComponent<Game.Main.StoryPage.ContinuePage>().clickCallBack = PageCallBack;
        }

        /// <summary>
        /// Scenario-finished callback when is_scenario_end is set; shows the end page for the
        /// stored record.
        /// </summary>
        private void OpenEndPage()
        {
            GameObject endPage = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/EndPage", global::Game.Common.Scene.SceneConstant.UIContainer.transform);
            endPage.GetComponent<Game.Main.StoryPage.EndPage>().SetData(gachaCollectionMeterial);
            endPage.GetComponent<Game.Main.StoryPage.EndPage>().clickCallBack = PageCallBack;
        }

        /// <summary>
        /// Called by GachaAnim once its animation is done. It finds the page container's child
        /// named GachaGet and starts that page's bonus step; nothing happens if no child has that
        /// name.
        /// </summary>
        private void OpenGachaGetPage(BELGachaCollectionMeterial gachaCollectionMeterial)
        {
            Transform gachaGetTransform = global::Game.Common.Scene.SceneConstant.sceneContainer.pageContainer.FindChild("GachaGet");
            
            if (gachaGetTransform != null)
            {
                GachaGet gachaGet =gachaGetTransform.GetComponent<GachaGet>();
                gachaGet.GachaSuccee(gachaCollectionMeterial);
            }
        }

        /// <summary>
        /// Stacks a new GachaGet page for the drawn record, then a temporary background that the
        /// new page removes in its Start, then the GachaAnim that reveals the draw and calls
        /// OpenGachaGetPage. The same gachaInfo is passed on so the new page can draw again.
        /// </summary>
        private void PageCallBack(BELGachaCollectionMeterial gachaCollectionMeterial)
        {
            GameObject gachaGetGo = StackViewFactory.Create("Game/Main/Gacha/Prefab/GachaGet", global::Game.Common.Scene.SceneConstant.sceneContainer.pageContainer, true).gameObject;
            GachaGet gachaGet = gachaGetGo.GetComponent<GachaGet>();
            gachaGet.SetData(gachaCollectionMeterial, gachaInfo);

            GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaTempBg", global::Game.Common.Scene.SceneConstant.sceneContainer.pageContainer);

            GameObject gachaAnim = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaAnim", global::Game.Common.Scene.SceneConstant.animeEffectContainer.transform);
            GachaAnim gachaAnimScript = gachaAnim.GetComponent<GachaAnim>();
            gachaAnimScript.gachaCollectionMeterial = gachaCollectionMeterial;
            gachaAnimScript.OpenGachaGet = OpenGachaGetPage;
        }

        /// <summary>
        /// Confirm handler when enough tickets are held. It stops all sounds, launches the pay API
        /// for the gacha id stored by GachaThumb, and locks the buttons until GachaPayFinished
        /// runs.
        /// </summary>
        public void GachaConfirmGachaBtnClick()
        {
            global::Game.Common.Sound.SoundControll.getInstance().DeleteAllSounds();
            BELGachaPayLogic apiLogic = this.gameObject.AddComponent<BELGachaPayLogic>();
            apiLogic.gachaId = global::Game.Common.GlobalData.PlayerSenceData.gachaId;
            apiLogic.functionDel = new Game.Common.Api.BusinessEntities.BELGeneralAPILogic.FunctionDel(GachaPayFinished);
            apiLogic.launch = true;
            btnCanClick = false;
        }

        /// <summary>
        /// Confirm handler when tickets are short; opens the item purchase dialog.
        /// </summary>
        public void GachaConfirmGotoShopBtnClick()
        {
            GameObject itemBuy = GameObjectFactory.Create("Game/Main/Shop/Prefab/ItemBuy", global::Game.Common.Scene.SceneConstant.UIContainer.transform);
        }

        /// <summary>
        /// Pops three views off the stack, then stacks a fresh GachaTop; ignored while the buttons
        /// are locked.
        /// </summary>
        private void BackBtnClickHandler()
        {
            if (!btnCanClick)
            {
                return;
            }

            ViewStackController.GetInstance().Pop();
            ViewStackController.GetInstance().Pop();
            ViewStackController.GetInstance().Pop();
            StackViewFactory.Create("Game/Main/Gacha/Prefab/GachaTop", global::Game.Common.Scene.SceneConstant.sceneContainer.pageContainer, true);
        }

        private void OnEnable()
        {
            // Hides the shared header while this page is shown; GachaTop shows it again.
            SceneConstant.sceneContainer.header.Hide();
        }

        void OnDestroy()
        {
            // Detaches the listeners added in Start.
            continueGachaBtn.onClick.RemoveListener(ContinueGachaBtnClickHandler);
            backBtn.onClick.RemoveListener(BackBtnClickHandler);
        }
    }
}
