/*
 * Binds a list of jacket items to the cells of an InfiniteScrollDoubleRow for a card, scene or
 * storage page. A SetData overload must run first to store the list, the owning page and the
 * character context. OnPostSetupItems then subscribes OnUpdateItem, which the scroller calls for
 * each cell it fills. OnUpdateItem hides cells beyond the list and wires each visible thumbnail to
 * the owning page's callbacks.
 */
using System;
using UnityEngine.UI;
using System.Collections;
using Game.Common.Api.Model;
using System.Collections.Generic;

namespace Game.Main.Jacket
{
	[UnityEngine.RequireComponent(typeof(InfiniteScrollDoubleRow))]
	public class ItemControllerCardPage : UnityEngine.EventSystems.UIBehaviour, IInfiniteScrollSetup
	{
		IList data;
		CardPage cardPage;
		ScenePage scenePage;
		StoragePage storagePage;
		BELPlayerCharacterGroup currentCharacterGroup;
		BELPlayerCharacter playerCharacter;
		List<int> jacketInUsingList;

		/// <summary>
		/// Each overload sets only its own page field and leaves the other two as they were, so a
		/// component set up for one page and later for another keeps both references.
		/// </summary>
		public void SetData(CardPage cardPage, object data, List<int> jacketInUsingList, BELPlayerCharacter playerCharacter, BELPlayerCharacterGroup currentCharacterGroup)
		{
			this.data = data as IList;
			this.cardPage = cardPage;
			this.currentCharacterGroup = currentCharacterGroup;
			this.playerCharacter = playerCharacter;
			this.jacketInUsingList = jacketInUsingList;
		}

		public void SetData(ScenePage scenePage, object data, List<int> jacketInUsingList, BELPlayerCharacter playerCharacter, BELPlayerCharacterGroup currentCharacterGroup)
		{
			this.data = data as IList;
			this.scenePage = scenePage;
			this.currentCharacterGroup = currentCharacterGroup;
			this.playerCharacter = playerCharacter;
			this.jacketInUsingList = jacketInUsingList;
		}

		public void SetData(StoragePage storagePage, object data, List<int> jacketInUsingList, BELPlayerCharacter playerCharacter, BELPlayerCharacterGroup currentCharacterGroup)
		{
			this.data = data as IList;
			this.storagePage = storagePage;
			this.currentCharacterGroup = currentCharacterGroup;
			this.playerCharacter = playerCharacter;
			this.jacketInUsingList = jacketInUsingList;
		}

		/// <summary>
		/// Subscribes OnUpdateItem to the scroller and gives the parent ScrollRect elastic
		/// movement.
		/// </summary>
		public void OnPostSetupItems()
		{
			var infi = this.GetComponent<InfiniteScrollDoubleRow>();
			infi.onUpdateItem.AddListener(OnUpdateItem);
			this.GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
		}

		public void OnUpdateItem(int index, UnityEngine.GameObject item)
		{
			// The scroller can ask for more cells than there are items; those are hidden. For
			// example, with 5 items index 5 is deactivated and skipped below.
			item.SetActive(index < data.Count);

			if(item.activeSelf)
			{
				var jacketMakingThumb = item.GetComponent<JacketMakingThumb1>();
				// The scene page is checked before the card page, then the storage page; the
				// storage branch sets only the press callback.
				if(scenePage != null)
				{
					jacketMakingThumb.jacketMakingThumbClick = scenePage.JacketMakingThumbClick;
					jacketMakingThumb.jacketMakingThumbPress = scenePage.JacketMakingThumbPress;
				}
				else if(cardPage != null)
				{
					jacketMakingThumb.jacketMakingThumbClick = cardPage.JacketMakingThumbClick;
					jacketMakingThumb.jacketMakingThumbPress = cardPage.JacketMakingThumbPress;
				}
				else
				{
					jacketMakingThumb.jacketMakingThumbPress = storagePage.JacketMakingThumbPress;
				}
				jacketMakingThumb.SetData(data[index] as BELPlayerItem, jacketInUsingList, playerCharacter, currentCharacterGroup, null);
				// Each cell is named after its item's serial number, for example
				// jacketMakingThumb_123.
				item.name = "jacketMakingThumb_" + (data[index] as BELPlayerItem).serialNum;
			}
		}
	}
}
