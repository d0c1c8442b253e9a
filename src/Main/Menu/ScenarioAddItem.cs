/*
 * Drives one add-scenario slot in the scenario switch grid and the multi-step flow that creates a
 * new character group. SetData chooses between an empty slot and a slot tied to an existing save,
 * and stores that save for later. The add button opens either a use dialog for an owned item or a
 * shortage dialog, and a successful item use calls RefreshGroupList so the owner can rebuild its
 * grid. The character path runs from the prologue page to character selection, then a group
 * creation component, a follow-up scenario, and finally a rebuilt view stack. The static
 * characterSelectGo links the later steps, so SelectCharacterHandler must run before
 * OkBtnClickedHandler or BackSwitchScenario.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.Factory;
using Game.Main.Item;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.View;
using Game.Common.Sound;
using Game.Prologue;
using Game.Scenario;
using Game.Util;
using System.Collections;
using System.Collections.Generic;
using Game.Common.Delegate;
using Game.Main.Prologue;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Language;

namespace Game.Main.Menu
{
    public class ScenarioAddItem : MonoBehaviour
    {
        public Button addScenarioBtn;

        public Button chooseCharacterBtn;
        public Text tipMessage;
        public Image itemImage;
        public Image bgImage;

        public GameObject addItem;
        public GameObject addGroup;

        /// <summary>
        /// Static, so every instance shares it. SelectCharacterHandler sets it, and
        /// OkBtnClickedHandler and BackSwitchScenario both dereference it.
        /// </summary>
        public static GameObject characterSelectGo;

        /// <summary>
        /// The save passed to SetData, or null for the empty slot. OkBtnClickedHandler reads its id
        /// for the new group.
        /// </summary>
        private PlayerSave playerSave;

        void Start()
        {
            this.addScenarioBtn.onClick.AddListener(this.AddScenarioBtnOnClickHandler);
            this.chooseCharacterBtn.onClick.AddListener(this.ChooseCharacterBtnOnClickHandler);
        }

        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        /// <summary>
        /// When isNull is true, shows the empty slot: addItem, the tip message and the dummy icon
        /// at native size. When false, shows addGroup with its own background. Labels are applied
        /// last because SetStaticText depends on the active state this toggling produces.
        /// </summary>
        public void SetData(bool isNull, PlayerSave player)
        {
            if (isNull)
            {
                this.addItem.SetActive(true);
                this.addGroup.SetActive(false);
                this.tipMessage.gameObject.SetActive(true);
                this.itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/icon_dummy_shiori");
                this.itemImage.SetNativeSize();
            }
            else
            {
                this.addItem.SetActive(false);
                this.addGroup.SetActive(true);
                this.bgImage.sprite = PrefabImage.Get("Game/Main/Menu/Prefab/Image/area_CharaChange_toPrologue");
                this.tipMessage.gameObject.SetActive(false);
            }

            this.playerSave = player;

            SetStaticText();
        }

        /// <summary>
        /// Only active controls get a label, so controls hidden by SetData keep whatever text they
        /// already had.
        /// </summary>
        private void SetStaticText()
        {
            if(addScenarioBtn.IsActive())
            {
                this.addScenarioBtn.GetComponentInChildren<Text>().text = LanguageJP.MENU_SCENARIOSWITCH_ADDSCENARIO_ADDBUTTONTEXT;
            }
            if (chooseCharacterBtn.IsActive())
            {
                this.chooseCharacterBtn.GetComponentInChildren<Text>().text = LanguageJP.MENU_SCENARIOSWITCH_ADDSCENARIO_CHOOSECHARATEXT;
            }
            if (tipMessage.IsActive())
            {
                this.tipMessage.text = LanguageJP.MENU_SCENARIOSWITCH_ADDSCENARIO_TIPMESSAGE;
            }
        }

        /// <summary>
        /// Uses the owned item of type CharacterGroupAdd when there is one; otherwise opens the
        /// shortage dialog for master item type 12. If both lookups return null, nothing opens.
        /// </summary>
        private void AddScenarioBtnOnClickHandler()
        {
            PlayerItem item = BELLocalPlayerData.GetPlayerItemByType((int)ItemType.CharacterGroupAdd);
            if (item != null)
            {
                BELPlayerItem belpItem = BELLocalPlayerData.GetBELPlayerItem(item, 0, string.Empty);
                GameObject gameObj = GameObjectFactory.Create("Game/Main/Item/Prefab/ItemUseCommonDlg", SceneConstant.UIContainer.transform);
                ItemUseCommonDlg itemUseCommonDlg = gameObj.GetComponentInChildren<ItemUseCommonDlg>();
                itemUseCommonDlg.SetData(belpItem);
            }
            else
            {
                Debug.Log("buy item ...");
                MItem mitem = MasterData.GetMItemByType(12);
                if (mitem != null)
                {
                    GameObject gameObj = GameObjectFactory.Create("Game/Main/Menu/Prefab/ItemUseLackDlg", SceneConstant.UIContainer.transform);
                    ItemUseLackDlg itemUseLackDlg = gameObj.GetComponent<ItemUseLackDlg>();
                    itemUseLackDlg.SetData(mitem);
                }
            }
        }

        public delegate void RefreshDelegate();

        /// <summary>
        /// ScenarioSwitch assigns this to its RefreshGroupListGrid. When it is unassigned,
        /// UseItemCallBack does nothing.
        /// </summary>
        public RefreshDelegate RefreshGroupList;
        //add player character group
        public void UseItemBtnOnClickHandler()
        {
            // The component is added to this slot's GameObject and filled in before launch is set.
            // functionDel routes its result back to UseItemCallBack.
            BELCharacterGroupAddSpace createGroupSpace = gameObject.AddComponent<BELCharacterGroupAddSpace>();
            createGroupSpace.item_type = 12;
            createGroupSpace.num = 1;
            createGroupSpace.functionDel = UseItemCallBack;
            createGroupSpace.launch = true;
        }

        public void UseItemCallBack(bool success, object obj)
        {
            if (success && RefreshGroupList != null)
            {
                RefreshGroupList();
            }
        }

        private void ChooseCharacterBtnOnClickHandler()
        {
            GameObject ProloGames = GameObjectFactory.Create("Game/Prologue/prefab/Prologue", SceneConstant.sceneContainer.pageContainer);
            ProloguePage prolugePage = ProloGames.GetComponent<ProloguePage>();
            prolugePage.SetData(PrologueType.GroupPrologue);
            // The prologue page calls SelectCharacterHandler back, which opens the character
            // selection.
            prolugePage.selectCharacterHandler = new DelegateConstant.VoidDelegate(SelectCharacterHandler);  
        }
        // start select character logic
        public void GroupPrologueComplete()
        {
            ScenarioController.GetInstance().isShowMenu = true;
            // PlaySecond hides the header, waits one second, then plays part "2" of ut_c00_prlg.
            // When that part ends, it continues to character selection.
            StartCoroutine(PlaySecond());
        }

        private IEnumerator PlaySecond()
        {
            SceneConstant.sceneContainer.header.Hide();
            yield return new WaitForSeconds(1);
            ScenarioController.GetInstance().PlaySingle(1, "ut_c00_prlg", "2", ScenarioEntrance.None, new DelegateConstant.VoidDelegate(SelectCharacterHandler), false);
        }

        public void SelectCharacterHandler()
        {
            ScenarioController.GetInstance().isShowMenu = true;

            // Removes any GachaTempBg child left in the page container before the selection view
            // is stacked there.
            Transform gachaTempBg = SceneConstant.sceneContainer.pageContainer.FindChild("GachaTempBg");
            if (gachaTempBg != null)
            {
                Destroy(gachaTempBg.gameObject);
            }
            GameObject characterSelectObj = StackViewFactory.Create("Game/Prologue/prefab/CharacterSelect", SceneConstant.sceneContainer.pageContainer,
            true).gameObject;
            characterSelectGo = characterSelectObj;
            CharacterSelect characterSelectScript = characterSelectObj.GetComponent<CharacterSelect>();
            characterSelectScript.Init(false);
            // Confirming the selection calls OkBtnClickedHandler with the chosen items.
            characterSelectScript.OkBtnHandler = new CharacterSelect.OkBtnHandlerDelegate(OkBtnClickedHandler);
        }

        public void OkBtnClickedHandler(List<CharacterItem> selectedCharactList, GameObject game)
        {
            if (selectedCharactList != null)
            {
                // Cancel buttons are disabled so the selection cannot change while the group is
                // being created.
                foreach (CharacterItem characterItem in selectedCharactList)
                {
                    characterItem.cancleBtn.GetComponent<Button>().enabled = false;
                }
                // The creation component lives on the selection object and reports back to
                // SelectFinished.
                BELCharacterGroupCreateLogic create = characterSelectGo.AddComponent<BELCharacterGroupCreateLogic>();
                create.functionDel = SelectFinished;
                // Reads only indexes 0 and 1, so at least two selections are expected. The ids are
                // stored in ascending order: ids 7 and 3 give m_character_id_1 = 3 and
                // m_character_id_2 = 7. Equal ids take the else branch.
                if (selectedCharactList[0].character.id > selectedCharactList[1].character.id)
                {
                    create.m_character_id_1 = selectedCharactList[1].character.id;
                    create.m_character_id_2 = selectedCharactList[0].character.id;
                }
                else
                {
                    create.m_character_id_1 = selectedCharactList[0].character.id;
                    create.m_character_id_2 = selectedCharactList[1].character.id;
                }
                create.player_save_id = this.playerSave.id;
                create.launch = true;
            }
        }

        public void SelectFinished(bool success, object obj)
        {
            // Plays part "3" of ut_c00_prlg, then returns to the scenario switch through
            // BackSwitchScenario.
            ScenarioController.GetInstance().PlaySingle(1, "ut_c00_prlg", "3", ScenarioEntrance.None, new DelegateConstant.VoidDelegate(BackSwitchScenario), false);
        }

        private void BackSwitchScenario()
        {
            ScenarioController.GetInstance().isShowMenu = true;
            CharacterSelect characterSelect = characterSelectGo.GetComponent<CharacterSelect>();
            characterSelect.Back();
            SoundControll.getInstance().CreateSound("days03", "sound", null);
            // The pushes run in this order so ScenarioSwitch ends on top, with Menu and then
            // MyPage beneath it.
            ViewStackController.GetInstance().Push("Game/Main/MyPage/Prefab/MyPage");
            ViewStackController.GetInstance().Push("Game/Main/Menu/Prefab/Menu");
            ViewStackController.GetInstance().Push("Game/Main/Menu/Prefab/ScenarioSwitch");
        }
    }
}
