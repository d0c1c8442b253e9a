/*
 * Confirms a scenario reset. The reset button plays a tap sound, runs the opener's callback and
 * closes the dialog; the close button plays a cancel sound and closes the dialog without calling
 * anything.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Sound;

namespace Game.Main.Menu
{
    /// <summary>
    /// チーム進行リセット確認画面: the opener sets ResetConfirmBtnClick, which the reset button
    /// calls before the dialog closes.
    /// </summary>
    public class ResetScenarioConfirm : MonoBehaviour
    {
        /// <summary>
        /// リセットボタン
        /// </summary>
        public Button resetScenarioBtn;

        /// <summary>
        /// バツボタン
        /// </summary>
        public Button closeBtn;

        /// <summary>
        /// The opener must set this before the player taps reset.
        /// </summary>
        public ResetConfirmDelegate ResetConfirmBtnClick;
        public delegate void ResetConfirmDelegate();

        void Start()
        {
            resetScenarioBtn.onClick.AddListener(ResetScenarioBtnClickHandle);
            closeBtn.onClick.AddListener(CloseBtnClickHandle);
        }

        private void ResetScenarioBtnClickHandle()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            // With no callback set, the reset button only plays its sound and the dialog stays
            // open.
            if (ResetConfirmBtnClick != null)
            {
                ResetConfirmBtnClick();
                Destroy(gameObject);
            }
        }

        private void CloseBtnClickHandle()
        {
            SoundControll.getInstance().CreateSound("cancel", "sound");
            Destroy(gameObject);
        }
    }
}
