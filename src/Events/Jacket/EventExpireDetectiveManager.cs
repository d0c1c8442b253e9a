// The game's reaction to a reply saying the current event has expired: the event pages are torn down
// and the normal My Page is opened in their place.
using Game.Common.Factory;
using Game.Common.Scene;
using UnityEngine;

namespace Game.Events.Jacket
{
    public static class EventExpireDetectiveManager
    {
        public static void CreateMyPage()
        {
            EventInstance.GetInstance().isEvent = false;
            SceneConstant.sceneContainer.ShowOrHide(true);
            Transform pageContainer = SceneConstant.sceneContainer.pageContainer;
            // Destroy takes effect at the end of the frame, so the child count holds during the loop.
            for (int i = 0; i < pageContainer.childCount; i++)
            {
                UnityEngine.Object.Destroy(pageContainer.GetChild(i).gameObject);
            }
            StackViewFactory.Create("Game/Main/MyPage/Prefab/MyPage", pageContainer);
        }
    }
}
