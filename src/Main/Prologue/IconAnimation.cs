/*
 * Moves Icon back and forth endlessly with DOTween: it tweens the anchored position to
 * anchorFromPos, then to anchorToPos, each leg lasting during seconds, and each completion starts
 * the opposite leg.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Main.Prologue
{
	public class IconAnimation : MonoBehaviour
	{
		public RectTransform Icon;
		public float during = 1f;
		public Vector3 anchorToPos = Vector3.zero;
		public Vector3 anchorFromPos = Vector3.one;

		private Vector3 startPoint;

		private Tweener tween;

		private Tweener tween2;

		private void Start()
		{
			startPoint = Icon.localPosition;
			actionTo();
		}

		private void actionTo()
		{
			tween2 = Icon.DOAnchorPos(anchorFromPos, during).OnComplete(actionFrom);
		}

		private void actionFrom()
		{
			tween = Icon.DOAnchorPos(anchorToPos, during).OnComplete(actionTo);
		}
	}
}
