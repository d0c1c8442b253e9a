/*
 * Makes three ranking icons hop one after another in an endless loop with DOTween. In each hop the
 * icon rises to (0, 15) over 0.2 s with OutBack easing, then falls back to zero over 0.1 s. The
 * fall is delayed so that it starts when the rise ends, and its completion starts the next icon,
 * from 1 to 2 to 3 and back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game.Main.Ranking
{
	public class IconRankingAnima : MonoBehaviour
	{
		public Image rankingIcon_1;
		public Image rankingIcon_2;
		public Image rankingIcon_3;

		Vector3 anchorFromPos = Vector3.zero;
		Vector3 anchorToPos = new Vector3(0f, 15f, 0f);

		float duringTime = 0.2f;
		float duringTime2 = 0.1f;

		void Start()
		{
			Image1Jump();
		}


		void Image1Jump()
		{
			// The 0.4 s and 0.6 s delays add a 0.4 s rest before icon 1, so one full cycle lasts
			// 0.7 + 0.3 + 0.3 = 1.3 s.
			rankingIcon_1.GetComponent<RectTransform>().DOAnchorPos(anchorToPos, duringTime).SetDelay(duringTime * 2).SetEase(Ease.OutBack);
			rankingIcon_1.GetComponent<RectTransform>().DOAnchorPos(anchorFromPos, duringTime2).SetDelay(duringTime * 3).OnComplete(Image2Jump);
		}

		void Image2Jump()
		{
			rankingIcon_2.GetComponent<RectTransform>().DOAnchorPos(anchorToPos, duringTime).SetEase(Ease.OutBack);
			rankingIcon_2.GetComponent<RectTransform>().DOAnchorPos(anchorFromPos, duringTime2).SetDelay(duringTime).OnComplete(Image3Jump);
		}

		void Image3Jump()
		{
			rankingIcon_3.GetComponent<RectTransform>().DOAnchorPos(anchorToPos, duringTime).SetEase(Ease.OutBack);
			rankingIcon_3.GetComponent<RectTransform>().DOAnchorPos(anchorFromPos, duringTime2).SetDelay(duringTime).OnComplete(Image1Jump);
		}
	}
}
