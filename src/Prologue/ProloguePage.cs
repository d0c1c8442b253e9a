/*
 * Page with a single prologue button whose click handler SetData chooses by PrologueType. The
 * step-one registration handler plays the opening scenario and, when it ends, replaces the page
 * with name entry. The group handler plays the same scenario from two labels, passes completion to
 * selectCharacterHandler, places a gacha background and closes the page.
 */
using Game.Common.Factory;
using Game.Common.Sound;
using Game.Scenario;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using static Game.Common.Delegate.DelegateConstant;
using Game.Common.GlobalData;
using Game.Common.Scene;
using Game.Common.Language;
using Game.Common.Assetbundle;

namespace Game.Prologue
{
    public class ProloguePage : MonoBehaviour
    {
        #region property
        public Button prologue;
        public VoidDelegate selectCharacterHandler;

        /// <summary>
        /// Set only for GroupPrologue; Start reads it to hide the header, so SetData must be called
        /// before Start.
        /// </summary>
        private PrologueType currentPrologueType;
        #endregion

        #region Override function
        private void Start()
        {
            GameObjectFactory.Create(gameObject.transform);
            if (currentPrologueType == PrologueType.GroupPrologue)
            {
                SceneConstant.sceneContainer.header.Hide();
            }
        }
        #endregion

        #region public function
        public void SetData(PrologueType type)
        {
            switch (type)
            {
                case PrologueType.RegisterStep1:
                    this.prologue.onClick.AddListener(RegisterStep1Prologue);
                    break;
                case PrologueType.RegisterStep2:
                    this.prologue.onClick.AddListener(RegisterStep2Prologue);
                    break;
                case PrologueType.RegisterStep3:
                    this.prologue.onClick.AddListener(RegisterStep3Prologue);
                    break;
                case PrologueType.GroupPrologue:
                    currentPrologueType = PrologueType.GroupPrologue;
                    this.prologue.onClick.AddListener(GroupPrologue);
                    break;
            }
        }
        #endregion

        #region private function
        private void RegisterStep1Prologue()
        {
            // Clears the sound and the backlog text and sets the loader checker's scenario status
            // to true; PlaySingle then runs ut_c00_prlg from the Start label, with
            // RegisterStep1PrologueComplete as its end callback.
            SoundPlayer.GetInstance().ClearSound();
            int messageSpeed = PlayerPrefs.GetInt("SPEED_VALUE", 50);
            int textDepth = PlayerPrefs.GetInt("DEPTH_VALUE", 100);
            ScenarioBacklog.ClearText();
            ScenarioLoaderChecker.GetInstance().SetScenarioStatus(true);
            ScenarioController.GetInstance().PlaySingle(
                1,
                "ut_c00_prlg",
                "Start",
                ScenarioEntrance.None,
                RegisterStep1PrologueComplete,
                false);
        }
        /// <summary>
        /// The destroy is deferred, so NameEntry is stacked in the same frame; isShowMenu is then
        /// set to true.
        /// </summary>
        private void RegisterStep1PrologueComplete()
        {
            Destroy(gameObject);
            StackViewFactory.Create("Game/Prologue/Prefab/NameEntry", SceneConstant.sceneContainer.pageContainer, false);
            ScenarioController.GetInstance().isShowMenu = true;
        }
        private void RegisterStep2Prologue()
        {
        }

        private void RegisterStep3Prologue()
        {
        }

        private void GroupPrologue()
        {
            // Disabled first, so further taps cannot start the scenario again while the page lives
            // on until the end of the frame.
            prologue.enabled = false;
            ScenarioController.GetInstance().PlaySingle(1, "ut_c00_prlg",
                new System.Collections.Generic.List<string> { "Start", "2" }, 
                ScenarioEntrance.None,
                 this.selectCharacterHandler,
                false);
            GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaTempBg", SceneConstant.sceneContainer.pageContainer);
            Destroy(gameObject);
        }
        #endregion
    }
}
