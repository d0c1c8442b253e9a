/*
 * Save prompt with three outcomes: confirm runs ConfirmClicked and closes, the close button just
 * closes, and the don't-save button closes and goes back through ViewController. Start hooks up
 * the close and don't-save buttons, and OnDestroy unhooks them.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Sound;
using System.Collections;
using Game.Common.View;
namespace Game.Common.Popup
{
    public class JacketSavePopup : MonoBehaviour
    {
        public delegate void BtnClicked();

        public BtnClicked ConfirmClicked;
        public Button closeBtn;
        public Button dontSave;
        private void Start()
        {
            closeBtn.onClick.AddListener(CancleClickedHandler);
            dontSave.onClick.AddListener (DontSave);
        }

        public void ConfirmClickedHandler()
        {
            SoundControll.getInstance ().CreateSound ("enter", "sound", null);
            // With no ConfirmClicked set, only the sound plays and the popup stays open.
            if(null != ConfirmClicked)
            {
                // StartCoroutine runs the coroutine up to its first yield at once, so
                // ConfirmClicked is invoked before the Destroy below. Destroying the object then
                // ends the coroutine.
                StartCoroutine("StartCoroutineConfirmClick");
                Destroy(this.gameObject);
            }
        }

        //セーブ実行
        public IEnumerator StartCoroutineConfirmClick()
        {
            ConfirmClicked.Invoke();
            
            yield return 1;
        }

        public void CancleClickedHandler()
        {
            SoundControll.getInstance ().CreateSound ("tap", "sound", null);
            Destroy(this.gameObject);
        }

        public void DontSave()
        {
            SoundControll.getInstance ().CreateSound ("cancel", "sound", null);
            Destroy(this.gameObject);
            ViewController.GetInstance().Back(null, true);
        }

        private void OnDestroy () 
        {
            closeBtn.onClick.RemoveListener(CancleClickedHandler);
            dontSave.onClick.RemoveListener(DontSave);
        }

    }

}
