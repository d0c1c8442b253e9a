/*
 * Shows a fixed block of help text with a close button and removes itself when closed. Start
 * registers the close listener and fills helpText once. Closing destroys the whole GameObject, and
 * OnDestroy then unregisters the listener that Start added, so the dialog has no hidden state
 * between opening and removal.
 */
using Game.Common.Scene;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Menu
{
    /// <summary>
    /// Lives exactly as long as its GameObject. Showing it means creating the object, and closing
    /// it means destroying the object.
    /// </summary>
    public class ScenarioChangeHelpDlg : MonoBehaviour
    {
        public Button closeBtn;

        /// <summary>
        /// Filled in Start, so any text set on the prefab is replaced on the first frame this
        /// component runs rather than when it is created.
        /// </summary>
        public Text helpText;

        void Start()
        {
            this.closeBtn.onClick.AddListener(this.CloseOnClickHandler);
            // Built by concatenating literal lines separated by newline characters. Every line
            // after the first starts with ten tab characters, and several lines contain only those
            // tabs, which gives blank-looking rows in the dialog. The text is written inline here
            // and does not come from LanguageJP like the labels in the other menu views.
            helpText.text = "＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\tが必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\t「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\tが必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\t「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\t＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\tが必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\t「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\tが必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\t「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\t＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\tが必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\t「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\tが必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム\n" +
                "\t\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\t\t「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です＋シナリオ追加\n" +
                "\t\t\t\t\t\t\t\t\t\tシナリオを追加するには、アイテム「魔法のしおり」が必要です";
        }


        /// <summary>
        /// Destroying the GameObject closes the dialog and triggers OnDestroy, which does the
        /// listener cleanup.
        /// </summary>
        private void CloseOnClickHandler()
        {
            Destroy(this.gameObject);
        }

        void Update()
        {
            
        }

        /// <summary>
        /// Removes the listener added in Start, so the button keeps no reference to this destroyed
        /// component.
        /// </summary>
        void OnDestroy()
        {
            this.closeBtn.onClick.RemoveListener(this.CloseOnClickHandler);
        }
    }
}
