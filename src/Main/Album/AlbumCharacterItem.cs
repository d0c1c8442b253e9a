/*
 * A single album grid cell. SetData keeps the character and picks its figure image, and
 * ItemClicked hands that character to the CharacterClicked delegate when one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.ConstDef;

namespace Game.Main.Album
{
	public class AlbumCharacterItem : MonoBehaviour
	{
		public delegate void AlbumCharacterClicked(MCharacter character);

		private MCharacter character;

		public AlbumCharacterClicked CharacterClicked;

		public Image figure;

		public void SetData(MCharacter character)
		{
			this.character = character;
			if (character != null)
			{
				// The path adds "0" before the id, e.g. id 3 gives album_chara_select_03; a null
				// character keeps the prefab's own image.
				figure.sprite = Util.PrefabImage.Get("Game/Main/Album/Prefab/Image/album_chara_select_0" + character.id);
			}
		}

		public void ItemClicked()
		{
			if (CharacterClicked != null)
			{
				CharacterClicked(character);
			}
		}
	}
}
