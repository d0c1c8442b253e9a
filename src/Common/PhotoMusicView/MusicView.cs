/*
 * Shows a tappable album thumbnail that plays a music track and fades out when tapped.
 * MusicView.SetData creates the thumbnail prefab as its child, has an AssetBundleSpriteSetter put
 * the album-bundle image into the thumbnail's image, and hands over the music name. The
 * thumbnail's Start runs after SetData has returned, so it sees that name and plays it from the
 * music bundle. A tap fades the thumbnail and then removes it together with its MusicView parent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game.Common.Assetbundle;
using Game.Common.Delegate;
using Game.Common.Api;
using Game.Common.Api.Model;
using Game.Common.Factory;
using Game.Util;
using Game.Common.Language;
using Game.Common.Scene;
using Game.Common.View;
using Game.Common.Sound;

namespace Game.Common.PhotoMusicView
{
	public class MusicView : MonoBehaviour 
	{
		public void SetData (string image_resource_name, string music_resource_name) 
		{
			GameObject goMusicViewThumb = GameObjectFactory.Create ("Game/Common/Prefab/MusicViewThumb", this.transform);
			MusicViewThumb musicViewThumb = goMusicViewThumb.GetComponent <MusicViewThumb> ();
			this.gameObject.AddComponent <AssetBundleSpriteSetter> ().CreateSprite (AssetBundleName.album.ToString (), image_resource_name, musicViewThumb.viewThumbImage);
			musicViewThumb.musicResourceName = music_resource_name;
		}
	}

	public class MusicViewThumb : PhotoMusicViewThumb 
	{
		public Equalizer equalizer;
		public string musicResourceName;
		private const float DURATION = 0.5f;

		private void Start () 
		{
			this.viewThumbButton.onClick.AddListener (ViewThumbButtonOnClickHandler);
            SoundControll.getInstance ().CreateSound (this.musicResourceName, AssetBundleName.music.ToString (), null);
			this.gameObject.transform.localScale = new Vector3 (1.016f, 1.016f, 1.016f);
		}

		private void OnDestroy () 
		{
			this.viewThumbButton.onClick.RemoveListener (ViewThumbButtonOnClickHandler);
		}

		private void ViewThumbButtonOnClickHandler () 
		{
			this.canvasGroup.DOFade (0.0f, DURATION).OnComplete (FadeCompleteHandler);
			if (null != this.equalizer && null != this.equalizer.gameObject) {
				Destroy (this.equalizer.gameObject);
			}
		}

		private void FadeCompleteHandler () 
		{
			Destroy (this.gameObject);
			// The parent is the MusicView object this thumbnail was created under, so one tap
			// removes the whole view.
			Destroy (this.gameObject.transform.parent.gameObject);
            SoundControll.getInstance ().CreateSound ("album", "sound", null);
		}
	}

}
