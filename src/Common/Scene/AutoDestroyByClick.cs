/*
 * Destroys its GameObject as soon as a pointer click reaches it through the UI event system.
 */
using Game.Common.Delegate;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Common.Scene
{
	public class AutoDestroyByClick : MonoBehaviour,IPointerClickHandler
	{
		public void OnPointerClick (PointerEventData eventData)
		{
			Destroy (this.gameObject);
		}
	}
}
