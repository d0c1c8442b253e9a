/*
 * Shared references for photo and music thumbnails: tap button, image, and the canvas groups their
 * click handlers fade.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Common.PhotoMusicView
{
	public class PhotoMusicViewThumb : MonoBehaviour 
	{
		public Button viewThumbButton;
		public Image viewThumbImage;
		public CanvasGroup canvasGroup;
		public CanvasGroup subCanvasGroup;
	}

}
