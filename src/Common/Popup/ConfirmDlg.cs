/*
 * Dialog variant of ConfirmObject with a title, text or custom content, and a close button. Show
 * first asks any open WebViewDlg under the UI container to run its before-close handler. It then
 * lays out the buttons at 180x62, widening the spacing to 20 when there are more than two.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Assetbundle;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Scene;
using Game.Common.Sound;

namespace Game.Common.Popup
{
	public class ConfirmDlg : ConfirmObject 
	{
		public Text title;
		public GameObject prefab;
		public Text textField;
		public Image bg;
		public Transform content;

		public override void Show () 
		{
			Transform webViewDlg = SceneConstant.UIContainer.transform.FindChild ("WebViewDlg");
			if (null != webViewDlg) {
				WebViewDlg wvd = webViewDlg.GetComponent <WebViewDlg> ();
				wvd.BeforeCloseClickedHandler();
			}
			if (null != this.confirmButtonList) {
				if(this.confirmButtonList.Count > 2){
					this.container.spacing = 20.0f;
				}
				this.CreateButtons (new Vector2 (180.0f, 62.0f));
			}else{
				Debuger.Log("no buttons");
			}
		}
		public void CloseBtnClick(){
			SoundControll.getInstance ().CreateSound ("cancel", AssetBundleName.sound.ToString(), null);
			Destroy (gameObject);
		}
	}


}
