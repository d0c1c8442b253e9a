/*
 * Shows a texture as a centred sprite sized against a 1136-unit reference width, and unloads the
 * texture when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Sound;

namespace Game.Common.PhotoMusicView
{
	public class ScaleableFullScreenImage : MonoBehaviour 
	{
		public Texture2D texture2d;
		public Image image;
		public RectTransform rectTransform;
		
		private void Start () 
		{
			this.image.sprite = Sprite.Create (this.texture2d, new Rect (0, 0, this.texture2d.width, this.texture2d.height), Vector2.one * 0.5f);
		
			float aspectRatio = (float) this.texture2d.width / (float) this.texture2d.height;
			float aspect = (float) Screen.width / (float) Screen.height;
			// Example: a 1136x640 screen gives aspect 1.775 and height 640. A 2048x1024 texture is
			// then sized 1280x640 and a 1024x2048 one 1136x2272, while a square one falls to the
			// else branch as 1136x1136.
			float height = 1136 / aspect;

			if (this.texture2d.width > this.texture2d.height) {
				this.rectTransform.sizeDelta = new Vector2 (height * aspectRatio, height);
			} else {
				this.rectTransform.sizeDelta = new Vector2 (1136, 1136 / aspectRatio);
			}
		}

		private void OnDestroy () 
		{
			Resources.UnloadAsset (this.texture2d);
			Destroy (this.image);
		}
	}

}
