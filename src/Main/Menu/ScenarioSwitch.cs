/*
 * Builds the scenario switch grid. It creates one item per character group, one add slot per save
 * that has no group, and one more empty add slot if the total is still below the system limit.
 * Each cell receives RefreshGroupListGrid as its refresh callback, so a change in any cell
 * destroys every cell and reruns Init. gameObjectList tracks the cells so the grid width can be
 * sized from their count and all of them can be cleared together.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Main.Prologue;
using Game.Scenario;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.View;
using Game.Common.Language;


namespace Game.Main.Menu
{
    public class ScenarioSwitch : GridDisplay
    {
        public GameObject grid;
        public Button backBtn;

        public Button helpBtn;

        /// <summary>
        /// Holds every cell Init creates. Its count sizes the grid, so it must be emptied before
        /// Init runs again.
        /// </summary>
        private List<GameObject> gameObjectList = new List<GameObject>();

        /// <summary>
        /// Cell width and height passed to SetHorizontalContainerWidth.
        /// </summary>
        float width = 400f;
        float height = 460f;

        void Start()
        {
            this.backBtn.onClick.AddListener(this.BackBtnOnClickHandler);
            this.helpBtn.onClick.AddListener(this.HelpBtnOnClickHandler);
            StartCoroutine(Init());
        }

        /// <summary>
        /// Both fields are refreshed on every Init run from the system parameters and the player
        /// data.
        /// </summary>
        int maxGroupNum;
        Dictionary<int, PlayerCharacterGroup> characterGroupList;
        private IEnumerator Init()
        {
            int groupCount = 0;
            maxGroupNum = PlayerDataGetter.GetSystemInfo().m_parameter.MAX_CHARACTER_GROUP_NUM;
            Dictionary<int, PlayerSave> playerSaveList = PlayerDataGetter.GetPlayerSaveDictionary();
            characterGroupList = PlayerDataGetter.GetPlayerCharacterGroupDictionary();
            // Groups are numbered from 1 in dictionary order. groupCount keeps counting through
            // the add slots, so every cell name stays unique.
            foreach (KeyValuePair<int, PlayerCharacterGroup> kvp in characterGroupList)
            {
                groupCount++;
                PlayerSave playerSaveTemp = new PlayerSave();
                // Looks for the save whose player_character_group_id matches this group. If none
                // matches, the last save visited is kept, or an empty PlayerSave when there are no
                // saves; this is why the non-current branch checks the id again.
                foreach(KeyValuePair<int, PlayerSave> item in playerSaveList)
                {
                    playerSaveTemp = item.Value;
                    if(playerSaveTemp.player_character_group_id == kvp.Value.id)
                    {
                        break;
                    }
                }
                GameObject scenarioSwitchItem = GameObjectFactory.Create("Game/Main/Menu/Prefab/ScenarioSwitchItem", grid.transform);
                scenarioSwitchItem.name = string.Format("ScenarioSwitchItem_{0}", groupCount.ToString());
                ScenarioSwitchItem scenarioSwitchItemScript = scenarioSwitchItem.GetComponent<ScenarioSwitchItem>();
                scenarioSwitchItemScript.SetData(kvp.Value, playerSaveTemp);
                // The current group shows the select image and hides the change button. Its reset
                // button appears only when m_ending_id is 999999, and it is then moved to (-2,
                // -205.5).
                if (kvp.Value.id == PlayerDataGetter.GetPlayer().current_player_character_group_id)
                {
                    scenarioSwitchItemScript.selectImage.gameObject.SetActive(true);
                    scenarioSwitchItemScript.changeBtn.gameObject.SetActive(false);
                    if (playerSaveTemp.m_ending_id == 999999)
                    {
                        scenarioSwitchItemScript.resetBtn.gameObject.SetActive(true);
                        scenarioSwitchItemScript.resetBtn.GetComponent<RectTransform>().localPosition = new Vector3(-2f, -205.5f, 0);
                    }
                    else
                    {
                        scenarioSwitchItemScript.resetBtn.gameObject.SetActive(false);
                    }
                }
                else
                {
                    scenarioSwitchItemScript.selectImage.gameObject.SetActive(false);
                    // A non-current group with a matching save always shows the change button;
                    // when the reset button is hidden, the change button takes the (-2, -205.5)
                    // spot. Without a matching save, both buttons keep their prefab state.
                    if(playerSaveTemp.player_character_group_id == kvp.Value.id)
                    {
                        if (playerSaveTemp.m_ending_id == 999999)
                        {
                            scenarioSwitchItemScript.resetBtn.gameObject.SetActive(true);
                            scenarioSwitchItemScript.changeBtn.gameObject.SetActive(true);
                        }
                        else
                        {
                            scenarioSwitchItemScript.resetBtn.gameObject.SetActive(false);
                            scenarioSwitchItemScript.changeBtn.gameObject.SetActive(true);
                            scenarioSwitchItemScript.changeBtn.GetComponent<RectTransform>().localPosition = new Vector3(-2f, -205.5f, 0);
                        }
                    }
                }
                scenarioSwitchItemScript.RefreshGroupList = new ScenarioSwitchItem.RefreshDelegate(RefreshGroupListGrid);
                gameObjectList.Add(scenarioSwitchItem);
            }
            int space = 0;
            // Each save with group id 0 gets an add slot bound to it, and space counts these slots
            // for the limit check.
            foreach(KeyValuePair<int, PlayerSave> enty in playerSaveList)
            {
                PlayerSave playerSave = enty.Value;
                if (playerSave.player_character_group_id == 0)
                {
                    groupCount++;
                    space++;
                    GameObject scenarioAddItem = GameObjectFactory.Create("Game/Main/Menu/Prefab/ScenarioAddItem", grid.transform);
                    scenarioAddItem.name = string.Format("ScenarioAddItem_{0}", groupCount.ToString());
                    ScenarioAddItem scenarioAddItemScript = scenarioAddItem.GetComponent<ScenarioAddItem>();
                    scenarioAddItemScript.SetData(false, playerSave);
                    scenarioAddItemScript.RefreshGroupList = new ScenarioAddItem.RefreshDelegate(RefreshGroupListGrid);
                    gameObjectList.Add(scenarioAddItem);
                }
            }
            
            // For example, 3 groups, 1 ungrouped save and a limit of 5 give 4 < 5, so one empty
            // slot is added for 5 cells in total. With a limit of 4, no empty slot is added.
            if (characterGroupList.Count + space < maxGroupNum)
            {
                groupCount++;
                GameObject scenarioAddItem = GameObjectFactory.Create("Game/Main/Menu/Prefab/ScenarioAddItem", grid.transform);
                scenarioAddItem.name = string.Format("ScenarioAddItem_{0}", groupCount.ToString());
                ScenarioAddItem scenarioAddItemScript = scenarioAddItem.GetComponent<ScenarioAddItem>();
                scenarioAddItemScript.SetData(true, null);
                scenarioAddItemScript.RefreshGroupList = new ScenarioAddItem.RefreshDelegate(RefreshGroupListGrid);
                gameObjectList.Add(scenarioAddItem);
            }

            // Sizes the grid from the final cell count.
            SetHorizontalContainerWidth(grid, width, height, gameObjectList.Count, 2);
            yield return 1;
        }
        private void BackBtnOnClickHandler()
        {
            ViewController.GetInstance().Back(null, true);
        }

        private void HelpBtnOnClickHandler()
        {
            GameObject gameObj = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg", SceneConstant.UIContainer.transform);
            WebViewDlg WebViewDlgScript = gameObj.GetComponent<WebViewDlg>();
            WebViewDlgScript.OpenUrl("about_s_switching.html", LanguageJP.WEBVIEW_TITLE_SWITCHING);
        }


        /// <summary>
        /// Unity defers Destroy to the end of the frame, while Init runs at once up to its only
        /// yield. The new cells are therefore created while the old ones still exist for that
        /// frame.
        /// </summary>
        public void RefreshGroupListGrid()
        {
            foreach(GameObject obj in gameObjectList)
            {
                Destroy(obj);
            }
            this.gameObjectList.Clear();
            StartCoroutine(Init());
        }

        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        void OnDestroy() 
        {
            this.backBtn.onClick.RemoveListener(this.BackBtnOnClickHandler);
            this.helpBtn.onClick.RemoveListener(this.HelpBtnOnClickHandler);
        }
    }
}
