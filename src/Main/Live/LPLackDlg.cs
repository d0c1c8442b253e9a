/*
 * Two-button dialog: the add button plays a sound, opens the item shop prefab under UIContainer
 * and closes the dialog, while the close button plays a cancel sound and closes it.
 */
using Game.Common.Sound;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Scene;
using Game.Common.Factory;

namespace Game.Main.Live
{
    public class LPLackDlg : MonoBehaviour
    {
        public Button addLPBtn;
        public Button closeBtn;
        // Use this for initialization
        void Start()
        {
            closeBtn.onClick.AddListener(CloseBtnOnClickHandler);
            addLPBtn.onClick.AddListener(AddLPBtnOnClickHandler);
        }

        private void AddLPBtnOnClickHandler()
        {
            SoundControll.getInstance().CreateSound("enter", "sound", null);
            GameObject go = GameObjectFactory.Create("Game/Main/Shop/Prefab/ItemBuy", SceneConstant.UIContainer.transform);
            Destroy(this.gameObject);
        }

        private void CloseBtnOnClickHandler()
        {
            SoundControll.getInstance().CreateSound("cancel", "sound", null);
            Destroy(this.gameObject);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            // Removes the listeners added in Start when the dialog is destroyed.
            closeBtn.onClick.RemoveListener(CloseBtnOnClickHandler);
            addLPBtn.onClick.RemoveListener(AddLPBtnOnClickHandler);
        }
    }
}
