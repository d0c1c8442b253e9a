/*
 * Holds one information item behind a button and, on click, passes that item to the
 * InformationClick delegate if one is set.
 */
using Game.Api.Model.PlayerSignIn;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.MyPage
{
    public class InformationThumb : MonoBehaviour
    {
        public Button button;
        public Image image;

        private Information information;
        public InformationClickDelegate InformationClick;
        public delegate void InformationClickDelegate(Information info);

        void Start()
        {

        }

        public void SetData(Information information)
        {
            this.information = information;
            // Each SetData call adds another listener, so two calls fire the delegate twice per
            // click.
            button.onClick.AddListener(BindingBtnClick);
        }

        private void BindingBtnClick()
        {
            if (InformationClick == null)
            {
                return;
            }
            InformationClick(information);
        }
    }
}
