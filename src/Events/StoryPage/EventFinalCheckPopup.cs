/*
 * A confirmation popup tied to a jacket check thumb. SetData fills the texts, keeps the thumb and
 * registers both buttons. Close makes the thumb clickable again and destroys the popup. Confirm
 * only passes the popup's GameObject to ConfirmEvent, which decides what happens to it.
 */
using Game.Common.Language;
using Game.Main.Jacket;
using Game.Main.StoryPage;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.StoryPage {
	public class EventFinalCheckPopup : MonoBehaviour {
		
		#region Public Members

		public Button closeBtn;
		public Button confirmBtn;
		public Text Content;
		public Text confirmTxt;
		public Text TitleTxt;
		/// <summary>
		/// If unset, the confirm button does nothing and the popup stays open.
		/// </summary>
		public ConfirmDelegate ConfirmEvent;
		private JacketCheckMaterialThumb jacketCheckThumb;
		#endregion

		#region MonoBehaviour

		// Use this for initialization
		void Start() {

		}
		#endregion

		#region Public Methods
		public delegate void ConfirmDelegate(GameObject popup);

		public void SetData(string Title, string Contents, string ConfirmTxt, JacketCheckMaterialThumb jacketCheckThumb) {
			TitleTxt.text = Title;
			Content.text = Contents;
			confirmTxt.text = ConfirmTxt;
			this.jacketCheckThumb = jacketCheckThumb;
			// Adds the listeners on every call, so calling SetData twice doubles the handlers.
			BtnEventRegister();
		}

		private void BtnEventRegister() {
			closeBtn.onClick.AddListener(Close);
			confirmBtn.onClick.AddListener(Confirm);
		}

		private void Close() {
			// Relies on SetData having stored the thumb before the close button is pressed.
			this.jacketCheckThumb.canClick = true;
			Destroy(this.gameObject);
		}

		private void Confirm() {
			if (ConfirmEvent != null) {
				ConfirmEvent(this.gameObject);
			}
		}
		#endregion
	}
}
