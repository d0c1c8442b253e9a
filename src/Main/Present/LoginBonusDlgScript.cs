/*
 * Builds the monthly login bonus calendar dialog. Start sets the static text, wires the close
 * button and starts the Init coroutine. Init creates one item per bonus day, marks the days
 * already received and, when isFirstLogin is set, animates the stamp on today's item. Item clicks
 * are gated by isCanClick, which stays false until Init finishes and is toggled by the items while
 * a detail popup is open. Closing calls ClosePopup, then destroys the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Scene;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Language;

namespace Game.Main.Present
{
    public class LoginBonusDlgScript : MonoBehaviour
    {
        /// <summary>
        /// 是否是初次登陆游戏
        /// </summary>
        public static bool isFirstLogin = false;
        public delegate void ClosePopupDelegate();
        public ClosePopupDelegate ClosePopup;
        public Button closeBtn;//关闭按钮
        public GameObject grid;//logobonus的容器
        public Text title;//标题
        public Text bottomText;//下部说明
        [HideInInspector]
        public bool isCanClick;//是否可以操作
        List<BELLoginBonusInfo> loginBonusList;//logobonus数据
        GameObject currentGetBonusItem = null;//本次获得logobonus项目

        // Use this for initialization
        void Start()
        {
            SetStaticText();
            this.closeBtn.onClick.AddListener(CloseBtnClick);
            StartCoroutine(Init());
        }


        /// <summary>
        /// 静态据言語化
        /// </summary>
        void SetStaticText()
        {
            this.bottomText.text = LanguageJP.PRESENT_PACKAGEFULL_LOGINBONUSDLG_BOTTOMTEXT;
        }



        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <returns></returns>
        IEnumerator Init()
        {
            //获取本月logobonus数据
            loginBonusList = Game.Common.Api.Model.BELLocalPlayerData.GetLoginBonusInfo();
            //获取玩家的logobonus信息
            var playerLoginBonusInfo = PlayerDataGetter.GetPlayerLoginBonusInfo();
            //获取logobonus信息
            var loginBonus = MasterData.GetMLoginBonusByTime(playerLoginBonusInfo.m_login_bonus_id);
            title.text = loginBonus.title;
            // Day numbers start at 1 to match month_logined_times.
            int count = 1;
            foreach (var loginBonusInfo in loginBonusList)
            {
                //生成本月份内登陆bonus项目
                var loginBonusItemObject = GameObjectFactory.Create("Game/Main/Present/Prefab/LoginBonusItem",grid.transform);
                loginBonusItemObject.name = "LoginBonusItem_" + count;
                var loginBonusItemScript = loginBonusItemObject.GetComponent<LoginBonusItemScript>();
              
                loginBonusItemScript.loginBonusDlg = this;
                // Example: with month_logined_times 3, days 1 and 2 get the received stamp. Day 3
                // is either animated (first login) or stamped, and day 4 onward stays plain.
                if (count < playerLoginBonusInfo.month_logined_times)
                {
                    //月份内登陆次数小于月份内的bonus项目顺位，设置为已领取
                    loginBonusItemScript.isGet = true;
                }
                if (count == playerLoginBonusInfo.month_logined_times)
                {
                    //月份内登陆次数等于月份内的bonus项目顺位，为本次免费领取物件
                    if(isFirstLogin)
                    {
                        //初次登陆
                        currentGetBonusItem = loginBonusItemObject;
                    }
                    else
                    {
                        //再次登陆
                        loginBonusItemScript.isGet = true;
                    }
                }
                // isGet must be set before this call, since SetData reads it to draw the stamp.
                loginBonusItemScript.SetData(count, loginBonusInfo);
                count++;
                // Creates one item per frame rather than all at once.
                yield return 0;
            }
            if (currentGetBonusItem != null && LoginBonusDlgScript.isFirstLogin)
            {
                // The layout group is turned off so that raising today's item in sibling order
                // does not move it. The high sibling index then draws it above the other cells.
                grid.GetComponent<GridLayoutGroup>().enabled = false;
                currentGetBonusItem.GetComponent<RectTransform>().SetSiblingIndex(50);
                currentGetBonusItem.GetComponent<LoginBonusItemScript>().BonusGetAnima(isFirstLogin);
            }
            LoginBonusDlgScript.isFirstLogin = false;
            isCanClick = true;
        }


        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// 关闭按钮点击函数
        /// </summary>
        public void CloseBtnClick()
        {
            if (ClosePopup != null)
            {
                ClosePopup();
            }
            // ClosePopup runs before Destroy, which itself takes effect at the end of the frame.
            Destroy(this.gameObject);
        }
    }
}
