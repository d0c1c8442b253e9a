/*
 * Loops a squash-and-stretch effect on its own object by chaining two DOTween scale tweens through
 * their completion callbacks. With the default intervals, one cycle lasts 0.6 s. Start begins the
 * loop as soon as the component is active.
 */
using Game.Common.ConstDef;
using Game.Common.Data;
using Game.Common.Factory;
using UnityEngine;
using DG.Tweening;

namespace Game.Main.Shop {
	public class FlickerAnimation : MonoBehaviour
	{
		private GameObject target;

		public Vector3 scale1 = new Vector3(0.8f,1.3f,1f);
		public Vector3 scale2 = new Vector3(1.2f,0.9f,1f);
		public float interval1 = 0.3f;
		public float interval2 = 0.3f;

		public bool play = false;

		void Start () {
			StartPlay();
		}

		public void StartPlay(){
			target = gameObject;
			play = true;
			StartAnimation();
		}

		/// <summary>
		/// Only clears the flag. The tween in flight, and the scale2 tween after it, still finish
		/// before StartAnimation sees play as false.
		/// </summary>
		public void StopPlay(){
			play = false;
		}

		public void StartAnimation(){
			if(play){
				target.transform.DOScale(scale1, interval1).OnComplete(TweenComplete);
			}
		}

		public void TweenComplete(){
			target.transform.DOScale(scale2, interval2).OnComplete(StartAnimation);
		}
	}
}
