/*
 * Base for popups built from a list of ConfirmButton descriptions. A caller assigns
 * confirmButtonList and then calls Show, which in the subclasses calls CreateButtons. Each created
 * ConfirmBtn routes its click to BtnOnClickHandler, which may close the popup, plays a yes or no
 * sound and runs the button's own callback.
 */
using System.Collections.Generic;
using Game.Common.Api.Model;
using Game.Common.Factory;
using Game.Common.Scene;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Language;
using Game.Common.Sound;
using Game.Common.View;
using Game.Common.Assetbundle;

namespace Game.Common.Popup
{
	public class ConfirmObject : MonoBehaviour
	{
		public HorizontalOrVerticalLayoutGroup container;
		public List<ConfirmButton> confirmButtonList;
		public Button CloseBtn;
		public virtual void Show ()
		{
		}

		public void ColsePanel()
		{
			Destroy (this.gameObject);
		}

		protected virtual void BtnOnClickHandler (GameObject go)
		{
			ConfirmBtn cBtn = go.GetComponent <ConfirmBtn> ();
			if (cBtn.isConfirmDlgAutoClose) {
				// Destroy takes effect at the end of the frame, so the sound and the callback
				// below still run after an auto-close.
				Destroy (gameObject);
			}
			switch (cBtn.confirmButtonType) {
			case ConfirmButtonType.YesBtn:
                    SoundControll.getInstance().CreateSound("enter");
				break;
			case ConfirmButtonType.NoBtn :
                    SoundControll.getInstance().CreateSound("cancel");
				break;
			default:
				break;
			}
			if (null != cBtn.voidDelegate) {
				cBtn.voidDelegate ();
			}
		}

		protected virtual void CreateButtons (Vector2 vector2)
		{
			foreach (ConfirmButton button in this.confirmButtonList) {
				// The prefab name is the enum name; for example, ConfirmButtonType.YesBtn loads
				// Game/Common/Prefab/YesBtn.
				string prefab = "Game/Common/Prefab/" + button.confirmButtonType.ToString ();
				GameObject gameObject = GameObjectFactory.Create (prefab, this.container.transform);
				LayoutElement layoutElement = gameObject.GetComponent <LayoutElement> ();
				layoutElement.preferredWidth = vector2.x;
				layoutElement.preferredHeight = vector2.y;

				ConfirmBtn confirmBtn = gameObject.GetComponent <ConfirmBtn> ();
				confirmBtn.text.text = button.buttonText;
				confirmBtn.confirmButtonType = button.confirmButtonType;
				confirmBtn.isConfirmDlgAutoClose = button.isConfirmDlgAutoClose;
				confirmBtn.voidDelegate = button.buttonOnClick;
				// Clicks reach BtnOnClickHandler through this delegate, while the caller's own
				// callback waits in voidDelegate.
				confirmBtn.gameObjectDelegate = BtnOnClickHandler;
				confirmBtn.button.interactable = button.isEnabled;
			}
		}
	}

}
