/*
 * Builds the shop list of body jackets for the current character pair and labels the two
 * characters. LoadData must run before Start because Init dereferences the stored character group
 * and passes the dialog on. Init decides which character is A and which is B. It then gathers
 * category 2 shop entries that are shown, inside their sale window and of jacket type 5, and hands
 * them to the grid's ItemControllerShopPerson and InfiniteScroll. Sub-tab buttons route through
 * SwitchButtonHandler to ShowItems, which rebuilds thumbnails directly from one of the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.Model;
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.MasterEntities;
using Game.Common.Scroll;
using Game.Common.Sound;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Shop
{
	public class ShopPerson : GridDisplay
	{
        public GameObject grid;

        public GameObject mask;

        public Text personAName;

		public Text personBName;

		/// <summary>
		/// Thumbnails created by ShowItems, destroyed at the start of the next ShowItems call.
		/// </summary>
		private List<GameObject> tempList = new List<GameObject>();

		/// <summary>
		/// Jackets of type 5 collected by Init.
		/// </summary>
		private List<BELJacketBuyInfo> personItemsBody = new List<BELJacketBuyInfo>();

		private List<BELJacketBuyInfo> personItemsMake = new List<BELJacketBuyInfo>();

		/// <summary>
		/// List shown by the All tab and passed to the grid controller; Init copies personItemsBody
		/// into it.
		/// </summary>
		private List<BELJacketBuyInfo> allPersonItems = new List<BELJacketBuyInfo>();

		private List<BELJacketBuyInfo> commonItems = new List<BELJacketBuyInfo>();

		private List<BELJacketBuyInfo> characterAItems = new List<BELJacketBuyInfo>();

		private List<BELJacketBuyInfo> characterBItems = new List<BELJacketBuyInfo>();

		private ShopJacketDlg shopJacketDlg; 

		private PlayerCharacterGroup currentPlayerCharacterGroup;

		private MCharacter characterA;

		private MCharacter characterB;

		private float width = 280f;

		private float height = 430f;

		private void Start()
		{
			AddItems();
		}

		public void LoadData(ShopJacketDlg shopJacketDlg, PlayerCharacterGroup currentGroup)
		{
			currentPlayerCharacterGroup = currentGroup;
		    this.shopJacketDlg = shopJacketDlg;
		}

		private void AddItems()
		{
			StartCoroutine(Init());
		}

        public IEnumerator Init()
		{
		    // Requires player_character_list to have at least two entries. If the first entry is
		    // the left character it becomes A and the second B, otherwise the roles swap; e.g.
		    // left id 7 with list ids [3, 7] gives A = 7 and B = 3.
		    if (currentPlayerCharacterGroup.left_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id)
		    {
		        characterA = GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[0].m_character_id);
		        characterB = GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[1].m_character_id);
		    }
		    else
		    {
		        characterB = GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[0].m_character_id);
		        characterA = GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[1].m_character_id);
		    }
		    // Both labels use the same format string, with each character's name as the argument.
		    personAName.text = string.Format(Common.Language.LanguageJP.SHOP_PERSONBUY_PRIVATETEXT, characterA.name);
		    personBName.text = string.Format(Common.Language.LanguageJP.SHOP_PERSONBUY_PRIVATETEXT, characterB.name);
		    var itemShops = GlobalData.MasterData.GetMItemShopByCategory(2);
		    var currentTime = Game.Util.DateTimeUtil.TimestampToDateTime(PlayerDataGetter.GetSystemInfo().current_time);
		    foreach (var personItem in itemShops)
		    {
		        if (!personItem.is_show_shop) continue;
		        // An empty bound leaves that side open, so an entry stays only if start <= now <=
		        // end for the bounds it has.
		        if (!string.IsNullOrEmpty(personItem.start_at))
		        {
		            var actualStart = Convert.ToDateTime(personItem.start_at);
		            if (currentTime < actualStart) continue;
		        }
		        if (!string.IsNullOrEmpty(personItem.end_at))
		        {
		            var actualEnd = Convert.ToDateTime(personItem.end_at);
		            if (currentTime > actualEnd) continue;
		        }
		        var jacket = GlobalData.MasterData.GetMJacketMaterial(personItem.m_jacket_material_id);
		        var buyInfo = new BELJacketBuyInfo();
		        buyInfo.id = personItem.id;
		        buyInfo.itemShop = personItem;
		        buyInfo.jacketMaterial = jacket;
		        if (jacket.type == 5)
		        {
		            personItemsBody.Add(buyInfo);
		        }
		    }
		    
			QuickSortFunction(personItemsMake, 0, personItemsMake.Count - 1);

			// Appends without clearing, so each extra Init call would add the body jackets again.
			foreach (var logoItem in personItemsBody)
			{
				allPersonItems.Add(logoItem);
			}

			SetArrowBtn(grid, allPersonItems.Count, width, 3);
		    var itemController = grid.GetComponent<ItemControllerShopPerson>();
		    if (itemController != null)
		    {
		        itemController.SetData(this.shopJacketDlg, allPersonItems);
		    }
		    var itemScroll = grid.GetComponent<InfiniteScroll>();
		    if (itemScroll != null)
		    {
		        // Creates at most CREATE_DETAULT_ITEM_COUNT cells up front, or fewer when the list
		        // is shorter.
		        itemScroll.DefaultItemCount = allPersonItems.Count > Constants.CREATE_DETAULT_ITEM_COUNT ? Constants.CREATE_DETAULT_ITEM_COUNT : allPersonItems.Count;
		        itemScroll.CreatDefaultItem();
		    }
			yield return 1;
		}

		/// <summary>
		/// Recursive partition sort by jacket_point over the inclusive range; an exception from a
		/// partition is swallowed, leaving that range as it is.
		/// </summary>
		private static void QuickSortFunction(List<BELJacketBuyInfo> arr, int low, int hight)
		{
			try {
				if (low < hight)
				{
					var kkv = keyValuePositionFunction(arr, low, hight);
					QuickSortFunction(arr, low, kkv - 1);
					QuickSortFunction(arr, kkv + 1, hight);
				}
			} catch (Exception) {
				return;
			}
		}

		/// <summary>
		/// Pivots on arr[low] and swaps items at or below and above its jacket_point toward the two
		/// ends. It then places the pivot at the meeting point, or one slot left when the element
		/// there is greater, and returns the pivot's index.
		/// </summary>
		private static int keyValuePositionFunction(List<BELJacketBuyInfo> arr, int low, int hight)
		{
			var first = low;
			var last = hight;

			var key = arr[low];
			var k = new BELJacketBuyInfo ();
			while (first < last)
			{
				while (first < last && arr[first].jacketMaterial.jacket_point <= key.jacketMaterial.jacket_point)
					++first;
				while (first < last && arr[last].jacketMaterial.jacket_point > key.jacketMaterial.jacket_point)
					--last;
				if (first < last)
				{
					k = arr[first];
					arr[first] = arr[last];
					arr[last] = k;
				}
			}

			k = key;
			if (k.jacketMaterial.jacket_point < arr[last].jacketMaterial.jacket_point)
			{
				arr[low] = arr[last - 1];
				arr[last - 1] = k;
				return last - 1;
			}

			arr[low] = arr[last];
			arr[last] = k;
			return last;
		}

		/// <summary>
		/// Only names containing "subBtn" are considered, and of those only the four exact names
		/// below act; any other name is ignored.
		/// </summary>
		public void SwitchButtonHandler(string tabName)
		{
			if (tabName.Contains("subBtn"))
			{
				switch (tabName)
				{
				case "All_subBtn":
					AllBtnOnClickHandler();
					break;
				case "Common_subBtn":
					CommonOnClickHandler();
					break;
				case "PersonA_subBtn":
					PersonAOnClickHandler();
					break;
				case "PersonB_subBtn":
					PersonBOnClickHandler();
					break;
				}
			}
		}

		public IEnumerator ShowItems(List<BELJacketBuyInfo>personItems)
		{
			// Destroyed objects vanish at the end of the frame; tempList is emptied so each
			// thumbnail is destroyed only once.
			foreach (GameObject item in tempList)
			{
				Destroy(item);
			}
			tempList.Clear();
			foreach (BELJacketBuyInfo item in personItems)
			{
			    var gameObject = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopPersonThumb", grid.transform);
                gameObject.name = gameObject.name + item.id.ToString();
                ShopPersonThumb component = gameObject.GetComponent<ShopPersonThumb>();
				component.SetData(shopJacketDlg,item);
				tempList.Add(gameObject);
			}
			// Sizes the grid for the new count using the 280 by 430 cell size and 3 passed to the
			// base class.
			SetHorizontalContainerWidth(grid, width, height, personItems.Count, 3);
			yield return 1;
		}

		/// <summary>
		/// Each tab handler starts a new ShowItems coroutine. Its body runs to the yield
		/// immediately, so the previous set is cleared before the next one is built.
		/// </summary>
		public void AllBtnOnClickHandler()
		{
			StartCoroutine(ShowItems(allPersonItems));
		}
		
		public void CommonOnClickHandler()
		{
			StartCoroutine(ShowItems(commonItems));
		}
		
		public void PersonAOnClickHandler()
		{
			StartCoroutine(ShowItems(characterAItems));
		}
		
		public void PersonBOnClickHandler()
		{
			StartCoroutine(ShowItems(characterBItems));
		}
	}
}
