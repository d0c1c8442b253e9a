/*
 * Confirmation dialog for switching scenario. The opener sets the current title with SetData and
 * assigns ChangeConfirmBtnClick. The change button invokes that delegate and then destroys the
 * dialog, and the close button only destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Delegate;
using Game.Common.Popup;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Language;
using Game.Common.Sound;

namespace Game.Main.Menu
{
    /// <summary>
    /// シナリオ切替確認画面
    /// </summary>
    public class ChangeScenarioConfirm : MonoBehaviour
    {
        /// <summary>
        /// 選択完了ボタン
        /// </summary>
        public Button changeScenarioBtn;

        /// <summary>
        /// バツボタン
        /// </summary>
        public Button closeBtn;

        /// <summary>
        /// 現在プレイ中のシナリオタイトルの表示
        /// </summary>
        public Text currentScenarioText;


        /// <summary>
        /// Assigned by the opener. While it is null, the change button plays its sound but does
        /// nothing else and leaves the dialog open.
        /// </summary>
        public ChangeConfirmDelegate ChangeConfirmBtnClick;
        public delegate void ChangeConfirmDelegate();

        void Start()
        {
            changeScenarioBtn.onClick.AddListener(ChangeScenarioBtnClickHandle);
            closeBtn.onClick.AddListener(CloseBtnClickHandle);
        }

        /// <summary>
        /// 設定
        /// </summary>
        /// <param name="title">タイトル</param>
        public void SetData(string title)
        {
            currentScenarioText.text = title;
        }

        /// <summary>
        /// ボタンハンドラー
        /// </summary>
        private void ChangeScenarioBtnClickHandle()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            if (ChangeConfirmBtnClick != null)
            {
                // The delegate runs before Destroy, and Unity applies Destroy at the end of the
                // frame, so the handler runs while this dialog still exists.
                ChangeConfirmBtnClick();

                Destroy(gameObject);
                Debug.Log("change scenario...");
            }
        }

        private void CloseBtnClickHandle()
        {
            SoundControll.getInstance().CreateSound("cancel", "sound");
            Destroy(gameObject);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            // Removes the listeners added in Start when either button destroys the dialog.
            changeScenarioBtn.onClick.RemoveListener(ChangeScenarioBtnClickHandle);
            closeBtn.onClick.RemoveListener(CloseBtnClickHandle);
        }

    }
}
