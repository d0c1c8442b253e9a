/*
 * Shows one bonus reward in a dialog, filled by SetData for a chapter bonus, SetEventChapterGet
 * for an event chapter bonus, or SetScenarioResetData for a fixed reset reward. The two bonus
 * setters look up the reward detail and show either a jacket material, loaded from the asset
 * bundle matching its type, or an item sprite; the reset version switches to the second image and
 * uses fixed texts. Closing runs the optional closeHandle, arms the heart effect on an open
 * StoryResult page and destroys the dialog. The present button instead removes the scenario
 * continue and end pages, clears scenario data and leaves to the present box.
 */
namespace Game.Main.StoryPage
{
    using Common;
    using Common.Api.Model;
    using Common.Assetbundle;
    using Common.GlobalData;
    using Common.Language;
    using Common.MasterEntities;
    using Common.Scene;
    using Common.Sound;
    using Game.Scenario;
    using UnityEngine;
    using UnityEngine.UI;
    using Util;
    using GlobalData = Game.Common.GlobalData;
    public class ChapterBonusItemDlg : MonoBehaviour
    {
        public delegate void CloseHandleDelegate();
        public Text title;
        public Image itemImage;   

        public Image addGroupItem;

        public Text name;
        public Text description;

        public Text bottomText;

        public Button gotoPresentBtn;
        public Button closeBtn;

        /// <summary>
        /// Optional; invoked first when the close button is pressed.
        /// </summary>
        public CloseHandleDelegate closeHandle;

        private void Start()
        {
            this.gotoPresentBtn.onClick.AddListener(this.GotoPresentBtnClickHandler);
            this.closeBtn.onClick.AddListener(this.CloseBtnClickHandler);             
        }

        public void SetData(ChapterBonusItem chapterBonus)
        {
            name.text = chapterBonus.name;
            description.text = chapterBonus.description;

            // Chapter bonuses use itemImage and hide addGroupItem, the reverse of
            // SetScenarioResetData.
            this.itemImage.gameObject.SetActive(true);
            this.addGroupItem.gameObject.SetActive(false);

            MRewardDetail rewardDetail = GlobalData.MasterData.GetRewardDetai(chapterBonus.m_reward_id);
            //jacket_material
            if (rewardDetail.m_item_id == 0 && rewardDetail.m_jacket_material_id != 0)
            {
                MJacketMaterial jacketMaterial = GlobalData.MasterData.GetMJacketMaterial(rewardDetail.m_jacket_material_id);
                // Material type picks the asset bundle: 1 logo, 2 effect, 3 make, 4 face, 5 body,
                // 6 background; any other type loads nothing.
                switch (jacketMaterial.type)
                {
                    case 3:
                        this.SetItemImage(AssetBundleName.make, jacketMaterial.image_resource_name);
                        break;
                    case 4:
                        this.SetItemImage(AssetBundleName.face, jacketMaterial.image_resource_name);
                        break;
                    case 5:
                        this.SetItemImage(AssetBundleName.body, jacketMaterial.image_resource_name);
                        break;
                    case 1:
                        this.SetItemImage(AssetBundleName.logo, jacketMaterial.image_resource_name);
                        break;
                    case 2:
                        this.SetItemImage(AssetBundleName.effect, jacketMaterial.image_resource_name);
                        break;
                    case 6:
                        this.SetItemImage(AssetBundleName.background, jacketMaterial.image_resource_name);
                        break;
                }
            }
            //item
            else if (rewardDetail.m_item_id != 0 && rewardDetail.m_jacket_material_id == 0)
            {
                MItem item = GlobalData.MasterData.GetMItem(rewardDetail.m_item_id);
                // Item sprites come from prefab images by resource name and are sized to the
                // sprite's native size.
                this.itemImage.sprite = PrefabImage.Get(string.Format("Game/Main/Item/Prefab/Image/{0}", item.image_resource_name));
                this.itemImage.SetNativeSize();
            }
        }

        public void SetScenarioResetData()
        {
            this.itemImage.gameObject.SetActive(false);
            this.addGroupItem.gameObject.SetActive(true);

            this.addGroupItem.sprite = Game.Util.PrefabImage.Get("Game/Main/Item/Prefab/Image/icon_mahounoshiori");
            this.itemImage.SetNativeSize();

            title.text = LanguageJP.MENU_SCENARIOSWITCH_RESET_REWARD_ITEM_TITLE;
            name.text = LanguageJP.MENU_SCENARIOSWITCH_RESET_REWARD_ITEM_NAME;
            description.text = LanguageJP.MENU_SCENARIOSWITCH_RESET_REWARD_ITEM_DESCRIPT;
        }

        /// <summary>
        /// Event version: hides the present button and moves the close button to the centre, then
        /// fills the reward image the same way as SetData.
        /// </summary>
        public void SetEventChapterGet(EventChapterBonusItem eventChapterBonus)
        {
            this.gotoPresentBtn.gameObject.SetActive(false);
            this.closeBtn.transform.localPosition = Vector3.zero;
            
            
            title.text = LanguageJP.EVENT_CHAPTERBONUS_ITEM_TITLE;
            // Bottom text appears only when the event bonus includes a bonus scenario.
            if (eventChapterBonus.have_bonus_scenario == true)
            {
                bottomText.text = Common.Language.LanguageJP.EVENT_CHAPTERBONUS_ITEM_BOTTOMTEXT;                 
                
                this.bottomText.gameObject.SetActive(true);
            }
            else
            {
                this.bottomText.gameObject.SetActive(false);
            }
            
            name.text = eventChapterBonus.name;           
            description.text = eventChapterBonus.description;  

            this.itemImage.gameObject.SetActive(true);
            this.addGroupItem.gameObject.SetActive(false);
            
            MRewardDetail rewardDetail = GlobalData.MasterData.GetRewardDetai(eventChapterBonus.m_reward_id);
            //jacket_material
            if (rewardDetail.m_item_id == 0 && rewardDetail.m_jacket_material_id != 0)
            {
                MJacketMaterial jacketMaterial = GlobalData.MasterData.GetMJacketMaterial(rewardDetail.m_jacket_material_id);
                switch (jacketMaterial.type)
                {
                    case 3:
                        this.SetItemImage(AssetBundleName.make, jacketMaterial.image_resource_name);
                        break;
                    case 4:
                        this.SetItemImage(AssetBundleName.face, jacketMaterial.image_resource_name);
                        break;
                    case 5:
                        this.SetItemImage(AssetBundleName.body, jacketMaterial.image_resource_name);  
                        break;
                    case 1:
                        this.SetItemImage(AssetBundleName.logo, jacketMaterial.image_resource_name);
                        break;
                    case 2:
                        this.SetItemImage(AssetBundleName.effect, jacketMaterial.image_resource_name);
                        break;
                    case 6:
                        this.SetItemImage(AssetBundleName.background, jacketMaterial.image_resource_name);
                        break;
                }
            }
            //item
            else if (rewardDetail.m_item_id != 0 && rewardDetail.m_jacket_material_id == 0)
            {
                MItem item = GlobalData.MasterData.GetMItem(rewardDetail.m_item_id);
                this.itemImage.sprite = PrefabImage.Get(string.Format("Game/Main/Item/Prefab/Image/{0}", item.image_resource_name));
                this.itemImage.SetNativeSize();
            }
        }

        /// <summary>
        /// Adds a new AssetBundleSpriteSetter on each call, which loads into itemImage the sprite
        /// from the bundle named by the enum value.
        /// </summary>
        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            this.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, this.itemImage);
        }

        private void GotoPresentBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            // Scenario pages under the UI container are found by name and removed, if present,
            // before leaving.
            Transform scenarioContinuePage = SceneConstant.UIContainer.transform.FindChild("ScenarioContinuePage");
            if (scenarioContinuePage != null)
            {
                Destroy(scenarioContinuePage.gameObject);
            }
            Transform scenarioEndPage = SceneConstant.UIContainer.transform.FindChild("ScenarioEndPage");
            if (scenarioEndPage != null)
            {
                Destroy(scenarioEndPage.gameObject);
            }
            // Scenario data is cleared before Leave moves to the present box prefab.
            ScenarioController.GetInstance().ClearCurrentScenarioData();
            ScenarioController.GetInstance().Leave("Game/Main/Present/Prefab/PresentBoxTemp");
            Destroy(this.gameObject);
        }

        private void CloseBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            if (this.closeHandle != null)
            {
                this.closeHandle.Invoke();
            }
            // If a StoryResult page is open, it receives the group saved by ScenarioAPISender and
            // is allowed to show the heart effect.
            Transform storyResult = SceneConstant.sceneContainer.pageContainer.FindChild("StoryResult");
            if (storyResult != null)
            {
                StoryResult storyResultCS = storyResult.GetComponent<StoryResult>();
                storyResultCS.SetBeforePlayerCharacterGroup(ScenarioAPISender.GetInstance().beforePlayerCharacterGroup);
                storyResultCS.canShowHeartEffect = true;
            }
            Destroy(this.gameObject);
        }

        private void OnDestroy()
        {
            this.gotoPresentBtn.onClick.RemoveListener(this.GotoPresentBtnClickHandler);
            this.closeBtn.onClick.RemoveListener(this.CloseBtnClickHandler);
        }

    }
}
