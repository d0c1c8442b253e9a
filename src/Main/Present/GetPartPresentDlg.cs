/*
 * Shows a dialog with a storage counter and up to four actions: expand, change, buy and close. The
 * owner assigns the expandClick, setClick and buyClick callbacks and calls SetData after creating
 * it. Start then sets the fixed texts and wires the buttons. Each action button plays a tap sound,
 * destroys the dialog and forwards to its callback. Close plays a cancel sound and only destroys.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Sound;
using Game.Common.Language;

namespace Game.Main.Present
{
    /// <summary>
    /// 获取下一部分未开启提示框脚本
    /// </summary>
    public class GetPartPresentDlg:MonoBehaviour{
        public Text titleText;//标题
        public Text mainText;//主要内容提示
        public Text descriptionText;//补充说明
        public Text desText;//购买空间提示
        public Text spaceText;//目前获取箱子数量
        public Button expandBtn;//扩展
        public Button setBtn;//更换
        public Button closeBtn;//关闭
        public Button buyBtn;//购买箱子

        public GameObject bonusText;//bonus 活动说明

        /// <summary>
        /// 回调点击事件监听
        /// </summary>
        public delegate void ButtonClickdl();
        
        /// <summary>
        /// 点击扩容按钮回调
        /// </summary>
        public ButtonClickdl expandClick;    
        /// <summary>
        /// 点击购买按钮回调
        /// </summary>
        public ButtonClickdl buyClick;
        /// <summary>
        /// 点击更换按钮回调
        /// </summary>
        public ButtonClickdl setClick;
        void Start()
        {
            SetStaticText();
            // Expand and buy get a listener only if they are active when Start runs, so the owner
            // must hide unused ones before then. A button hidden at that point stays unwired even
            // if it is shown later.
            if (this.expandBtn.IsActive())
            {
                this.expandBtn.onClick.AddListener(ExpandPackage);
            }
            if (this.buyBtn.IsActive())
            {
                this.buyBtn.onClick.AddListener(BuyPackage);
            }
            this.setBtn.onClick.AddListener(SetPackage);
            this.closeBtn.onClick.AddListener(CloseDlg);  
        }

        /// <summary>
        /// language静态化
        /// </summary>
        void SetStaticText()
        {
            this.titleText.text = LanguageJP.PRESENT_GETPARTPRESENT_TITLETEXT;
            this.mainText.text = LanguageJP.PRESENT_GETPARTPRESENT_MAINTEXT;
            this.descriptionText.text = LanguageJP.PRESENT_GETPARTPRESENT_DESCRIPTIONTEXT;
            this.desText.text = LanguageJP.PRESENT_PACKAGEFULL_DESTEXT;
            // Same active check as in Start, so a hidden button keeps its prefab label.
            if (this.expandBtn.IsActive())
            {
                this.expandBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_EXPANDBTNTEXT;
            }
            this.setBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_SETBTNTEXT;
            if (this.buyBtn.IsActive())
            {
                this.buyBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_PACKAGEFULL_BUYPACKAGESPACE;
            }
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="nowSpace">目前空间</param>
        /// <param name="allSpace">全部空间</param>
        public void SetData(string nowSpace, string allSpace,bool isBonusText = false)
        {
            bonusText.SetActive(isBonusText);
            // The current count is drawn in red and the total in plain text. For example, nowSpace
            // "30" and allSpace "30" become "<color=#ff0000>30</color>/30" as rich text.
            spaceText.text = string.Format("<color=#ff0000>{0}</color>/{1}",nowSpace,allSpace);
        }
        /// <summary>
        ///扩容点击事件 
        /// </summary>
        private void ExpandPackage()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            // Destroy is deferred to the end of the frame, so the callback below still runs from
            // this component.
            Destroy(this.gameObject);
            if(this.expandClick != null)
            {
                expandClick();
            }
        }
        /// <summary>
        /// 更换点击事件 
        /// </summary>
        private void SetPackage()
        { 
            SoundControll.getInstance().CreateSound("tap", "sound");
            Destroy(this.gameObject);
            if (this.setClick != null)
            {
                setClick();
            }
        }
        /// <summary>
        /// 购买点击事件 
        /// </summary>
        private void BuyPackage()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            Destroy(this.gameObject);
            if (this.buyClick!=null)
            {
                buyClick();
            }
        }
        /// <summary>
        /// 关闭弹出框 
        /// </summary>
        private void CloseDlg()
        {
            // Unlike the other buttons, close has no callback, so the owner is not told when the
            // dialog is dismissed this way.
            SoundControll.getInstance().CreateSound("cancel", "sound");  
            Destroy(this.gameObject);
        }

        void OnDestroy()
        {
            // Removing a listener that was never added, as for an expand or buy button inactive at
            // Start, has no effect.
            this.expandBtn.onClick.RemoveListener(ExpandPackage);
            this.buyBtn.onClick.RemoveListener(BuyPackage);
            this.setBtn.onClick.RemoveListener(SetPackage);
            this.closeBtn.onClick.RemoveListener(CloseDlg);
        }
    }
}
