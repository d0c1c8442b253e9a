/*
 * Builds the album's jacket list for one character, or for all characters, and shows how many
 * jackets are saved against the player's limit. SetData stores the character and the player's
 * current character group. Start then wires the scroll arrows, runs Init and refreshes the count
 * label. Init filters the saved jackets and hands the same list to the grid's item controller, to
 * the infinite scroller and to the static list. The spread button opens an item-use dialog if the
 * player owns an item of type 10, and a shortage dialog if not.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Game.Api.Model.PlayerSignIn;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.Api.Model;
using Game.Common.Popup;
using Game.Common.PhotoMusicView;
using Game.Main.Item;
using Game.Common;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Delegate;
using Game.Common.Scene;
using Game.Events.Jacekt;
using Game.Scenario;
using Game.Common.MyJacketImage;
using Game.Common.Scroll;
using Game.Util;
using Game.Main.Menu;

namespace Game.Main.Album
{
    public class JacketPage : GridScroll
    {
        /// <summary>
        /// Shared by all instances; it holds the filtered list from the most recent Init.
        /// </summary>
        public static List<Game.Api.Model.PlayerSignIn.PlayerAlbumJacketSave> plAmJacketSaveList;

		private MCharacter mCharacter;

		public UnityEngine.UI.Button SpreadBtn;
		public UnityEngine.UI.Text JacetValueNum;
        /// <summary>
        /// Matched by id against the player's current_player_character_group_id; it keeps its
        /// previous value if no group matches.
        /// </summary>
        public PlayerCharacterGroup currentPlayerGroup;

        private List<BELPlayerItem> playerItemList;
		private int scrollCount = 4; 
		private int count;

		private int itemWidth = 225;
		private int itemSpace = 10;

		/// <summary>
		/// Init reads mCharacter and currentPlayerGroup, so SetData has to run before Start for the
		/// list to be filtered.
		/// </summary>
		void Start ()
		{
			leftArrow.onClick.AddListener (LeftArrowClicked);
			rightArrow.onClick.AddListener (RightArrowClicked);

			// The coroutine body runs synchronously up to its single yield inside this call, so
			// the grid is filled before RefreshSpanValue.
			StartCoroutine (Init ());
			RefreshSpanValue ();
		}

        public void SetData(MCharacter mCharacter)
        {
            this.mCharacter = mCharacter;

            Dictionary<int, PlayerCharacterGroup> playerCharacterGroupDictionary = PlayerDataGetter.GetPlayerCharacterGroupDictionary();
            foreach (KeyValuePair<int, PlayerCharacterGroup> kvp in playerCharacterGroupDictionary)
            {
                if (kvp.Value.id == PlayerDataGetter.GetPlayer().current_player_character_group_id)
                {
                    this.currentPlayerGroup = kvp.Value;
                }
            }
            SpreadBtn.onClick.AddListener(SpreadBtnOnClickHandler);
        }

		// 角色id与jacket左侧的character_id相同时
		bool AddEventJacket(PlayerAlbumJacketSave jacketSave) {
			if( mCharacter != null && mCharacter.id ==jacketSave.left_m_character_id) {
				return true;
			}
			return false;
		}

        //===============================================================================
        // 各ページ
        //===============================================================================

        public IEnumerator Init()
        {
			Dictionary<int, PlayerAlbumJacketSave> playerJacketSaveDictionary = PlayerDataGetter.GetPlayerAlbumJacketSaveDictionary();
            List<PlayerAlbumJacketSave> playerAlbumJacketSaveList = new List<PlayerAlbumJacketSave>();
			List<int> CharacterIDs = GenerateByCharacter();
            foreach (KeyValuePair<int, PlayerAlbumJacketSave> kvp in playerJacketSaveDictionary)
            {
                PlayerAlbumJacketSave jacketSave = kvp.Value;
				// With no character, every save is kept. Otherwise a save is kept when its group
				// is one of the character's groups or its left character matches. For example,
				// character 1 keeps groups 3, 5 and 9.
				if(mCharacter == null) {
					playerAlbumJacketSaveList.Add(jacketSave);
				} else if(CharacterIDs.Contains(jacketSave.m_character_group_id) || AddEventJacket(jacketSave)){
					playerAlbumJacketSaveList.Add(jacketSave);
				}
            }

			this.SetArrowBtn (playerAlbumJacketSaveList.Count, itemWidth, itemSpace, scrollCount);

			var itemController = this.grid.GetComponent<ItemControllerJacketPage> ();
			if (itemController != null) {
				itemController.SetData (currentPlayerGroup, playerAlbumJacketSaveList);
			}

			var scrollController = this.grid.GetComponent<InfiniteScrollDoubleRow> ();
			if (scrollController != null) {
                    scrollController.SetData (playerAlbumJacketSaveList);
			}

			// Assigned after both controllers have received the list, so readers of the static
			// field see the list the grid shows.
			plAmJacketSaveList = playerAlbumJacketSaveList;

            yield return 1;
        }

		//==================================================
		//ジャケット枚数
		//==================================================
		public void RefreshSpanValue()
		{
			PlayerJacketLimit playerJacetLimit = PlayerDataGetter.GetPlayerJacketLimit ();

			Dictionary<int, PlayerAlbumJacketSave> playerJacketSaveDictionary = PlayerDataGetter.GetPlayerAlbumJacketSaveDictionary();

			// A count below the limit uses the LIMIT format, and a count at or above it uses MAX;
			// both get the count, then the limit. For example, 30 saves with a limit of 30 picks
			// MAX.
			if (playerJacketSaveDictionary.Count < playerJacetLimit.jacket_save_limit_num)
			{
                JacetValueNum.text = string.Format(LanguageJP.ALBUM_DETAIL_JACKET_PAGE_SPANNUM_LIMIT, playerJacketSaveDictionary.Count, playerJacetLimit.jacket_save_limit_num);
			}
			else
			{
                JacetValueNum.text = string.Format(LanguageJP.ALBUM_DETAIL_JACKET_PAGE_SPANNUM_MAX, playerJacketSaveDictionary.Count, playerJacetLimit.jacket_save_limit_num);
			}
		}

		void gridInit()
		{
            // cY is count halved and rounded up, so 7 gives 4. With more than 6 items, the width
            // becomes cY * 237, which is 948 for 7; with 6 or fewer, the size is left untouched.
            int cY = 0;
            if (count % 2 == 0)
            {
                cY = count / 2;
            }
            else
            {
                cY = count / 2 + 1;
            }

            if (count > 6)
            {
                grid.GetComponent<RectTransform>().sizeDelta = new Vector2(cY * 237, 0);
            }
		}

        /// <summary>
        /// Opens the use dialog for the first owned type-10 item with a positive count. Only if
        /// none is owned does it look up the master item and show the shortage dialog; a null
        /// lookup opens nothing.
        /// </summary>
        private void SpreadBtnOnClickHandler()
        {
			playerItemList = BELLocalPlayerData.GetBELPlayerItemFromMItem();

			// 是否已经获得
			foreach (var value in playerItemList) {
				if (value.item_type == 10 && value.num > 0) {
					
					// 道具使用画面

					GameObject ownerJacketGameObject = GameObjectFactory.Create ("Game/Main/Item/Prefab/ItemUseCommonDlg", SceneConstant.UIContainer.transform);
					ItemUseCommonDlg dlg = ownerJacketGameObject.GetComponentInChildren<ItemUseCommonDlg> ();
					dlg.SetData (value);
					return;
				}
			}

			MItem item = MasterData.GetMItemByType (10);
			if(item != null) {
				
				// 不足画面
				GameObject ownerJacketGameObject = GameObjectFactory.Create ("Game/Main/Menu/Prefab/ItemUseLackDlg", SceneConstant.UIContainer.transform);
				ItemUseLackDlg dlg = ownerJacketGameObject.GetComponent<ItemUseLackDlg> ();
				dlg.SetData (item);
			}
        }

		void OnDestory() {
			SpreadBtn.onClick.RemoveListener(SpreadBtnOnClickHandler);
		}

        // 用角色id得到组id
		private List<int> GenerateByCharacter()
		{
			List<int> results = new List<int> ();
			int[] groups = null;
			if (this.mCharacter == null) {
				return null;
			}

			switch (this.mCharacter.id) {
			case 1:
				groups = new int[3]{3, 5, 9};
                break;
            case 2:
				groups = new int[3]{3, 6, 10};
				break;
			case 4:
				groups = new int[3]{5, 6, 12};
				break;
			case 8:
				groups = new int[3]{9, 10, 12};
				break;
			}

			foreach (int value in groups) {
				results.Add (value);
			}
			return results;
		}
    }
}
