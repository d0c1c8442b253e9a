/*
 * Drives one selectable character tile in the prologue, filling its sprite from either normal or
 * event character master data and reporting select and cancel clicks through the two delegates.
 */
using UnityEngine;
using Game.Common.MasterEntities;
using Game.Common.Assetbundle;
using Game.Util;
using UnityEngine.UI;

namespace Game.Main.Prologue
{
    public class CharacterItem : MonoBehaviour
    {
        public GameObject clean;
        public GameObject shadow;
        public GameObject cancleBtn;
        public GameObject Icon;
        public Button selectBtn;
        public Button characterBtn;
        public MCharacter character;
        public MEventCharacter eventCharacter;

        public delegate void CharacterClick(CharacterItem item);

        public CharacterClick CharacterSelectedClick;
        public CharacterClick CharacterCancleClick;

        void Start()
        {
            selectBtn.onClick.AddListener(CharacterSelectedClickedHandler);
            cancleBtn.GetComponent<Button>().onClick.AddListener(CharacterCancleClickedHandler);
        }

        /// <summary>
        /// Loads the "_select" variant of the character's prefab image. When init is true, it shows
        /// the shadow and stops the select button from taking clicks.
        /// </summary>
        public void SetData(MCharacter character, bool init)
        {
            this.character = character;

            gameObject.GetComponent<Image>().sprite = PrefabImage.Get("Game/Prologue/Prefab/Image/" + character.image_resource_name + "_select");
            if (init)
            {
                shadow.SetActive(true);
                selectBtn.enabled = false;
            }
        }

        /// <summary>
        /// Enables the character button, toggles the clean marker, and loads the event character's
        /// "_select" sprite asynchronously from the event character asset bundle.
        /// </summary>
        public void SetData(MEventCharacter eventCharacter, bool isClean = false)
        {
            this.characterBtn.enabled = true;
            clean.SetActive(isClean);
            this.eventCharacter = eventCharacter;
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.eventCharacter.ToString(), eventCharacter.image_resource_name+"_select", gameObject.GetComponent<Image>());
        }
        /// <summary>
        /// Hands this tile to the subscriber. If no delegate is set, the click is ignored.
        /// </summary>
        public void CharacterSelectedClickedHandler()
        {
            if (CharacterSelectedClick != null)
            {
                CharacterSelectedClick(this);
            }
        }

        public void CharacterCancleClickedHandler()
        {
            if (CharacterCancleClick != null)
            {
                CharacterCancleClick(this);
            }
        }
    }
}
