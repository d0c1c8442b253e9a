/*
 * Shows the detail card for a secret whose jacket material can already be unlocked, and lets the
 * player open or replay that secret. SetData fills the card from master data, the shop entry and
 * the player's items, then wires the view button. When has_read is 1 the button replays the
 * scenario. Otherwise it runs BELOpenSecretLogic, and OpenSecretFinished switches the button over
 * to replay mode. After that it fires showAnima and asks the SecretScenario page, if it is
 * present, to rebuild its grid so the thumbnail's lock state follows the server.
 */
using DG.Tweening;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Main.Gacha;
using Game.Scenario;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MCharacterSecretInfo = Game.Api.Model.PlayerSignIn.MCharacterSecretInfo;
using PlayerItem = Game.Api.Model.PlayerSignIn.PlayerItem;

namespace Game.Main.StoryPage
{
    /// <summary>
    /// 創出秘話已開啟
    /// </summary>
    public class SecretDetailJacketCleard : MonoBehaviour
    {
        /// <summary>
        /// 委派：顯示動畫
        /// </summary>
        public delegate void ShowAnimaDelegate();

        /// <summary>
        /// 上衣圖片
        /// </summary>
        public Image jacketImage;

        /// <summary>
        /// 描述
        /// </summary>
        public Text jacketDescription;

        /// <summary>
        /// 擁有標記
        /// </summary>
        public GameObject jacketOwn;

        /// <summary>
        /// 圖標物件
        /// </summary>
        public Image coinIcon;

        /// <summary>
        /// 成本
        /// </summary>
        public Text cost;

        /// <summary>
        /// 圖像物件
        /// </summary>
        public Image unitIcon;

        /// <summary>
        /// 察看按鈕
        /// </summary>
        public Button viewBtn;

        /// <summary>
        /// 變數：顯示動畫
        /// </summary>
        public ShowAnimaDelegate showAnima;

        /// <summary>
        /// 變數：角色秘密資訊
        /// </summary>
        private MCharacterSecretInfo characterSecretInfo;

        /// <summary>
        /// 變數：上衣素材
        /// </summary>
        private MJacketMaterial mJacketMaterial;

        /// <summary>
        /// 開始回合前初始化。
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// 設定資料
        /// </summary>
        /// <param name="characterSecretInfo">角色的秘密資訊</param>
        public void SetData(MCharacterSecretInfo characterSecretInfo)
        {
            // Kept for the click handlers. ViewBtnClickViewHandler reads the scenario type, path
            // and file name from it, and ViewBtnClickOpenHandler reads m_character_secret_id.
            this.characterSecretInfo = characterSecretInfo;
            // The jacket material is looked up by the secret's m_jacket_material_id. Its type
            // picks the image bundle below, and its title fills the description text.
            mJacketMaterial = Game.Common.GlobalData.MasterData.GetMJacketMaterial(characterSecretInfo.m_jacket_material_id);

            // 商店
            MItemShop mItemShop = Game.Common.GlobalData.MasterData.GetMItemShopByJacketMaterialId(characterSecretInfo.m_jacket_material_id);

            // jacket 類型
            switch (mJacketMaterial.type)
            {
                // 妝容
                case 3:
                    // Type 3 loads from the make bundle. Only types 1 to 6 have a case, so for any
                    // other type no sprite setter is added and jacketImage keeps whatever sprite
                    // the prefab had.
                    SetItemImage(AssetBundleName.make, mJacketMaterial.image_resource_name);
                    break;

                // 表情
                case 4:
                    // Type 4 loads the image from the face bundle.
                    SetItemImage(AssetBundleName.face, mJacketMaterial.image_resource_name);
                    break;

                // 上身
                case 5:
                    // Type 5 loads the image from the body bundle.
                    SetItemImage(AssetBundleName.body, mJacketMaterial.image_resource_name);
                    break;

                // 標誌
                case 1:
                    // Type 1 loads the image from the logo bundle.
                    SetItemImage(AssetBundleName.logo, mJacketMaterial.image_resource_name);
                    break;

                // 特效
                case 2:
                    // Type 2 loads the image from the effect bundle.
                    SetItemImage(AssetBundleName.effect, mJacketMaterial.image_resource_name);
                    break;

                // 背景
                case 6:
                    // Type 6 loads the image from the background bundle.
                    SetItemImage(AssetBundleName.background, mJacketMaterial.image_resource_name);
                    break;
            }

            // 玩家物品字典
            Dictionary<int, PlayerItem> playerItem = PlayerDataGetter.GetPlayerItemDictionary();

            // 套裝擁有
            bool jacketOwns = false;

            // 遍歷玩家物品
            foreach (KeyValuePair<int, PlayerItem> entry in playerItem)
            {
                // Only the item value matters here; the dictionary key is not used in the match.
                PlayerItem item = entry.Value;

                // An item counts as owning the jacket only if all three tests pass: its jacket id
                // is nonzero, it equals the secret's id, and it has at least one piece. For
                // example, an entry with id 12 and num 0 does not count for secret jacket 12. An
                // entry with id 0 never counts, even if the secret's id were also 0.
                if (item.m_jacket_material_id != 0 &&
                    item.m_jacket_material_id == characterSecretInfo.m_jacket_material_id &&
                    item.num > 0)
                {
                    // The first match is enough to show the owned mark, so the loop stops there.
                    // An empty dictionary leaves the mark hidden.
                    jacketOwns = true;
                    break;
                }
            }

            // 夾克設定
            jacketOwn.SetActive(jacketOwns);

            // 上衣 名稱
            jacketDescription.text = mJacketMaterial.title;

            // 是代幣
            if (mItemShop.spend_code == "coin")
            {
                // 金幣圖片
                this.coinIcon.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_coin");

                // 圖片
                this.unitIcon.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_coin");
            }
            else
            {
                // 金幣圖片
                this.coinIcon.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/shop_icon_el");

                // 圖片
                this.unitIcon.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/texticon_el");
            }

            // 買價格
            this.cost.text = NumberFormat.NumberThreeSprite(mItemShop.price);

            // 已閱讀=1
            if (characterSecretInfo.has_read == 1)
            {
                // 已閱讀
                viewBtn.GetComponentInChildren<Text>().text = LanguageJP.STORYPAGE_SECRETDETAIL_VIEWSECRET;

                // 觀看按鈕按下處理程序
                viewBtn.onClick.AddListener(ViewBtnClickViewHandler);
            }
            else
            {
                // 觀看按鈕按下處理程序
                viewBtn.onClick.AddListener(ViewBtnClickOpenHandler);

                // 開啟秘密
                viewBtn.GetComponentInChildren<Text>().text = LanguageJP.STORYPAGE_SECRETDETAIL_OPENSECRET;
            }
        }

        /// <summary>
        /// 觀看按鈕按下：觀看處理程序
        /// </summary>
        private void ViewBtnClickViewHandler()
        {
            // 播放點擊音效
            SoundControll.getInstance().CreateSound("tap", "sound", null);

            // 播放劇本
            ScenarioController.GetInstance().PlaySingle(characterSecretInfo.scenario_type, characterSecretInfo.utage_file_path, characterSecretInfo.utage_file_name, ScenarioEntrance.None);

            // 秘密Dlg
            Transform secretTransform = SceneConstant.UIContainer.transform.FindChild("SecretDetailDlg");

            // 銷毀
            if (secretTransform != null)
            {
                // Unity destroys the object at the end of the frame, after PlaySingle has already
                // been called. If no child named SecretDetailDlg exists under the UI container,
                // nothing is destroyed.
                Destroy(secretTransform.gameObject);
            }
        }

        /// <summary>
        /// 觀看按鈕按下：開啟處理程序
        /// </summary>
        private void ViewBtnClickOpenHandler()
        {
            // 播放點擊音效
            SoundControll.getInstance().CreateSound("tap", "sound", null);

            // 開啟秘密邏輯
            BELOpenSecretLogic open = gameObject.AddComponent<BELOpenSecretLogic>();

            // 角色秘密Id
            open.character_secret_id = characterSecretInfo.m_character_secret_id;

            // 功能設置
            open.functionDel = OpenSecretFinished;

            // 啟動
            open.launch = true;
        }

        /// <summary>
        /// 開啟秘密完成處理程序
        /// </summary>
        /// <param name="succeed">成功</param>
        /// <param name="obj">回應物件</param>
        private void OpenSecretFinished(bool succeed, object obj)
        {
            // 成功
            if (succeed)
            {
                // 移除點擊
                viewBtn.onClick.RemoveAllListeners();

                // 已閱讀
                viewBtn.GetComponentInChildren<Text>().text = LanguageJP.STORYPAGE_SECRETDETAIL_VIEWSECRET;

                // 觀看按鈕按下處理程序
                viewBtn.onClick.AddListener(ViewBtnClickViewHandler);

                // 顯示動畫存在
                if (showAnima != null)
                {
                    // 顯示動畫
                    showAnima();
                }

                // 秘密劇本transform
                Transform scenarioTransform = SceneConstant.sceneContainer.pageContainer.FindChild("SecretScenario");

                // 不為空
                if (scenarioTransform != null)
                {
                    // 秘密劇本
                    scenarioTransform.GetComponent<SecretScenario>().RefreshGrid();
                }
            }
        }

        /// <summary>
        /// 設置項目圖像
        /// </summary>
        /// <param name="type">素材包類型</param>
        /// <param name="sourcName">資源名稱</param>
        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            // 新增AssetBundleSpriteSetter
            AssetBundleSpriteSetter bundleSprite = gameObject.AddComponent<AssetBundleSpriteSetter>();

            // 建立圖片
            bundleSprite.CreateSprite(type.ToString(), sourcName, jacketImage);
        }

        /// <summary>
        /// 當 Object 被 Destory 前會呼叫在這個 Unity Event Function，與 Awake 呼叫對映。
        /// </summary>
        private void OnDestroy()
        {
            // 移除點擊
            viewBtn.onClick.RemoveAllListeners();
        }
    }
}
