/*
 * Confirmation dialog for deleting one present. SetData stores the present id and item and shows
 * the item's name. Confirm plays a tap sound, destroys the dialog and passes the stored id and
 * item to delPresentClick; close plays a cancel sound and only destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

using Game.Api.Model.PlayerSignIn;
using Game.Common.Sound;
using Game.Common.Language;

namespace Game.Main.Present
{
    public class DelPresentConfirm : MonoBehaviour
    {
		
		public Text titleText;
		public Text descriptionText;
		public Text delPresentName;
		public Button confirmBtn;
		public Button closeBtn;

        [HideInInspector]
        public int presentID;
        [HideInInspector]
        public MessageBox messageBoxItem;

		public ButtonClick delPresentClick;
		
		void Start () 
		{
			SetStaticText();
			confirmBtn.onClick.AddListener(DelPresentClick);
			closeBtn.onClick.AddListener(CloseBtnClick);
		}
		
		private void SetStaticText ()
		{
			titleText.text = LanguageJP.PRESENT_DELPRESENTCONFIRM_TITLETEXT;
			descriptionText.text = LanguageJP.PRESENT_DELPRESENTCONFIRM_DESCRIPTION;
			confirmBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_DELPRESENTCONFIRM_CONFIRMDELBTNTEXT;
			closeBtn.GetComponentInChildren<Text>().text = LanguageJP.NO_BTN;
		}

        /// <summary>
        /// Sets only the name text, so it can be called before or after Start.
        /// </summary>
        public void SetData(int ID, MessageBox Item)
        {
            presentID = ID;
            messageBoxItem = Item;
            delPresentName.text = messageBoxItem.name;
		}
		
		/// <summary>
		/// Unity defers Destroy to the end of the frame, so the delegate below still runs and can
		/// read the stored fields. A null delegate is skipped.
		/// </summary>
		private void DelPresentClick()
		{
			SoundControll.getInstance().CreateSound("tap", "sound", null);
			Destroy(gameObject);
			if(delPresentClick != null)
				delPresentClick(presentID, messageBoxItem);
		}
		
		private void CloseBtnClick()
		{
			SoundControll.getInstance().CreateSound("cancel", "sound", null);
			Destroy(gameObject);
		}
		
		void Update () 
		{
			
		}

		void OnDestroy()
		{
			confirmBtn.onClick.RemoveListener (DelPresentClick);
			closeBtn.onClick.RemoveListener (CloseBtnClick);
		}
				

		/// <summary>
		/// Callback signature for the delete confirmation, receiving the stored present id and
		/// item.
		/// </summary>
		public delegate void ButtonClick (int presentID,MessageBox messageBoxItem);


		
    }
}
