/*
 * Shows the detail panel for a chosen character. SetData takes the detail image from a prefab
 * image path, or from an asset bundle for event characters. The voice button plays that
 * character's selection sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Main.Prologue;
using Game.Common.Assetbundle;
using Game.Util;

namespace Game.StartSplash
{
	public class ChooseCharacterDetailConfirmDlg : MonoBehaviour
	{
	    public Image characterDetail;
		public Button voiceBtn;
		private CharacterItem characterItem;
		// Use this for initialization
		void Start ()
		{
			voiceBtn.onClick.AddListener (VoiceBtnOnClickHandler);
		}

		void OnDestroy ()
		{
			voiceBtn.onClick.RemoveListener (VoiceBtnOnClickHandler);		
		}

		void VoiceBtnOnClickHandler ()
		{
			// SetData must run before a click, since the sound name comes from characterItem; for
			// example, id 3 gives "cv03_select".
			Game.Common.Sound.SoundControll.getInstance ().CreateSound ("cv0" + characterItem.character.id + "_select", "sound", null);
		}

		public void SetData (CharacterItem characterItem, bool isEvent = false)
		{
		    this.characterItem = characterItem;
		    if (!isEvent)
		    {
		        this.characterDetail.sprite =
		            PrefabImage.Get(string.Format("Game/StartSplash/Prefab/Image/{0}_Detail", characterItem.character.image_resource_name));
		    }
		    else
		    {
                this.gameObject.AddComponent<AssetBundleSpriteSetter>()
                    .CreateSprite(AssetBundleName.eventCharacter.ToString(), characterItem.eventCharacter.image_resource_name + "_Detail", this.characterDetail);
		        // The voice button is hidden for event characters because the click handler reads
		        // character.id, not eventCharacter.
		        this.voiceBtn.gameObject.SetActive(false);
		    }
		    

		}

	}
}
