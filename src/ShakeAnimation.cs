/*
 * Shakes the image's rect position for 100 seconds with strength 20.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShakeAnimation : MonoBehaviour {

    public Image image;
	public void Shake () {
        image.rectTransform.DOShakePosition(100, 20, 100, 360, false);
	}
}
