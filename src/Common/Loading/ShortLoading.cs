/*
 * Animates a small loading indicator. On start the item slides to anchor (-10, -10) over 0.25
 * seconds, the star turns every frame, and FadeOut fades the group over the same 0.25 seconds
 * before destroying the object.
 */
using DG.Tweening;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Loading;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Util;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Common.Loading
{
	public class ShortLoading : MonoBehaviour
	{
		private const float DURATION = 0.25f;
		public GameObject star;
		public GameObject item;
		public CanvasGroup canvasGroup;
		private void Start()
		{
			item.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-10f, -10f), ShortLoading.DURATION, false);
		}
		private void Update()
		{
			// The turn is 5 degrees clockwise per frame rather than per second, so its speed
			// follows the frame rate: 300 degrees per second at 60 frames.
			this.star.transform.Rotate(new Vector3(0f, 0f, -5f));
		}
		private void OnCompleteHandler()
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		public void FadeOut()
		{
			this.canvasGroup.DOFade(0f, ShortLoading.DURATION).OnComplete(new TweenCallback(this.DestroyLoadingUIHandler));
		}
		private void DestroyLoadingUIHandler()
		{
			if (base.gameObject != null)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
