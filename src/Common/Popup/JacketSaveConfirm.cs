/*
 * Confirmation popup for selling a jacket item. SetData stores the item and writes its
 * number-formatted sell price into the confirm text. Confirm plays a sound and passes the stored
 * item to JacketSellConfirm, leaving this popup open; cancel plays a sound and destroys it.
 */
using Game.Common.Api.Model;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Sound;
using Game.Common.Language;
using Game.Util;
namespace Game.Common.Popup
{
    public class JacketSaveConfirm : MonoBehaviour
    {
        public delegate void JacketSellConfirmDelegate(BELPlayerItem playerItem);

        public delegate void BtnClicked();

        private BELPlayerItem playerItem;

        public Text coin;

        public JacketSellConfirmDelegate JacketSellConfirm;

        public BtnClicked ConfirmClicked;

        private void Start ()
        {
        }

        public void SetData(BELPlayerItem playerItem)
        {
            this.playerItem = playerItem;
            this.coin.text = string.Format(LanguageJP.JACKET_SELL_CONFIRM, StringUtils.NumberFormat(this.playerItem.jacketMaterial.sell_price));
        }

        public void ConfirmClickeHandler()
        {
            SoundControll.getInstance ().CreateSound ("enter");
            // SetData must run first, or the delegate receives a null item.
            if (null != JacketSellConfirm) {
                JacketSellConfirm.Invoke (playerItem);
            }
        }

        public void CancleClickeHandler()
        {
            SoundControll.getInstance ().CreateSound ("cancel");
            Destroy (gameObject);
        }
    }

}
