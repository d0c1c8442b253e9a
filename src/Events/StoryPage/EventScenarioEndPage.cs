/*
 * Tapping anywhere on this scenario end page returns to the event my page, and enabling the page
 * hides the shared header when one exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Common.GlobalData;

namespace Game.Events.StoryPage
{
	public class EventScenarioEndPage : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            StackViewFactory.Create("Game/Events/MyPage/Prefab/EventMyPage",
                SceneConstant.sceneContainer.pageContainer, false);

        }

        void OnEnable()
        {
            // The header may be absent, so it is checked before it is hidden.
            if (SceneConstant.sceneContainer.header != null)
            {
                SceneConstant.sceneContainer.header.Hide();
            }
        }
    }
}
