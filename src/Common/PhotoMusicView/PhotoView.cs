/*
 * Stacks a thumbnail for each photo of a CG photo view, plays its voice clip a second later, and
 * removes itself once every thumbnail has been tapped away. SetData builds the thumbnails. Each
 * PhotoViewThumb needs two taps: the first fades subCanvasGroup and the second fades the whole
 * thumbnail. After the second fade the thumbnail reports to this view through SendMessageUpwards,
 * and CheckPhotoViewThumbListCount drops it from the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Factory;
using Game.Common.Delegate;
using UnityEngine.UI;
using DG.Tweening;
using Game.Common.View;
using Game.Common.Scene;
using Game.Common.Sound;

namespace Game.Common.PhotoMusicView
{
	public class PhotoView : MonoBehaviour 
	{
		private List<PhotoData> photoDataList;
		private List<GameObject> photoViewThumbGameObjectList;
		private string voiceResourceName;

		public void SetData (BELCGPhotoView cgPhotoView) 
		{
			// Reverse works in place on the caller's list, which is also the list kept here. Later
			// children of a UI parent draw on top, so the first photo in the original order ends
			// up topmost.
			cgPhotoView.photoViewList.Reverse ();
			this.photoDataList = cgPhotoView.photoViewList;
			this.voiceResourceName = cgPhotoView.voiceName;
			this.photoViewThumbGameObjectList = new List <GameObject> ();

			foreach (PhotoData photoData in this.photoDataList) {

				GameObject gameObject = GameObjectFactory.Create ("Game/Common/Prefab/PhotoViewThumb", this.transform);
				PhotoViewThumb photoViewThumb = gameObject.GetComponent <PhotoViewThumb> ();
				this.gameObject.AddComponent <AssetBundleSpriteSetter> ().CreateSprite (AssetBundleName.album.ToString (), photoData.image_resource_name, photoViewThumb.viewThumbImage);
				photoViewThumb.text = photoData.lines;
				if (!string.IsNullOrEmpty (this.voiceResourceName)) {
					 photoViewThumb.voice.gameObject.SetActive (true);
				}

				this.photoViewThumbGameObjectList.Add (gameObject);
			}

			Invoke ("StartToPlayVoice", 1.0f);
		}

		private void StartToPlayVoice () 
		{
			SoundControll.getInstance ().CreateSound (voiceResourceName, AssetBundleName.sound.ToString (), null);
		}

		public void CheckPhotoViewThumbListCount (GameObject photoViewThumbGameObject) 
		{
			this.photoViewThumbGameObjectList.Remove (photoViewThumbGameObject);
			// The view destroys itself only when the last tracked thumbnail reports; passing an
			// object that is not in the list just leaves the list unchanged.
			if (this.photoViewThumbGameObjectList.Count <= 0) {
				Destroy (this.gameObject);
	        }
		}
	}

	public class PhotoViewThumb : PhotoMusicViewThumb 
	{
		public Text textField;
		private const float DURATION = 0.5f;
		public string text;
		public string voiceResourceName;
		public Image voice;
		public int clickCount;

		private void Start () 
		{
			this.viewThumbButton.onClick.AddListener (ViewThumbButtonOnClickHandler);
			this.textField.text = this.text;
		}

		private void OnDestroy () 
		{
			this.viewThumbButton.onClick.RemoveListener (ViewThumbButtonOnClickHandler);
		}

		private void ViewThumbButtonOnClickHandler () 
		{
			// clickCount becomes 1 only when the first fade completes, so taps made during that
			// fade start another subCanvasGroup fade, not the closing one.
			if (this.clickCount == 0) {
                this.subCanvasGroup.DOFade (0.0f, DURATION).OnComplete (SubFadeCompleteHandler);

			} else if (this.clickCount == 1) {

				this.canvasGroup.DOFade (0.0f, DURATION).OnComplete (FadeCompleteHandler);
			}
		}

		private void SubFadeCompleteHandler () 
		{
			this.clickCount = 1;
		}

		private void FadeCompleteHandler () 
		{
			this.SendMessageUpwards ("CheckPhotoViewThumbListCount", this.gameObject, SendMessageOptions.DontRequireReceiver);
			SoundControll.getInstance ().CreateSound ("album", AssetBundleName.bgm.ToString (), null);
			Destroy (this.gameObject);
		}
	}

}
