/*
 * Popup that shows a money change text supplied by the caller through SetText.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Common.Popup
{
    public class JacketSellCompletePopup : MonoBehaviour
    {
        public Text moneyChange;

        private void Start () 
        {
        }

        public void SetText(string text){
            this.moneyChange.text = text;
        }
    }
}
