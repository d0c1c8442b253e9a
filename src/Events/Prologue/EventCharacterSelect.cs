/*
 * Lists the characters entered in the current event and handles the player's choice of one. Start
 * hides the header, reads the event id, sets the background and notice, then runs
 * FetchEventCharacter to create one item per matching entry. Characters the player already cleared
 * get a different click handler with its own confirmation. Either confirmation stores the clicked
 * item in tempItem, and CharacterSelectedCallBack sends that item's character to the entry
 * request, which opens the event home page on success.
 */
using Game.Common.Api.BusinessEntities;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Common.View;
using Game.Events.Jacket;
using Game.Main.Prologue;
using Game.StartSplash;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.Prologue
{
    public class EventCharacterSelect : MonoBehaviour
    {
        public delegate void OkBtnHandlerDelegate(List<CharacterItem> selectedCharactList, GameObject game);

        public Text notice;
        public GameObject container;
        public GameObject charaMore;

        public OkBtnHandlerDelegate OkBtnHandler;

        /// <summary>
        /// Collects every created item object; its count decides whether charaMore is shown, and
        /// Destory destroys each one.
        /// </summary>
        private List<CharacterItem> selectedCharacters = new List<CharacterItem>();
        private List<GameObject> destroyObjects = new List<GameObject>();

        private CharacterItem selectedItem;
        /// <summary>
        /// Set by both click handlers and read by CharacterSelectedCallBack, so the most recently
        /// clicked item is the one entered.
        /// </summary>
        private CharacterItem tempItem;
        private CharacterItem lastedItem;

        private int eventId;
        /// <summary>
        /// CharacterSelectedClickHandler stops once selectedCharacters holds this many items.
        /// </summary>
        private int totalCount = 1;

        void Start()
        {
            SceneConstant.sceneContainer.header.Hide();
            eventId = EventInstance.GetInstance().currentEventId;
            EventInstance.GetInstance().CreateBgSprite(transform);
            notice.text = string.Format(LanguageJP.EVENT_CHARACTER_SELECTE_NOTICE, EventInstance.GetInstance().GetEvent().unit_name);
            StartCoroutine("FetchEventCharacter");
        }

        IEnumerator FetchEventCharacter()
        {
            // The Hashtable gives no ordering guarantee, so item order follows its enumeration.
            // Entries for other events are skipped.
            Hashtable characterEntry = MasterData.eventCharacterEntryHb;
            foreach (DictionaryEntry entry in characterEntry)
            {
                MEventCharacterEntry character = entry.Value as MEventCharacterEntry;
                if (character.m_event_id != eventId) continue;
                MEventCharacter eventCharacter = MasterData.GetMEventCharacter(character.m_event_character_id);
                bool hasClean = IsHasClean(eventCharacter);

                // The whole loop runs before the first yield, so every item is created in a single
                // frame.
                GameObject characterObject = GameObjectFactory.Create("Game/Prologue/prefab/CharacterItem", container.transform);
                // Appends the character id to the object name, which keeps the items apart in the
                // hierarchy.
                characterObject.name += character.m_event_character_id;
                CharacterItem characterScript = characterObject.GetComponent<CharacterItem>();
                // Cleared characters use CharacterCleanSelectedClick, which skips the selection
                // limit and shows a text confirmation instead of the profile dialog.
                if (!hasClean) characterScript.CharacterSelectedClick = CharacterSelectedClickHandler;
                else characterScript.CharacterSelectedClick = CharacterCleanSelectedClick;
                characterScript.CharacterCancleClick = CharacterCancleClickHandler;
                characterScript.SetData(eventCharacter, false);
                characterScript.clean.SetActive(hasClean);
                destroyObjects.Add(characterObject);
            }
            // With only one item there is nothing more to browse, so the charaMore indicator is
            // hidden.
            if (destroyObjects.Count == 1) charaMore.SetActive(false);
            yield return 1;
        }


        /**
         * 是否有clean
	     */
        bool IsHasClean(MEventCharacter item)
        {
            //是否有已清除的剧情
            Dictionary<int, Api.Model.PlayerSignIn.EventCharacter> eventCharacterList = PlayerDataGetter.GetEventCharacterDictionary();
            // Returns true at the first record that matches the character id and has has_finished
            // equal to 1.
            if (eventCharacterList == null) return false;
            foreach (KeyValuePair<int, Api.Model.PlayerSignIn.EventCharacter> keyValuePair in eventCharacterList)
            {
                Api.Model.PlayerSignIn.EventCharacter eventCharacter = keyValuePair.Value;
                if (eventCharacter.m_event_character_id == item.id && eventCharacter.has_finished == 1)
                {
                    return true;
                }
            }
            return false;
        }

        void CharacterCleanSelectedClick(CharacterItem characterItem)
        {
            tempItem = characterItem;
            string eventName = EventInstance.GetInstance().GetEvent().unit_name;
            // The event name fills two placeholders in the text, and the character name fills the
            // first.
            string content = string.Format(LanguageJP.EVENT_CLEANED_SELECTED_CONTENT, characterItem.eventCharacter.name, eventName, eventName);

            GameObject confirmDlg = PopupDlgController.Popup(LanguageJP.CONFIRM, content, new List<ConfirmButton>
            {
                new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, CharacterSelectedCallBack),
                new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null)
            }, false);
        }

        public void CharacterSelectedClickHandler(CharacterItem characterItem)
        {
            // Ignores the click once the limit is reached; the confirmation stores the item for
            // CharacterSelectedCallBack.
            if (selectedCharacters.Count >= totalCount) return;
            tempItem = characterItem;
            
            GameObject confirmDlg = PopupDlgController.Popup(LanguageJP.PROFILE, "Game/StartSplash/Prefab/ChooseCharacterDetailConfirmDlg", new List<ConfirmButton>
            {
                new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.YES_BTN, CharacterSelectedCallBack),
                new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN, null)
            }, true);

            // If the detail prefab is not found at this path, the dialog shows without character
            // data or the detail sprite.
            Transform container = confirmDlg.transform.FindChild("Container/Content/ChooseCharacterDetailConfirmDlg");
            if (container != null)
            {
                ChooseCharacterDetailConfirmDlg dlgScipt = container.GetComponent<ChooseCharacterDetailConfirmDlg>();
                dlgScipt.SetData(characterItem, true);
                // The detail sprite name is the resource name plus "_Detail"; for example, "abc"
                // becomes "abc_Detail".
                gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.newsEvent.ToString(), characterItem.eventCharacter.image_resource_name + "_Detail", dlgScipt.characterDetail);
            }
        }

        public void CharacterSelectedCallBack()
        {
            // Each confirmation adds a new request component, so repeated confirmations send
            // separate entry requests.
            BELEventEntryLogic eventCharacterSelectAPI = gameObject.AddComponent<BELEventEntryLogic>();
            eventCharacterSelectAPI.eventCharacter = tempItem.eventCharacter;
            eventCharacterSelectAPI.functionDel = EventEntryCallBack;
            eventCharacterSelectAPI.launch = true;
        }

        private void EventEntryCallBack(bool success, object obj)
        {
            // A failed entry leaves the player on this page to choose again.
            if (success)
            {
                StackViewFactory.Create("Game/Events/MyPage/Prefab/EventMyPage", SceneConstant.sceneContainer.pageContainer);
            }
        }

        public void CharacterCancleClickHandler(CharacterItem characterItem)
        {
            // Restores the item's unselected look, then removes the entry with a matching
            // character id. If several match, the last one is removed; if none match, Remove(null)
            // leaves the list unchanged.
            characterItem.shadow.SetActive(false);
            characterItem.selectBtn.enabled = true;
            CharacterItem delete = null;
            foreach (CharacterItem item in selectedCharacters)
            {
                if (item.eventCharacter.id == characterItem.eventCharacter.id)
                {
                    delete = item;
                }
            }
            selectedCharacters.Remove(delete);
        }

        private void Destory()
        {
            // Destroys every created item but does not clear the list, so a second call would pass
            // already-destroyed objects again.
            foreach (GameObject go in destroyObjects)
            {
                Destroy(go);
            }
        }

        public void Back()
        {
            ViewController.GetInstance().Back();
        }
    }
}
