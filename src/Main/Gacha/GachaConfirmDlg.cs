/*
 * Confirmation dialog shown before a gacha draw, with three modes. With enough tickets it shows
 * the draw button and the price text; with too few it shows the shop button and a shortage
 * message. The free first draw shows the draw button with a fixed message. The draw and shop
 * buttons both call the same confirmBtnClick callback, so the caller gives the callback its
 * meaning through the mode it set. Cancel only closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Scene;
using Game.Common.Language;
using Game.Common.Sound;

namespace Game.Main.Gacha
{
    public class GachaConfirmDlg : MonoBehaviour
    {
        public Button gachaBtn;
        public Button goToShopBtn;
        public Button cancleBtn;

        public Text mainText;

        public delegate void ConfirmBtnClickeDelegate();
        public ConfirmBtnClickeDelegate confirmBtnClick;

        void Start()
        {
            cancleBtn.onClick.AddListener(CancleBtnClickHandler);
        }

        /// <summary>
        /// gachaPrece is used only in the ticket-full text, placed after the medal label; for
        /// example, 300 makes the label end in ×300.
        /// </summary>
        public void SetData(bool isTicketFull, int gachaPrece = 0)
        {
            if (isTicketFull) {   
                gachaBtn.gameObject.SetActive(true);
                goToShopBtn.gameObject.SetActive(false);

                mainText.text = string.Format(LanguageJP.GACHA_GACHACONFIRM_TICKETFULL_MAINTEXT, "ガチャメダル×" + gachaPrece);

                gachaBtn.onClick.AddListener(GachaBtnClickHandler);
            }
            else {          
                gachaBtn.gameObject.SetActive(false);
                goToShopBtn.gameObject.SetActive(true);

                mainText.text = LanguageJP.GACHA_GACHACONFIRM_TICKETLACK_MAINTEXT;

                goToShopBtn.onClick.AddListener(GoToShopBtnClickHandler);
            }
        }

        public void SetFreeGachaData()
        {
            gachaBtn.gameObject.SetActive(true);
            goToShopBtn.gameObject.SetActive(false);
            
            mainText.text = "ガチャをまわしますか？\n（初回のみ無料で回せます）";
            
            gachaBtn.onClick.AddListener(GachaBtnClickHandler);
        }

        /// <summary>
        /// With no callback assigned, the button plays no sound and the dialog stays open.
        /// </summary>
        void GachaBtnClickHandler(){            
            if(confirmBtnClick != null){
                SoundControll.getInstance().CreateSound("tap","sound", null);
                confirmBtnClick();
                Destroy(gameObject);
            }
        }

        void GoToShopBtnClickHandler(){            
            if(confirmBtnClick != null){
                SoundControll.getInstance().CreateSound("tap","sound", null);
                confirmBtnClick();
                Destroy(gameObject);
            }
        }

        void CancleBtnClickHandler(){
            SoundControll.getInstance().CreateSound("cancel","sound", null);
            Destroy(gameObject);
        }

        /// <summary>
        /// RemoveAllListeners clears the handlers added by SetData or SetFreeGachaData, which are
        /// not removed one by one.
        /// </summary>
        void OnDestroy()
        {
            cancleBtn.onClick.RemoveListener(CancleBtnClickHandler);
            gachaBtn.onClick.RemoveAllListeners();
            goToShopBtn.onClick.RemoveAllListeners();
        }
    }
}
