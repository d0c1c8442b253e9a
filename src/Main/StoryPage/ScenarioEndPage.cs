/*
 * Scenario-end page that ignores taps for its first 0.5 s and then sends the player to MyPage. If
 * the secret tutorial has ended, the first permitted tap opens the chapter bonus dialog and only
 * pushes MyPage onto the view stack. Any other permitted tap builds MyPage directly and destroys
 * this page after 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.View;
using Game.Tutorial;


namespace Game.Main.StoryPage
{
    public class ScenarioEndPage : MonoBehaviour, IPointerClickHandler
    {

        public delegate void CloseHandlerDelegate();

        public CloseHandlerDelegate closeHandler;
        public bool isFirstClick = true;
        private bool canClick = false;
        void Start()
        {
            GameObjectFactory.Create(gameObject.transform);
            StartCoroutine(LetCanClick());
        }
        /// <summary>
        /// canClick stays false until this coroutine's 0.5 s wait ends, so OnPointerClick returns
        /// early before then.
        /// </summary>
        IEnumerator LetCanClick()
        {
            yield return new WaitForSeconds(0.5f);
            canClick = true;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!canClick)
                return;
            if (isFirstClick && TutorialController.getInstance().secretTutorialIsEnd)
            {
                GameObject chapterBonusItem = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/ChapterBonusItemDlg", SceneConstant.UIContainer.transform);
                ChapterBonusItemDlg chapter = chapterBonusItem.GetComponent<ChapterBonusItemDlg>();
                chapter.SetScenarioResetData();
                isFirstClick = false;
                ViewStackController.GetInstance().Push("Game/Main/MyPage/Prefab/MyPage");
                return;
            }
            StackViewFactory.Create("Game/Main/MyPage/Prefab/MyPage", SceneConstant.sceneContainer.pageContainer, false);
            Destroy(gameObject, 0.5f);
        }
    }
}
