/*
 * Dialog that shows a web page through a WebViewController and closes from its close button.
 * OpenUrl must run before a close, because closing calls Close on the controller that OpenUrl
 * creates. A close runs these steps in order: BeforeCloseHandler, closing the web view, destroying
 * this dialog, then CloseHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.WebView;
using Game.Common.CommonConstants;
using Game.Common.Api.Model;

namespace Game.Common.Popup
{
	public class WebViewDlg : MonoBehaviour
	{
		public delegate void BeforeCloseHandlerDeletgate ();

		public delegate void CloseHandlerDelegate ();

		public BeforeCloseHandlerDeletgate BeforeCloseHandler;

		public CloseHandlerDelegate CloseHandler;

		public Button closeBtn;
		public Text titleText;
		public int NewsInfoId { get; set; }

		private WebViewController webViewController;

		void Start ()
		{
			closeBtn.onClick.AddListener (BeforeCloseClickedHandler);
		}
		
		/// <summary>
		/// Urls passed to OpenUrl are appended to this base. For example, "news/1" becomes the
		/// server address plus "/webview/news/1".
		/// </summary>
		string webViewMainUrlStr = Game.Common.Net.ServiceConfig.COMMON_SERVER_IP_ADDRESS + "/webview/";

		/**
		 * Open the WebViewDlg with the URL of corresponding Web Page
		 */
		public void OpenUrl (string url, string title = "")
		{
			titleText.text = title;

			webViewController = new WebViewController ();
			// NewsInfoId is copied at this point, so it must be set before OpenUrl is called.
			webViewController.newInfoId = NewsInfoId;
			webViewController.Open (webViewMainUrlStr + url, this.gameObject);
		}

		private void OnDestroy ()
		{
			closeBtn.onClick.RemoveListener (BeforeCloseClickedHandler);
		}

		public void BeforeCloseClickedHandler ()
		{
			if (BeforeCloseHandler != null) {
				BeforeCloseHandler ();
			}
			webViewController.Close ();
			Destroy (this.gameObject);
			if (CloseHandler != null) {
				CloseHandler ();
			}
		}
	}
}
