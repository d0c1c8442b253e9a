/*
 * Builds the album's character grid. Init creates one clickable item for each entry in the master
 * character table, adds one extra item with no character, and sizes the container for that count.
 * Clicking an item stores the character and pushes the album detail page; a null character shows
 * that page in its all-characters form. Items are kept in characters so that OnDestroy can destroy
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Game.Common.Factory;
using Game.Common.View;
using Game.Common.Module;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Scroll;
using Game.Common.Scene;
using Game.Common.MasterEntities;
using Game.Common.Sound;
using Game.Common.Assetbundle;

namespace Game.Main.Album
{
	public class Album : GridDisplay
	{
		public GameObject container;
		public Button backBtn;

		private List<GameObject> characters = new List<GameObject>();

		/// <summary>
		/// Cell size passed to SetHorizontalContainerWidth.
		/// </summary>
		private float width = 250f;
		private float height = 500f;

		// Use this for initialization
		void Start()
		{
			SoundControll.getInstance().CreateSound("album", AssetBundleName.bgm.ToString());
			backBtn.onClick.AddListener(BackBtnOnClickHandler);
			Init();
		}

		public void Init()
		{
			var characterHb = MasterData.characterHb;

			// characterHb is enumerated as DictionaryEntry pairs, so item order follows the
			// hashtable's enumeration rather than character id.
			foreach (DictionaryEntry dic in characterHb)
			{
				MCharacter mchara = dic.Value as MCharacter;
				GameObject obj = GameObjectFactory.Create("Game/Prologue/prefab/AlbumCharacterItem", container.transform);
				AlbumCharacterItem item = obj.GetComponent<AlbumCharacterItem>();
				item.CharacterClicked = CharaBtnOnClickHandler;
				item.SetData(mchara);
				characters.Add(obj);
			}

			// The trailing item gets null data, so its click passes null to
			// CharaBtnOnClickHandler.
			GameObject talent = GameObjectFactory.Create("Game/Prologue/prefab/AlbumCharacterItem", container.transform);
			AlbumCharacterItem functionBtn = talent.GetComponent<AlbumCharacterItem>();
			functionBtn.CharacterClicked = CharaBtnOnClickHandler;
			functionBtn.SetData(null);
			characters.Add(talent);
			// The count includes the extra item: five characters give six cells.
			SetHorizontalContainerWidth(container, width, height, characters.Count, 4);
		}

		void OnEnable()
		{
			if (SceneConstant.sceneContainer.header != null)
			{
				SideMenu.currentSideMenuEnum = SideMenuEnum.Album;
				SceneConstant.sceneContainer.header.Show();
			}
		}

		private void CharaBtnOnClickHandler(MCharacter character)
		{
			// AlbumDetails.Start reads this value and passes it to SetData, so it is stored here
			// as well as on the page.
			PlayerSenceData.currentCharacter = character;
			GameObject albumDetail = StackViewFactory.Create("Game/Main/Album/Prefab/AlbumDetail",
				SceneConstant.sceneContainer.pageContainer, true).gameObject;
			AlbumDetails details = albumDetail.GetComponent<AlbumDetails>();
			if (character != null)
			{
				details.charater = character;
			}
			else
			{
				details.charater = null;
			}

		}

		private void BackBtnOnClickHandler()
		{
			ViewController.GetInstance().Back();
		}

		void OnDestroy()
		{
			backBtn.onClick.RemoveListener(BackBtnOnClickHandler);
			foreach (GameObject obj in characters)
			{
				Destroy(obj);
			}
		}
	}
}
