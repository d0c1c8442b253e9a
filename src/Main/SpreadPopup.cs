/*
 * Drives a quantity picker for items that raise the jacket save limit. Init reads the player's
 * limit and previews that limit plus ChoiceNum times unit. The arrows move ChoiceNum between 0 and
 * ownNum and shift the preview by unit per step. SetAddGroupItemData fills the same labels for a
 * one-step increase and leaves ChoiceNum and limitNum unchanged.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main
{
    public class SpreadPopup : MonoBehaviour {

        //前後ボタン
        public Button LeftArrow;
        public Button RightArrow;

		//道具介绍
        public Text itemName;
        public Text itemDescription;
        public Image itemImage;
        public Text keepLabel;

		//现在的数量
        public Text NowNumber;
        public Text OwnLabel;

		// 増加による件数
		public Text numDesText;

		//개조후의 값
        public Text SaveLabel;
        public Text SpreadLabel;
        public Text confrimText;

		//増加介质
        public int limitNum;

		//道具的数量
        public int ownNum;

		//何个为单位
        public int unit = 5;
        public int ChoiceNum = 1;

        void Start()
        {
            LeftArrow.onClick.AddListener(LeftArrowOnClick);
            RightArrow.onClick.AddListener(RightArrowOnClick);

            this.keepLabel.text = LanguageJP.ITEM_OWNTEXT;
        }

		//画面初始化
        public void Init()
        {
            // ownNum and ChoiceNum have to be set before Init. For example, a limit of 50 with
            // ChoiceNum 1 and unit 5 shows 50 and ⇒55.
            OwnLabel.text = ownNum.ToString();
            NowNumber.text = ChoiceNum.ToString();
            PlayerJacketLimit playerJacetLimit = PlayerDataGetter.GetPlayerJacketLimit();
            limitNum = playerJacetLimit.jacket_save_limit_num;
            SaveLabel.text = limitNum.ToString();
            limitNum += ChoiceNum * unit;
            SpreadLabel.text = "⇒" + limitNum;
        }

		//加号按钮显示控制
        public void SetAddNumBtnActive(bool isShow)
        {
            LeftArrow.gameObject.SetActive(isShow); //ボタンON OFF
            RightArrow.gameObject.SetActive(isShow); //ボタンON OFF
        }

        public void SetAddGroupItemData(int ownCount, int useCount, int nowValue, string name, string description, string imageResourceName)
        {
            //---------------------------------
            //文　言
            //---------------------------------

            itemName.text = name; //アイテム名
            itemDescription.text = description; //内容
            itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + imageResourceName);
            OwnLabel.text = ownCount.ToString(); //所有数
            NowNumber.text = useCount.ToString();//使用数
            SaveLabel.text = nowValue.ToString();//増やす前の値
            // Previews nowValue + 1 whatever useCount is, so 3 is shown as ⇒4.
            SpreadLabel.text = "⇒" + (nowValue + 1);//増やした後の値
            numDesText.text = LanguageJP.MENU_SCENARIOSWITCH_ADDSCENARIO_USEITEMVALUETEXT;

            confrimText.text = LanguageJP.MENU_SCENARIOSWITCH_ADDSCENARIO_USEITEMCONFIRMTEXT;
        }

        private void LeftArrowOnClick()
        {
            //-1で補正
            if (ChoiceNum > 0)
            {
                ChoiceNum--;
                NowNumber.text = ChoiceNum.ToString();
                limitNum -= unit;
                SpreadLabel.text = "⇒" + limitNum;
            }
        }

        private void RightArrowOnClick()
        {
            //+1で補正
            if (ChoiceNum < ownNum)
            {
                ChoiceNum++;
                NowNumber.text = ChoiceNum.ToString();
                limitNum += unit;
                SpreadLabel.text = "⇒" + limitNum;
            }
        }

    }
}
