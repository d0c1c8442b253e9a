/*
 * Runs the jacket material grid page. It lists the player's items of one type (effect, background
 * or logo), sorted by creation time or by point, and lets the player pick one item per type for
 * the current character group or sell an item. SetData takes the group and the in-use serial lists
 * and restores the sort last stored on the parent JacketEdit. Every change of type, sort or
 * inventory reruns GenerateGrid, which refetches, re-sorts and hands the list to the grid's
 * controllers. Selling runs through a popup, a confirm dialog and a sell logic component whose
 * callbacks remove the item and report the money change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Data;
using Game.Common.Api.Model;
using Game.Common.GlobalData;
using Game.Common.Factory;
using Game.Common.Assetbundle;
using Game.Common.Popup;
using Game.Util;
using Game.Common.Api.BusinessEntities;
using Game.Common.Language;
using Game.Common.Scene;
using Game.Common.Scroll;
namespace Game.Main.Jacket
{

/// <summary>
/// Extends GridScroll, which supplies grid, the arrow buttons and SetArrowBtn used below.
/// </summary>
public class ScenePage : GridScroll
{
	/// <summary>
	/// Public so code can set the starting tab, and hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public ItemType itemType;
	public Toggle effectToggle;
	public Toggle bgToggle;
	public Toggle logoToggle;
	private BELPlayerCharacterGroup currentCharacterGroup;
	/// <summary>
	/// Serial numbers of items assigned in this edit; it is the caller's list object, so adds and
	/// removes here are visible to the caller.
	/// </summary>
	private List<int> jacketInUsingList;
	/// <summary>
	/// Serials in use before editing began; read only here, to block selling them.
	/// </summary>
	private List<int> jacketInUsingOriginList;
	private List<BELPlayerItem> playerItemList;
	private SortType sortType;
	public Toggle haveBtn;
	public Toggle jpBtn;
	/// <summary>
	/// Last toggle acted on, shared by the type toggles and the sort toggles; each handler ignores
	/// an event from the toggle already stored here.
	/// </summary>
	private Toggle currentTab;
	private List<GameObject> destroyObjects = new List<GameObject>();
	/// <summary>
	/// Cell width and gap passed to SetArrowBtn together with the item count.
	/// </summary>
	private int itemWidth = 230;
	private int itemSpace = 16;
	public Text package;
	/// <summary>
	/// Money before a sale, kept so the completion message can show before and after.
	/// </summary>
	private int beforeMoney;
	private JacketEdit jacketEdit;
	private void Start()
	{
		// Listeners are attached before the first grid build so later toggle changes rebuild the
		// grid.
		BtnEventRegister();
		StartCoroutine(GenerateGrid());
	}

	public void SetData( BELPlayerCharacterGroup currentCharacterGroup , List<int> jacketInUsingList , List<int> jacketInUsingOriginList )
	{
		this.currentCharacterGroup = currentCharacterGroup;
		this.jacketInUsingList = jacketInUsingList;
		this.jacketInUsingOriginList = jacketInUsingOriginList;
		// Effect is never restored as the starting tab: a stored effect becomes background, and
		// any other value is kept.
		itemType = ( ItemType.effect != this.itemType ) ? this.itemType : ItemType.background;
		this.jacketEdit = base.GetComponentInParent<JacketEdit>();
		OpenTabOn();
		// Both branches yield jacketEdit.sortType, so the page reuses the sort last chosen on the
		// parent.
		this.sortType = ( ( SortType.Default != this.jacketEdit.sortType ) ? this.jacketEdit.sortType : SortType.Default );
		package.text = string.Format( LanguageJP.JACKET_PACKAGE_SPACE , JacketCharacterData.PackageSpace() , PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num );
		// Default tab before OpenSortToggle, which moves it to jpBtn when the sort is by point.
		currentTab = haveBtn;
		OpenSortToggle();
	}

	private void OpenTabOn()
	{
		switch ( itemType )
		{
			case ItemType.effect :
				effectToggle.isOn = ( true );break;
			
			case ItemType.background :
				bgToggle.isOn = ( true );break;
			
			case ItemType.logo :
				logoToggle.isOn = ( true );break;
			
			
		}
	}

	private void OpenSortToggle()
	{
		// Default and CreateTime both map to the possession tab; any other sort value leaves both
		// toggles untouched.
		switch ( sortType )
		{
			case SortType.Default :
			case SortType.CreateTime :
				haveBtn.isOn = ( true );
				currentTab = haveBtn;
				break;
			
			case SortType.Point :
				jpBtn.isOn = ( true );
				currentTab = jpBtn;
				break;
			
			
		}
	}

	private void BtnEventRegister()
	{
		haveBtn.onValueChanged.AddListener( HaveBtnClick );
		jpBtn.onValueChanged.AddListener( JpBtnClick );
		effectToggle.onValueChanged.AddListener( EffectToggleClick );
		bgToggle.onValueChanged.AddListener( BgToggleClick );
		logoToggle.onValueChanged.AddListener( LogoToggleClick );
		leftArrow.onClick.AddListener( LeftArrowClicked );
		rightArrow.onClick.AddListener( RightArrowClicked );
	}

	private void EffectToggleClick( bool valueChanged )
	{
		// False arrives when a toggle switches off, and the second test skips the toggle already
		// active, so only a real switch rebuilds the grid.
		if ( !valueChanged || effectToggle == currentTab )
		{
			return;
		}
		itemType = ItemType.effect;
		// Needs jacketEdit, which SetData looks up, so SetData must run before any tab change.
		jacketEdit.itemType = itemType;
		currentTab = effectToggle;
		StartCoroutine( GenerateGrid() );
	}

	private void BgToggleClick( bool valueChanged )
	{
		if ( !valueChanged || bgToggle == currentTab )
		{
			return;
		}
		itemType = ItemType.background;
		jacketEdit.itemType = itemType;
		currentTab = bgToggle;
		StartCoroutine( GenerateGrid() );
	}

	private void LogoToggleClick( bool valueChanged )
	{
		if ( !valueChanged || logoToggle == currentTab )
		{
			return;
		}
		itemType = ItemType.logo;
		jacketEdit.itemType = itemType;
		currentTab = logoToggle;
		StartCoroutine( GenerateGrid() );
	}

	private void HaveBtnClick( bool valueChanged )
	{
		if ( !valueChanged || haveBtn == currentTab )
		{
			return;
		}
		currentTab = haveBtn;
		DestoryObjects();
		sortType = SortType.CreateTime;
		jacketEdit.sortType = sortType;
		// GenerateGrid refetches and sorts again by the new sortType, so the field decides the
		// final order.
		playerItemList = SortPlayerItemList.SortPlayerItem( playerItemList , sortType );
		StartCoroutine( GenerateGrid() );
	}

	private void JpBtnClick( bool valueChanged )
	{
		if ( !valueChanged || jpBtn == currentTab )
		{
			return;
		}
		currentTab = jpBtn;
		DestoryObjects();
		sortType = SortType.Point;
		jacketEdit.sortType = sortType;
		playerItemList = SortPlayerItemList.SortPlayerItem( playerItemList , sortType );
		StartCoroutine( GenerateGrid() );
	}

	private IEnumerator GenerateGrid()
	{
		// Rebuilt from local player data on every call, so items removed in UpdateCallBack and the
		// new type or sort are reflected.
		this.playerItemList = SortPlayerItemList.SortPlayerItem( BELLocalPlayerData.GetBELPlayerItemWrapperListByType( ( int ) itemType , 0 ) , sortType );
		SetArrowBtn( playerItemList.Count , itemWidth , itemSpace , 3 );
		// The grid may carry either controller or both, and each one present receives the same
		// sorted list.
		ItemControllerCardPage itemControllerCardPage = this.grid.GetComponent<ItemControllerCardPage>();
		if ( itemControllerCardPage != null )
		{
			itemControllerCardPage.SetData( this , playerItemList , jacketInUsingList , null , currentCharacterGroup );
		}
		InfiniteScrollDoubleRow infiniteScrollDoubleRow = grid.GetComponent<InfiniteScrollDoubleRow>();
		if ( infiniteScrollDoubleRow != null )
		{
			infiniteScrollDoubleRow.SetData( playerItemList );
		}
		yield return 1;
	}

	/// <summary>
	/// Toggles a thumb's selection; the group keeps one serial per item type in its matching field,
	/// mirrored in jacketInUsingList.
	/// </summary>
	public void JacketMakingThumbClick( JacketMakingThumb1 jacketMakingThumb1 )
	{
		BELPlayerItem playerItem = jacketMakingThumb1.playerItem;
		ItemType itemType = ( ItemType ) playerItem.item_type;
		GameObject invalid = null;
		GameObject unused = null;
		// canCancle marks a thumb that is currently selected, so clicking it clears that slot.
		if ( jacketMakingThumb1.canCancle )
		{
			switch ( itemType )
			{
				case ItemType.background :
					currentCharacterGroup.bgSerialNum = ( 0 );
					currentCharacterGroup.backgroundJacketMaterial = ( null );
					break;
				
				case ItemType.effect :
					currentCharacterGroup.effectSerialNum = ( 0 );
					currentCharacterGroup.effectJacketMaterial = ( null );
					break;
				
				case ItemType.logo :
					currentCharacterGroup.logoSerailNum = ( 0 );
					currentCharacterGroup.logoJacketMaterial = ( null );
					break;
				
				
			}
			jacketInUsingList.Remove( playerItem.serialNum );
			// The thumb is looked up in the grid by name and must exist there, since gameObject is
			// read without a null check.
			unused = grid.transform.Find( "jacketMakingThumb_" + playerItem.serialNum ).gameObject;
			jacketMakingThumb1.canCancle = ( false );
			unused.GetComponent<JacketMakingThumb1>().SetData( playerItem , jacketInUsingList , null , currentCharacterGroup , null );
		}
		else
		{
			// Serial that held the slot before this click, or 0 when the slot was empty.
			int serialNum = 0;
			switch ( itemType )
			{
				case ItemType.background :
					serialNum = currentCharacterGroup.bgSerialNum;
					// The old thumb is only fetched when the slot is non-zero and that thumb is on
					// the grid.
					if ( currentCharacterGroup.bgSerialNum != 0 && grid.transform.Find( "jacketMakingThumb_" + currentCharacterGroup.bgSerialNum ) != null )
					{
						invalid = grid.transform.Find( "jacketMakingThumb_" + currentCharacterGroup.bgSerialNum ).gameObject;
					}
					currentCharacterGroup.bgSerialNum = ( playerItem.serialNum );
					break;
				
				case ItemType.effect :
					serialNum = currentCharacterGroup.effectSerialNum;
					if ( currentCharacterGroup.effectSerialNum != 0 && grid.transform.Find( "jacketMakingThumb_" + currentCharacterGroup.effectSerialNum ) != null )
					{
						invalid = grid.transform.Find( "jacketMakingThumb_" + currentCharacterGroup.effectSerialNum ).gameObject;
					}
					currentCharacterGroup.effectSerialNum = ( playerItem.serialNum );
					break;
				
				case ItemType.logo :
					serialNum = currentCharacterGroup.logoSerailNum;
					if ( currentCharacterGroup.logoSerailNum != 0 && grid.transform.Find( "jacketMakingThumb_" + currentCharacterGroup.logoSerailNum ) != null )
					{
						invalid = grid.transform.Find( "jacketMakingThumb_" + currentCharacterGroup.logoSerailNum ).gameObject;
					}
					currentCharacterGroup.logoSerailNum = ( playerItem.serialNum );
					break;
				
				
			}
			jacketMakingThumb1.canCancle = ( true );
			jacketInUsingList.Add( playerItem.serialNum );
			jacketMakingThumb1.SetData( playerItem , jacketInUsingList , null , currentCharacterGroup , null );
			// Example: the background slot holds 12 and item 30 is clicked; 30 is added, then
			// thumb 12 is deselected and 12 removed, leaving 30 as the background in use.
			if ( null != invalid )
			{
				JacketMakingThumb1 jacketMakingThumb = invalid.GetComponent<JacketMakingThumb1>();
				jacketMakingThumb.canCancle = ( false );
				jacketInUsingList.Remove( jacketMakingThumb.playerItem.serialNum );
				jacketMakingThumb.SetData( jacketMakingThumb.playerItem , jacketInUsingList , null , currentCharacterGroup , null );
			}
			else
			{
				// With no old thumb on the grid, the old serial is still removed; for an empty
				// slot this removes 0.
				jacketInUsingList.Remove( serialNum );
			}
		}
	}

	public void JacketMakingThumbPress( JacketMakingThumb1 jacketMakingThumb1 )
	{
		string title = LanguageJP.JACKET_SELL_TITLE;
		string prefab = "Game/Main/Jacket/Prefab/JacketSellPopup";
		GameObject go = PopupDlgController.Popup( title , prefab , new List<ConfirmButton>
		{
			new ConfirmButton( ConfirmButtonType.NoBtn , LanguageJP.CLOSE_BTN )
		} );
		JacketSellPopup jacketSellPopup = go.GetComponentInChildren<JacketSellPopup>();
		BELPlayerItem playerItem = jacketMakingThumb1.playerItem;
		bool sellCheck = true;
		// Items assigned now or before editing began are marked as not sellable.
		if ( jacketInUsingList.Contains( playerItem.serialNum ) || jacketInUsingOriginList.Contains( playerItem.serialNum ) )
		{
			sellCheck = false;
		}
		jacketSellPopup.SetData( jacketMakingThumb1.playerItem , sellCheck );
		jacketSellPopup.jacketSellClick = new JacketSellPopup.JacketSellDelegate( this.JacketSellClick );
	}

	private void JacketSellClick( BELPlayerItem playerItem )
	{
		// The confirm dialog is created under the UI container, and its confirm leads to
		// JacketSellConfirm.
		GameObject go = GameObjectFactory.Create( "Game/Main/Jacket/Prefab/JacketSaveDlg" , SceneConstant.UIContainer.transform );
		JacketSaveConfirm jacketSaveConfirm = go.GetComponent<JacketSaveConfirm>();
		jacketSaveConfirm.SetData( playerItem );
		jacketSaveConfirm.JacketSellConfirm = new JacketSaveConfirm.JacketSellConfirmDelegate( JacketSellConfirm );
	}

	private void JacketSellConfirm( BELPlayerItem playerItem )
	{
		// Read before the sale starts so the callback can compare it with the money afterwards.
		beforeMoney = PlayerDataGetter.GetPlayer().money;
		// Each sale adds a new logic component to this object; launch is set last, after the item,
		// count of one and both callbacks are in place.
		BELJacketMaterialSellLogic belJacketMaterialSellLogic = gameObject.AddComponent<BELJacketMaterialSellLogic>();
		belJacketMaterialSellLogic.playerItem = playerItem;
		belJacketMaterialSellLogic.num = 1;
		belJacketMaterialSellLogic.functionDel = JacketMaterialSellCallBack;
		belJacketMaterialSellLogic.UpdateCallBack = UpdateCallBack;
		belJacketMaterialSellLogic.launch = true;
	}

	private void JacketMaterialSellCallBack( bool success , object obj )
	{
		int afterMoney = PlayerDataGetter.GetPlayer().money;
		string text = string.Format( LanguageJP.JACKET_SELL_COMPLETE , StringUtils.NumberFormat( beforeMoney ) , StringUtils.NumberFormat( afterMoney ) );
		// Both dialogs are found by their path under UIContainer and destroyed before the result
		// popup opens.
		UnityEngine.Object.Destroy( GameObject.Find( "UIContainer/ConfirmDlg" ) );
		UnityEngine.Object.Destroy( GameObject.Find( "UIContainer/JacketSaveDlg" ) );
		string title = LanguageJP.JACKET_SELL_COMPLETE_TITLE;
		string prefab = "Game/Main/Jacket/Prefab/JacketSellCompletePopup";
		GameObject gameObject = PopupDlgController.Popup( title , prefab , new List<ConfirmButton>
		{
			new ConfirmButton( ConfirmButtonType.YesBtn , LanguageJP.OK_BTN )
		} );
		JacketSellCompletePopup componentInChildren = gameObject.GetComponentInChildren<JacketSellCompletePopup>();
		componentInChildren.SetText( text );
	}

	private void UpdateCallBack( BELPlayerItem playerItem )
	{
		// Removed from the global list as well, so the refetch in GenerateGrid no longer returns
		// the sold item.
		BELLocalPlayerData.serialBELPlayerItemList.Remove( playerItem );
		playerItemList.Remove( playerItem );
		package.text = string.Format( LanguageJP.JACKET_PACKAGE_SPACE , JacketCharacterData.PackageSpace() , PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num );
		StartCoroutine( GenerateGrid() );
	}

	private void DestoryObjects()
	{
		// Destroys each tracked object; Unity's Destroy takes effect at the end of the frame.
		foreach ( GameObject destroyObject in destroyObjects )
		{
			UnityEngine.Object.Destroy( destroyObject );
		}
	}

}
}
