/*
 * Shows the terms screen. Start sets localized labels on four document buttons, then wires those
 * four plus the back button; OnDestroy removes the same five listeners. The back button returns
 * through ViewController. Each document button passes a fixed HTML file name and a localized title
 * to OpenWebview. OpenWebview instantiates a WebViewDlg prefab under the shared UI container and
 * asks it to open that file.
 */
using Game.Common.Language;
using Game.Common.View;
using Game.Common;
using Game.Common.Factory;
using Game.Common.Popup;
using Game.Common.Scene;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Menu {
        /// <summary>
        /// 利用規約画面
        /// </summary>
        public class TermOfService : UnityEngine.MonoBehaviour
        {
            /// <summary>
            /// 戻るボタン
            /// </summary>
            public Button backBtn;

            /// <summary>
            /// 利用ルールボタン
            /// </summary>
            public Button useRuleBtn;

            /// <summary>
            /// 特商法ボタン
            /// </summary>
            public Button specialBusinessBtn;

            /// <summary>
            /// 資金決済法ボタン
            /// </summary>
            public Button economicLawBtn;

            /// <summary>
            /// プライバシーポリシーボタン
            /// </summary>
            public Button privacyPolicyBtn;

        /// <summary>
        /// 開始
        /// </summary>
        void Start()
            {
                //固定テキスト設定
                SetStaticText();

                //戻るボタンのイベント追加
                backBtn.onClick.AddListener(BackBtnOnClickHandler);

                //利用ルールボタンのイベント追加
                useRuleBtn.onClick.AddListener(UseRuleBtnClickHandler);

                //特商法ボタンのイベント追加
                specialBusinessBtn.onClick.AddListener(SpecialBusinessBtnClickHandler);

                //資金決済法ボタンのイベント追加
                economicLawBtn.onClick.AddListener(EconomicLawBtnClickHandler);

                //プライバシーポリシーボタンのイベント追加
                privacyPolicyBtn.onClick.AddListener(PrivacyPolicyBtnClickHandler);
            }
            
            /// <summary>
            /// 固定テキスト設定
            /// </summary>
            void SetStaticText()
            {
                //ボタンのテキスト変更
                useRuleBtn.transform.FindChild("Text").GetComponent<Text>().text = LanguageJP.MENU_TERMOFSERVICE_USERULEBTN_TEXT;

                // Each button needs a direct child named "Text" holding a Text component, because
                // FindChild searches only immediate children. The back button's label is not set
                // here and keeps its prefab text.
                specialBusinessBtn.transform.FindChild("Text").GetComponent<Text>().text = LanguageJP.MENU_TERMOFSERVICE_SPECIALBUSINESSBTN_TEXT;

                economicLawBtn.transform.FindChild("Text").GetComponent<Text>().text = LanguageJP.MENU_TERMOFSERVICE_ECONOMICLAWBTN_TEXT;

                privacyPolicyBtn.transform.FindChild("Text").GetComponent<Text>().text = LanguageJP.MENU_TERMOFSERVICE_PRIVACY_TEXT;
            }

            /// <summary>
            /// 戻るボタンクリック
            /// </summary>
            void BackBtnOnClickHandler()
            {
                //戻る
                ViewController.GetInstance().Back();
            }

            /// <summary>
            /// 利用規約ボタンクリック
            /// </summary>
            void UseRuleBtnClickHandler()
            {
                // The first argument is a bare HTML file name rather than a full address; how it
                // is resolved is left to WebViewDlg.OpenUrl.
                OpenWebview("user_policy.html", LanguageJP.WEBVIEW_TITLE_USER_POLICY);
            }

            /// <summary>
            /// 特商法ボタンクリック
            /// </summary>
            void SpecialBusinessBtnClickHandler()
            {
                OpenWebview("commercial_law.html", LanguageJP.WEBVIEW_TITLE_LAW);
            }

            /// <summary>
            /// 資金決済法ボタンクリック
            /// </summary>
            void EconomicLawBtnClickHandler()
            {
                // Uses the same flow as the other document buttons, differing only in the file
                // name and the title.
                OpenWebview("funds_law.html", LanguageJP.WEBVIEW_TITLE_FUNDS_LAW);
            }

            /// <summary>
            /// プライバシーポリシーボタンクリック
            /// </summary>
            void PrivacyPolicyBtnClickHandler()
            {
                OpenWebview("privacy_policy.html", LanguageJP.WEBVIEW_TITLE_PRIVACY_POLICY);
            }
            /// <summary>
            /// Webview表示
            /// </summary>
            /// <param name="url">開くHTML</param>
            /// <param name="title">WebViewのタイトル</param>
            void OpenWebview(string url,string title = "")
            {
                // A fresh dialog is created on every call and no reference is kept, so repeated
                // taps open separate dialogs.
                var dlgObj = GameObjectFactory.Create("Game/Common/Prefab/WebViewDlg",SceneConstant.UIContainer.transform);
                var dlgComponent = dlgObj.GetComponent<WebViewDlg>();
                // Every caller in this class passes a title, so the default value of the title
                // parameter is never used here.
                dlgComponent.OpenUrl(url,title);
            }

            /// <summary>
            /// 削除時
            /// </summary>
            void OnDestroy()
            {
                //戻るボタンのイベント削除
                backBtn.onClick.RemoveListener(BackBtnOnClickHandler);

                //利用ルールボタンのイベント削除
                useRuleBtn.onClick.RemoveListener(UseRuleBtnClickHandler);

                //特商法ボタンのイベント削除
                specialBusinessBtn.onClick.RemoveListener(SpecialBusinessBtnClickHandler);

                //資金決済法ボタンのイベント削除
                economicLawBtn.onClick.RemoveListener(EconomicLawBtnClickHandler);

                //プライバシーポリシーボタンのイベント削除
                privacyPolicyBtn.onClick.RemoveListener(PrivacyPolicyBtnClickHandler);
            }
        }
}
