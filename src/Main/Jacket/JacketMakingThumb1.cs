/*
 * Shows one owned jacket item as a thumbnail and turns pointer input into a click or a long press.
 * SetData stores the item, the in-use serial list, and the character, group or event character it
 * is edited for. It fills the texts and runs three coroutines: one picks rarity art, one loads the
 * item sprite from an asset bundle, and one sets the in-use overlays and the canCancle, isUsing,
 * allowClick and canSell flags. A click raises jacketMakingThumbClick and, when the item fits the
 * edited slot, sends CharacterDecorate up the hierarchy. A still, held press raises
 * jacketMakingThumbPress for items that can be sold.
 */
using Game.Common;
using Game.Common.Api;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Delegate;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.View;
using Game.Events.Jacket;
using Game.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.Jacket
{
	public class JacketMakingThumb1 : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerClickHandler, IPointerUpHandler
	{
		/// <summary>
		/// Raised on a normal click, gated by PreventSelectedFaceClick.
		/// </summary>
		public delegate void JacketMakingThumbClickDelegate(JacketMakingThumb1 jacketThumb);

		/// <summary>
		/// Raised at most once per long press, and only for items with a sell price above zero.
		/// </summary>
		public delegate void JacketMakingThumbPressDelegate(JacketMakingThumb1 jacketThumb);

		public BELPlayerItem playerItem;

		[HideInInspector]
		public bool canCancle;

		[HideInInspector]
		public bool isUsing;

		/// <summary>
		/// ForbiddenClick clears it for in-use items that are not in this slot; Update needs it set
		/// before a long press counts.
		/// </summary>
		[HideInInspector]
		public bool canSell = true;

		[HideInInspector]
		public ItemType itemType;

		public Image itemBg;

		public Image shadow;

		public Image body;

		public Image icon;

		public Image useImg;

		public Image speclialIcon;

		public Text titleText;

		public Text priceText;

		public Text faceText;

		/// <summary>
		/// True from pointer down until pointer up or a long press fires.
		/// </summary>
		private bool isPress;

		/// <summary>
		/// Set when a long press fires and cleared on the next pointer down, so the click that ends
		/// a long press is ignored.
		/// </summary>
		private bool longPressed;

		private float startTime;

		private Vector3 mousePosition = Vector3.zero;

		private List<int> jacketInUsingList;

		private BELPlayerCharacter playerCharacter;

		private BELPlayerCharacterGroup currentCharacterGroup;

		[HideInInspector]
		public bool allowClick;

		public bool isEvent;

		private BELEventPlayerCharacter eventCharacter;

		public JacketMakingThumbClickDelegate jacketMakingThumbClick;

		public JacketMakingThumbPressDelegate jacketMakingThumbPress;

		private void Start()
		{
		}

		public void SetData(BELPlayerItem playerItem, List<int> jacketInUsingList, BELPlayerCharacter playerCharacter = null, BELPlayerCharacterGroup currentCharacterGroup = null, BELEventPlayerCharacter eventCharacter = null)
		{
			// Event mode is read once from the global flag here and then used by the click and
			// lock logic.
			isEvent = EventInstance.GetInstance().isEvent;
			allowClick = true;
			this.playerItem = playerItem;
			this.jacketInUsingList = jacketInUsingList;
			itemType = (ItemType)this.playerItem.item_type;
			this.playerCharacter = playerCharacter;
			this.currentCharacterGroup = currentCharacterGroup;
			this.eventCharacter = eventCharacter;
			titleText.text = playerItem.jacketMaterial.title;
			if (!EventInstance.GetInstance().isEvent)
			{
				faceText.text = playerItem.description;
			}
			priceText.text = playerItem.jacketMaterial.jacket_point.ToString();
			// StartCoroutine runs each coroutine up to its first yield before returning, so
			// sprites and flags are set by the time SetData returns. StatusSetting relies on the
			// list and character fields assigned above.
			StartCoroutine(RarityImage());
			StartCoroutine(ClassicSetting());
			StartCoroutine(StatusSetting());
		}

		private void Update()
		{
			if (isPress)
			{
				Vector3 vector = Input.mousePosition;
				// A long press needs the pointer to stay within 5 pixels on each axis for at least
				// 0.7 seconds. Clearing isPress makes it fire once, and longPressed stops the
				// click that follows from equipping.
				if (Mathf.Abs(vector.y - mousePosition.y) < 5f && Mathf.Abs(vector.x - mousePosition.x) < 5f && Time.time - startTime >= 0.7f && canSell)
				{
					isPress = false;
					longPressed = true;
					// A handler and a sell price above zero are required; the press is used up
					// either way.
					if (jacketMakingThumbPress != null && playerItem.jacketMaterial != null && playerItem.jacketMaterial.sell_price > 0)
					{
						jacketMakingThumbPress(this);
					}
				}
			}
		}

		public void OnPointerClick(PointerEventData data)
		{
			// Unity calls OnPointerUp before OnPointerClick, so isPress is already false on a
			// normal tap.
			if (allowClick)
			{
				if (!isPress && !longPressed)
				{
					// For make items the click handler is skipped while the item is in use.
					if (jacketMakingThumbClick != null && PreventSelectedFaceClick())
					{
						jacketMakingThumbClick(this);
					}
					if (!isEvent)
					{
						// Outside events, body and make items go up only if the character exists
						// and the item's serial equals its bodySerialNum or makeSerialNum; other
						// types always go up. Example: a body item with serial 12 on a character
						// whose bodySerialNum is 7 is not sent.
						if ((itemType != ItemType.body || (!(playerCharacter == null) && playerItem.serialNum == playerCharacter.bodySerialNum)) && (itemType != ItemType.make || (!(playerCharacter == null) && playerItem.serialNum == playerCharacter.makeSerialNum)))
						{
							// SendMessageUpwards calls CharacterDecorate on every component of
							// this object and its ancestors that defines it, such as JacketEdit.
							SendMessageUpwards("CharacterDecorate", this);
						}
					}
					else
					{
						// In event mode the same serial check runs against eventCharacter, which
						// must then be set for body and make items.
						if ((itemType == ItemType.body && eventCharacter.bodySerialNum != playerItem.serialNum) || (itemType == ItemType.make && eventCharacter.makeSerialNum != playerItem.serialNum))
						{
							return;
						}
						SendMessageUpwards("CharacterDecorate", this);
					}
				}
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			isPress = true;
			longPressed = false;
			mousePosition = Input.mousePosition;
			startTime = Time.time;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			isPress = false;
		}

		private IEnumerator RarityImage()
		{
			string rarityName;
			// Rarity 1, 2 and 3 pick the N, R and SR backgrounds and icons; any other value uses
			// the normal icon and leaves itemBg as it was.
			switch (playerItem.jacketMaterialRarity.rarity_num)
			{
			case 1:
				rarityName = "NomalIcon";
				itemBg.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/ThumbBg_N");
				break;
			case 2:
				rarityName = "RegulrIcon";
				itemBg.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/ThumbBg_R");
				break;
			case 3:
				rarityName = "SRIcon";
				itemBg.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/ThumbBg_SR");
				break;
			default:
				rarityName = "NomalIcon";
				break;
			}
			icon.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + rarityName);
			yield return 1;
		}

		private IEnumerator ClassicSetting()
		{
			// The item type selects the asset bundle, and the sprite loads into body; types
			// outside these six load nothing.
			switch ((ItemType)playerItem.item_type)
			{
			case ItemType.body:
				base.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.body.ToString(), playerItem.jacketMaterial.image_resource_name, body);
				break;
			case ItemType.face:
				base.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.face.ToString(), playerItem.jacketMaterial.image_resource_name, body);
				break;
			case ItemType.make:
				base.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.make.ToString(), playerItem.jacketMaterial.image_resource_name, body);
				break;
			case ItemType.logo:
				base.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.logo.ToString(), playerItem.jacketMaterial.image_resource_name, body);
				break;
			case ItemType.effect:
				base.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.effect.ToString(), playerItem.jacketMaterial.image_resource_name, body);
				break;
			case ItemType.background:
				base.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.background.ToString(), playerItem.jacketMaterial.image_resource_name, body);
				break;
			}
			yield return 1;
		}

		private IEnumerator StatusSetting()
		{
			// In-use body, face and make items get a character-specific "_using" overlay: from the
			// event character's bundle in event mode, otherwise a prefab image named by
			// GetEquipmentResourceName.
			if ((itemType == ItemType.body || itemType == ItemType.face || itemType == ItemType.make) && jacketInUsingList.Contains(playerItem.serialNum))
			{
				if (EventInstance.GetInstance().isEvent)
				{
					base.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.eventCharacter.ToString(), eventCharacter.eventCharacter.image_resource_name + "_using", useImg);
				}
				else
				{
					useImg.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + JacketCharacterData.GetEquipmentResourceName(playerItem.serialNum, currentCharacterGroup, eventCharacter) + "_using");
				}
				useImg.gameObject.SetActive(true);
			}
			else if ((itemType == ItemType.effect || itemType == ItemType.background || itemType == ItemType.logo) && jacketInUsingList.Contains(playerItem.serialNum))
			{
				useImg.gameObject.SetActive(true);
			}
			else
			{
				useImg.gameObject.SetActive(false);
			}
			// Items tied to a character get that character's "_icon_only" badge, sized to its
			// sprite.
			if (playerItem.character != null)
			{
				speclialIcon.gameObject.SetActive(true);
				if (EventInstance.GetInstance().isEvent)
				{
					base.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.eventCharacter.ToString(), eventCharacter.eventCharacter.image_resource_name + "_icon_only", speclialIcon);
				}
				else
				{
					speclialIcon.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + playerItem.character.image_resource_name + "_icon_only");
				}
				speclialIcon.SetNativeSize();
			}
			// In-use items can be deselected and are shaded. ForbiddenClick runs last because it
			// reads isUsing.
			if (jacketInUsingList.Contains(playerItem.serialNum))
			{
				canCancle = true;
				isUsing = true;
				shadow.gameObject.SetActive(true);
			}
			else
			{
				canCancle = false;
				isUsing = false;
				shadow.gameObject.SetActive(false);
			}
			ForbiddenClick();
			yield return 1;
		}

		/// <summary>
		/// For make items, returns true only when the item is not in use; every other type returns
		/// true.
		/// </summary>
		private bool PreventSelectedFaceClick()
		{
			if ((ItemType)playerItem.item_type == ItemType.make)
			{
				return !canCancle;
			}
			return true;
		}

		/// <summary>
		/// An in-use item whose serial differs from the one this character, group or event
		/// character holds in that slot loses clicking and selling for face, background, effect and
		/// logo, and for make in event mode; an event body item loses selling only. Non-event
		/// checks read playerCharacter for face and currentCharacterGroup for background, effect
		/// and logo.
		/// </summary>
		private void ForbiddenClick()
		{
			if (isUsing)
			{
				switch (itemType)
				{
				case ItemType.body:
					if (!isEvent)
					{
						if (playerItem.serialNum != playerCharacter.bodySerialNum)
						{
						}
					}
					else if (playerItem.serialNum != eventCharacter.bodySerialNum)
					{
						canSell = false;
					}
					break;
				case ItemType.face:
					if (!isEvent)
					{
						if (playerItem.serialNum != playerCharacter.faceSerialNum)
						{
							allowClick = false;
							canSell = false;
						}
					}
					else if (playerItem.serialNum != eventCharacter.faceSerialNum)
					{
						allowClick = false;
						canSell = false;
					}
					break;
				case ItemType.make:
					if (!isEvent)
					{
						if (playerItem.serialNum != playerCharacter.makeSerialNum)
						{
						}
					}
					else if (playerItem.serialNum != eventCharacter.makeSerialNum)
					{
						allowClick = false;
						canSell = false;
					}
					break;
				case ItemType.background:
					if (!isEvent)
					{
						if (playerItem.serialNum != currentCharacterGroup.bgSerialNum)
						{
							allowClick = false;
							canSell = false;
						}
					}
					else if (playerItem.serialNum != eventCharacter.bgSerialNum)
					{
						allowClick = false;
						canSell = false;
					}
					break;
				case ItemType.effect:
					if (!isEvent)
					{
						if (playerItem.serialNum != currentCharacterGroup.effectSerialNum)
						{
							allowClick = false;
							canSell = false;
						}
					}
					else if (playerItem.serialNum != eventCharacter.effectSerialNum)
					{
						allowClick = false;
						canSell = false;
					}
					break;
				case ItemType.logo:
					if (!isEvent)
					{
						if (playerItem.serialNum != currentCharacterGroup.logoSerailNum)
						{
							allowClick = false;
							canSell = false;
						}
					}
					else if (playerItem.serialNum != eventCharacter.logoSerialNum)
					{
						allowClick = false;
						canSell = false;
					}
					break;
				}
			}
		}
	}
}
