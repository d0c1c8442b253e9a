/*
 * Makes four result icons hop one after another in an endless loop, 1 to 2 to 3 to 4 and back to
 * 1. Each hop is a 0.2 s OutBack rise to (0, 15) followed by a 0.1 s fall to zero, and the fall's
 * completion starts the next icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game.Main.Ranking
{
	public class IconRankingResultAnima : MonoBehaviour
	{
		public Image rankingIconResult_1;
		public Image rankingIconResult_2;
		public Image rankingIconResult_3;
		public Image rankingIconResult_4;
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
			// Both tweens start at once, and their 0.4 s and 0.6 s delays make the fall begin as
			// the rise ends, after a 0.4 s rest; one full cycle takes 0.7 + 3 × 0.3 = 1.6 s.
			rankingIconResult_1.GetComponent<RectTransform>().DOAnchorPos(anchorToPos, duringTime).SetDelay(duringTime * 2).SetEase(Ease.OutBack);
			rankingIconResult_1.GetComponent<RectTransform>().DOAnchorPos(anchorFromPos, duringTime2).SetDelay(duringTime * 3).OnComplete(Image2Jump);
		}

		void Image2Jump()
		{
			rankingIconResult_2.GetComponent<RectTransform>().DOAnchorPos(anchorToPos, duringTime).SetEase(Ease.OutBack);
			rankingIconResult_2.GetComponent<RectTransform>().DOAnchorPos(anchorFromPos, duringTime2).SetDelay(duringTime).OnComplete(Image3Jump);
		}

		void Image3Jump()
		{
			rankingIconResult_3.GetComponent<RectTransform>().DOAnchorPos(anchorToPos, duringTime).SetEase(Ease.OutBack);
			rankingIconResult_3.GetComponent<RectTransform>().DOAnchorPos(anchorFromPos, duringTime2).SetDelay(duringTime).OnComplete(Image4Jump);
		}

		void Image4Jump()
		{
			rankingIconResult_4.GetComponent<RectTransform>().DOAnchorPos(anchorToPos, duringTime).SetEase(Ease.OutBack);
			rankingIconResult_4.GetComponent<RectTransform>().DOAnchorPos(anchorFromPos, duringTime2).SetDelay(duringTime).OnComplete(Image1Jump);
		}
	}
}
