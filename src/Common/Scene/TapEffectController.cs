/*
 * Spawns a tap effect at the mouse position on each left-button press, except while the currently
 * selected UI object is the mask.
 */
using UnityEngine;
using Game.Common.Factory;
using UnityEngine.EventSystems;

namespace Game.Common.Scene
{
	public class TapEffectController : MonoBehaviour
	{
		void Update ()
		{
			if (Input.GetMouseButtonDown (0) && EventSystem.current.currentSelectedGameObject != SceneConstant.mask) {
				// Scales screen coordinates to a reference width of 1136. On a 2272-wide screen p
				// is 2, so pointer x 1000 places the effect at 500.
				float p = (float)Screen.width / (float)1136;
				// Instantiate Effect
				GameObjectFactory.Instantiate ("Game/Common/Prefab/TapEffect", new Vector3 (Input.mousePosition.x / p, Input.mousePosition.y / p, -100), Vector3.one, SceneConstant.tapEffectContainer.transform);
			}
		}
	}
}
