/*
 * Drives the event character jacket editor. It loads the player's event character and the list of
 * jacket serials in use, keeps deep copies of both as the saved baseline, and hands the live and
 * baseline data to whichever tab page (card, scene or storage) is open. Edits change
 * eventCharacter, and comparing it with originEventCharacter decides whether Back asks to save.
 * Saving goes through a BELEventJacketEdit component whose callback, on success, makes the current
 * state the new baseline and, if the save began at the Back prompt, leaves the screen.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using static Game.Common.Delegate.DelegateConstant;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.MyJacketImage;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using Game.Main.Jacket;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.Jacket
{
    public class EventJacketEdit : MonoBehaviour
    {
        public Button back;
        public Transform tabContainer;
        public GameObject container;
        [HideInInspector]
        public ItemType itemType;
        [HideInInspector]
        public ItemType cardItemType;
        [HideInInspector]
        public SortType sortType;

        private List<int> jacketInUsingList;
        private List<int> jacketInUsingOriginList;
        private GameObject currentTab;
        private string currentTabName;
        private GameObject jacketImageGameObject;
        private BELEventPlayerCharacter eventCharacter;
        private BELEventPlayerCharacter originEventCharacter;
        public Text jacketPoint;
        public Text cardTabName;
        public Button backBtn;
        public Button saveBtn;
        public Button resetBtn;
        /// <summary>
        /// isChange holds the last IsChange result. isBackConfirm marks a save started from the
        /// Back prompt, so that the success popup also navigates back.
        /// </summary>
        private bool isChange = false;
        private bool isBackConfirm = false;
        private bool flag = false;

        private void Start()
        {
            SceneConstant.sceneContainer.header.Hide();
            currentTabName = "Event_Card";
            // The card page is created before InitData because InitData ends by configuring
            // currentTab, which needs this object to exist.
            currentTab = GameObjectFactory.Create("Game/Events/Jacket/Prefab/Event_Card_Page", tabContainer);
            InitData();
            BtnEventRegister();
            EventInstance.GetInstance().CreateBgSprite(transform);
        }

         private void InitData()
        {
            EventInstance.GetInstance().isEvent = true;
            BELLocalPlayerData.GetBELPlayerItemWrapperList();
            eventCharacter = BELLocalPlayerData.GetEventPlayerCharacter();
            // eventCharacter is passed by ref, so this call may replace it; that is why the
            // baseline copy of the character is taken only after it.
            jacketInUsingList = BELLocalPlayerData.GetEventJacketSerialInUsing(ref eventCharacter);
            // Deep copies keep the baseline independent, so edits to the live list and character
            // do not alter what IsChange compares against.
            jacketInUsingOriginList = ReflectUtils.DeepCopyWithReflection<List<int>>(jacketInUsingList);
            originEventCharacter = ReflectUtils.DeepCopyWithReflection<BELEventPlayerCharacter>(eventCharacter);

     
            CharacterInfomation();

            CurrentTabScript();
        }

        private void BtnEventRegister()
        {
            backBtn.onClick.AddListener(Back);
            saveBtn.onClick.AddListener(() =>
            {
                SaveJacket();
            });
            resetBtn.onClick.AddListener(() =>
            {
                ResetJacket();
            });
        }

        public void SwitchTabHandler(string tabName)
        {
            // The previous page is destroyed before the new one is created, so only one page lives
            // in tabContainer.
            Destroy(currentTab);

            // Cuts off the last underscore segment: "Event_Scene_Tab" becomes "Event_Scene" and
            // loads the Event_Scene_Page prefab. The name must contain an underscore, or
            // LastIndexOf returns -1 and Substring throws.
            var index = tabName.LastIndexOf('_');
            tabName = tabName.Substring(0, index);
            currentTab = GameObjectFactory.Create("Game/Events/Jacket/Prefab/" + tabName + "_Page", tabContainer);
            currentTabName = tabName;
            CurrentTabScript();
        }

        private void CurrentTabScript()
        {
            switch (currentTabName)
            {
                case "Event_Card":
                    // A zero item type means no filter has been chosen yet, so the card page
                    // starts on character items; a type chosen earlier is kept across tab
                    // switches.
                    cardItemType = (int)cardItemType == 0 ? ItemType.character : cardItemType;
                    EventCharacterPage();
                    break;
                case "Event_Scene":
                    // Same default for the scene page, which starts on scene items.
                    itemType = itemType == 0 ? ItemType.scene : itemType;
                    EventScenePage();
                    break;
                case "Event_Storage":
                    EventStoragePage();
                    break;
                default:
                    break;
            }
        }

        
        /// <summary>
        /// 卡片
        /// </summary>
        private void EventCharacterPage()
        {
            var jacketDetail = currentTab.GetComponent<EventCardPage>();
            jacketDetail.itemType = cardItemType;
            // Each page gets the live character and both lists, the working one and the baseline.
            jacketDetail.SetData(eventCharacter, jacketInUsingList, jacketInUsingOriginList);
        }

        /// <summary>
        /// 素材
        /// </summary>
        private void EventScenePage()
        {
            var jacketDecorate = currentTab.GetComponent<EventScenePage>();
            jacketDecorate.itemType = itemType;
            jacketDecorate.SetData(eventCharacter,jacketInUsingList,jacketInUsingOriginList);
        }

        /// <summary>
        /// 収納
        /// </summary>
        private void EventStoragePage()
        {
            var jacketStorage = currentTab.GetComponent<EventStoragePage>();
            jacketStorage.SetData(eventCharacter, jacketInUsingList, jacketInUsingOriginList);
        }


        private void CreatePhoto()
        {
            // Body and face materials are required, and the other four layers become an empty
            // string when unset. Body, face and making names come from
            // JacketCharacterData.GetImageName with the character id, while background, effect and
            // logo use the first master image's resource name directly.
            string bodyImageName = JacketCharacterData.GetImageName(eventCharacter.eventCharacter.id, MasterData.GetMJacketMaterialImage(eventCharacter.bodyJacketMaterial.id));
            string faceImageName = JacketCharacterData.GetImageName(eventCharacter.eventCharacter.id, MasterData.GetMJacketMaterialImage(eventCharacter.faceJacketMaterial.id));
            string makingImageName = eventCharacter.makingJacketMaterial == null ? string.Empty : JacketCharacterData.GetImageName(eventCharacter.eventCharacter.id, MasterData.GetMJacketMaterialImage(eventCharacter.makingJacketMaterial.id));
            string backgroundImageName = eventCharacter.backgroundJacketMaterial == null ? string.Empty : MasterData.GetMJacketMaterialImage(eventCharacter.backgroundJacketMaterial.id)[0].image_resource_name;
            string effectImageName = eventCharacter.effectJacketMaterial == null ? string.Empty : MasterData.GetMJacketMaterialImage(eventCharacter.effectJacketMaterial.id)[0].image_resource_name;
            string logoImageName = eventCharacter.logoJacketMaterial == null ? string.Empty : MasterData.GetMJacketMaterialImage(eventCharacter.logoJacketMaterial.id)[0].image_resource_name;

            JacketData data = new JacketData(bodyImageName, faceImageName, makingImageName, backgroundImageName, effectImageName, logoImageName);
            // The first call builds the jacket image under container and resets its scale to 1;
            // later calls redraw into the same object instead of adding another.
            if (jacketImageGameObject == null)
            {
                jacketImageGameObject = EventJacketImage.Create(data, container.transform, false);
                jacketImageGameObject.transform.localScale = Vector3.one;
            }
            else
            {
                EventJacketImage.Create(data, jacketImageGameObject);
            }
        }

        /// <summary>
        /// 开始风格编辑
        /// </summary>
        /// <param name="jacketThumb"></param>
        private void CharacterDecorate(JacketMakingThumb1 jacketThumb)
        {
            flag = true;
            BELPlayerItem item = jacketThumb.playerItem;
            switch (jacketThumb.itemType)
            {
                case ItemType.body:

                    // A material is applied only when the thumbnail's canCancle is true. Otherwise
                    // the switch changes nothing, but the point total and preview below are still
                    // refreshed.
                    if (jacketThumb.canCancle)
                    {
                        eventCharacter.bodyJacketMaterial = item.jacketMaterial;
                    }
                    break;
                case ItemType.face:
                    if (jacketThumb.canCancle)
                    {
                        eventCharacter.faceJacketMaterial = item.jacketMaterial;
                    }
                    break;
                case ItemType.make:
                    if (jacketThumb.canCancle)
                    {
                        eventCharacter.makingJacketMaterial = item.jacketMaterial;
                    }
                    break;
                case ItemType.background:
                    if (jacketThumb.canCancle)
                    {
                        eventCharacter.backgroundJacketMaterial = item.jacketMaterial;
                    }
                    break;
                case ItemType.logo:
                    if (jacketThumb.canCancle)
                    {
                        eventCharacter.logoJacketMaterial = item.jacketMaterial;
                    }
                    break;
                case ItemType.effect:
                    if (jacketThumb.canCancle)
                    {
                        eventCharacter.effectJacketMaterial = item.jacketMaterial;
                    }
                    break;
                default:
                    break;
            }

           
            // After the change, the jacket point is recomputed, the preview is redrawn, and
            // IsChange is called with the save and reset buttons.
            jacketPoint.text = BELLocalPlayerData.GetEventCharacterJacketPoint(eventCharacter).ToString();
            CreatePhoto();
            JacketCharacterData.IsChange(originEventCharacter, eventCharacter, saveBtn, resetBtn);
           
        }
        private void CharacterInfomation()
        {
            cardTabName.text = eventCharacter.eventCharacter.name;
            jacketPoint.text = StringUtils.NumberFormat(BELLocalPlayerData.GetEventCharacterJacketPoint(eventCharacter));
            CreatePhoto();
        }

        private void SaveJacket()
        {
            ConfirmJacketEdit();
        }

        private void ConfirmJacketEdit()
        {
            // A new BELEventJacketEdit is added on each save; it receives the live character and
            // reports back through JacketEditSuccessCallBack.
            BELEventJacketEdit confirmJacketEdit = gameObject.AddComponent<BELEventJacketEdit>();
            confirmJacketEdit.eventCharacter = eventCharacter;

            confirmJacketEdit.functionDel = this.JacketEditSuccessCallBack;
            confirmJacketEdit.launch = true;
        }

        private void JacketEditSuccessCallBack(bool succeed, object obj)
        {
            if (succeed)
            {
                // A successful save turns the current state into the baseline, so the IsChange
                // call below reports no change.
                originEventCharacter = ReflectUtils.DeepCopyWithReflection<BELEventPlayerCharacter>(eventCharacter);
                jacketInUsingOriginList = ReflectUtils.DeepCopyWithReflection<List<int>>(jacketInUsingList);
                CurrentTabScript();
                isChange = JacketCharacterData.IsChange(originEventCharacter, eventCharacter, saveBtn, resetBtn);
                string title = LanguageJP.CHARACTER_SAVE_TITLE;
                string message = LanguageJP.SAVE_COMPLETE;
                List<ConfirmButton> confirmButtons = new List<ConfirmButton>();
                // The OK button runs BackConfirmSuccess, which leaves the screen only when this
                // save came from the Back prompt.
                confirmButtons.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, BackConfirmSuccess, true, true));
                PopupDlgController.Popup(title, message, confirmButtons, false);
            }
            else
            {
                string title = LanguageJP.CHARACTER_SAVE_TITLE;
                string message = LanguageJP.SAVE_FAILURE;
                List<ConfirmButton> confirmButtons = new List<ConfirmButton>();
                // On failure the edits and the baseline are both kept, so the user can retry or
                // reset.
                confirmButtons.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.CLOSE_BTN, null, true, true));
                PopupDlgController.Popup(title, message, confirmButtons, false);
            }
        }

        private void BackConfirmSuccess()
        {
            // Both conditions guard navigation: the save must have come from Back, and nothing may
            // differ from the new baseline. The flag is cleared after leaving.
            if (isBackConfirm && !isChange)
            {
                ViewController.GetInstance().Back(null, true);
                isBackConfirm = false;
            }
        }

      
        private void ResetJacket()
        {
            // Restores the baseline. InitData then reloads the character and in-use list from
            // local player data and takes fresh baseline copies before the tab and buttons are
            // refreshed.
            eventCharacter = originEventCharacter;
            InitData();
            CurrentTabScript();
            isChange = JacketCharacterData.IsChange(originEventCharacter, eventCharacter, saveBtn, resetBtn);
        }

        private void Back()
        {
            isChange = JacketCharacterData.IsChange(originEventCharacter, eventCharacter, saveBtn, resetBtn);
            // With unsaved changes, a save popup opens, and confirming it saves with isBackConfirm
            // set; without changes, the view goes back at once.
            if (isChange)
            {
                GameObject jacketSavePopup = GameObjectFactory.Create("Game/Main/Jacket/Prefab/JacketSavePopup", SceneConstant.UIContainer.transform);
                jacketSavePopup.GetComponent<JacketSavePopup>().ConfirmClicked = this.BackConfirmCallBack;
                
            }
            else
            {
                ViewController.GetInstance().Back(null, true);
            }
        }

        private void BackConfirmCallBack()
        {
            isBackConfirm = true;
            ConfirmJacketEdit();
        }

    }


}
