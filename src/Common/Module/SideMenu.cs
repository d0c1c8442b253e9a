/*
 * Runs the slide-down side menu. The handcaffs button toggles the sideMenuBg panel between y = 512
 * and y = 0, and the page buttons play a tap sound, slide the panel away, then build the page
 * prefab under the page container through StackViewFactory. Page prefab paths are built from
 * SideMenuEnum names, with EventMyPage resolved under the events folder. The item button instead
 * opens the item prefab as an overlay in the UI container. During some tutorial steps the album,
 * shop, item and menu buttons are swapped for tutorial placeholders.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Sound;
using Game.Common.Scene;
using System;
using Game.Tutorial;

using Game.Events.Jacket;

namespace Game.Common.Module
{
    public class SideMenu : MonoBehaviour
    {
        /** デフォルトのパス */
        private const string DEFAULT_PATH = "Game/Main/";
        private const string DUFAULT_EVENT_PATH = "Game/Events/";
        /** ヘッダーのイベントのプレフィックス */
        private const string EVENT_PREFIX = "Event";
        /**プレハブのパス**/
        private const string PREFAB_PATH = "/Prefab/";
        /** ページの移動時間 **/
        private const float DURATION = 0.5f;
        /// <summary>
        /// Cached in Start; Hide and Show tween it, so they rely on Start having run first.
        /// </summary>
        private RectTransform sideMenuBgRectTransform = null;
        public Image sideMenuBg = null;
        /// <summary>
        /// Set only when a show or hide tween completes, so during a slide it still holds the
        /// previous state.
        /// </summary>
        private bool isShow;
        /// <summary>
        /// Static, so every SideMenu shares it; this class only reads it, to skip rebuilding a page
        /// that is already current.
        /// </summary>
        public static SideMenuEnum currentSideMenuEnum;
        // サイドボタン（ヘッダボタン）
        public Button handcaffs = null;
        public Button myPageBtn = null;
        public Button eventMyPageBtn = null;
        public Button albumBtn = null;
        public Button shopBtn = null;
        public Button itemBtn = null;
        public Button menuBtn = null;

        public GameObject tutorialItem;
        public GameObject tutorialShop;
        public GameObject tutorialAlbum;
        public GameObject tutorialMenu;



        /// <summary>
        /// 最初の処理
        /// </summary>
        void Start()
        {     
            GetRectTransform();
            AddEventListeners();
        }

        /// <summary>
        /// 破棄したらボタンをリムーブしておくほうが安全
        /// </summary>
        void OnDestroy()
        {
            RemoveEventListeners();
        }

        private void GetRectTransform()
        {
            sideMenuBgRectTransform = sideMenuBg.GetComponent<RectTransform>();
        }
        private void AddEventListeners()
        {
            handcaffs.onClick.AddListener(HandcaffsOnClickListener);
            myPageBtn.onClick.AddListener(MyPageBtnOnClickListener);
            eventMyPageBtn.onClick.AddListener(EventMyPageBtnOnClickListener);
            albumBtn.onClick.AddListener(AlbumBtnOnClickListener);
            shopBtn.onClick.AddListener(ShopBtnOnClickListener);
            itemBtn.onClick.AddListener(ItemBtnOnClickListener);
            menuBtn.onClick.AddListener(MenuBtnOnClickListener);
        }

        private void RemoveEventListeners()
        {
            handcaffs.onClick.RemoveListener(HandcaffsOnClickListener);
            myPageBtn.onClick.RemoveListener(MyPageBtnOnClickListener);
            myPageBtn.onClick.RemoveListener(EventMyPageBtnOnClickListener);
            albumBtn.onClick.RemoveListener(AlbumBtnOnClickListener);
            shopBtn.onClick.RemoveListener(ShopBtnOnClickListener);
            itemBtn.onClick.RemoveListener(ItemBtnOnClickListener);
            menuBtn.onClick.RemoveListener(MenuBtnOnClickListener);
        }

        private void HandcaffsOnClickListener()
        {
            // Exactly one of the two my-page buttons is shown, picked by the event flag at the
            // moment the menu is toggled.
            this.eventMyPageBtn.gameObject.SetActive(EventInstance.GetInstance().isEvent);
            this.myPageBtn.gameObject.SetActive(!EventInstance.GetInstance().isEvent);


            //チュートリアル時のメニュー処理
            if (TutorialController.getInstance().isTutorialUser && (TutorialController.getInstance().currentStep == TutorialStep.Scenario.ToString() || TutorialController.getInstance().currentStep == TutorialStep.JacketEdit.ToString() || TutorialController.getInstance().currentStep == TutorialStep.Live.ToString()))
            {
                // Placeholders replace the four buttons only for a tutorial user at the Scenario,
                // JacketEdit or Live step; every other case restores the real buttons.
                ShowTutorialItems(true);
            }
            else 
            {
                ShowTutorialItems(false);
            }

            //表示していない場合は表示する
            if (!this.isShow)
            {
                // Because isShow only changes when a tween ends, a tap during a slide toggles on
                // the old state.
                Show();
                return;
            }
            //表示していた場合は非表示にする
            Hide();
        }

        /// <summary>
        /// 表示されていたら隠す
        /// </summary>
        public void AutoHide()
        {
            // Acts only once a show slide has finished and set isShow.
            if (this.isShow)
            {
                Hide();
            }
        }

        /// <summary>
        /// マイページボタン押した時
        /// </summary>
        private void MyPageBtnOnClickListener()
        {
            GotoPage(SideMenuEnum.MyPage,GetPath(SideMenuEnum.MyPage.ToString()));
        }

        /// <summary>
        /// イベントMyPageor押した時
        /// </summary>
        private void EventMyPageBtnOnClickListener()
        {
            GotoPage(SideMenuEnum.EventMyPage, GetEventPath(SideMenuEnum.EventMyPage.ToString()));
        }

        /// <summary>
        /// アルバムボタン押した時
        /// </summary>
        private void AlbumBtnOnClickListener()
        {
            GotoPage(SideMenuEnum.Album, GetPath(SideMenuEnum.Album.ToString()));
        }

        /// <summary>
        /// ショップボタン押した時
        /// </summary>
        private void ShopBtnOnClickListener()
        {
            GotoPage(SideMenuEnum.Shop, GetPath(SideMenuEnum.Shop.ToString()));
        }

        /// <summary>
        /// アイテムボタン押した時
        /// </summary>
        private void ItemBtnOnClickListener()
        {
            // Unlike the page buttons, this one neither hides the menu nor checks
            // currentSideMenuEnum.
            SoundControll.getInstance().CreateSound("tap", "sound");

            GameObject target = GameObjectFactory.Create("Game/Main/Item/Prefab/Item", SceneConstant.UIContainer.transform);
        }

        /// <summary>
        /// メニューボタン押した時
        /// </summary>
        private void MenuBtnOnClickListener()
        {
            GotoPage(SideMenuEnum.Menu, GetPath(SideMenuEnum.Menu.ToString()));
        }

        /// <summary>
        /// メニューボタン等で使用するパスを取る
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetPath(string name)
        {
            // For example, MyPage gives "Game/Main/MyPage/Prefab/MyPage".
            string path = DEFAULT_PATH + name + PREFAB_PATH + name;

            return path;
        }

        private string GetEventPath(string name) 
        {
            // Every "Event" is dropped from the folder part but the file name keeps it:
            // EventMyPage gives "Game/Events/MyPage/Prefab/EventMyPage".
            string path = DUFAULT_EVENT_PATH + name.Replace(EVENT_PREFIX, string.Empty) + PREFAB_PATH + name;
            return path;
        }


        /// <summary>
        /// ページに行く
        /// </summary>
        /// <param name="currentClickSideMenuEnum"></param>
        /// <param name="path"></param>
        private void GotoPage(SideMenuEnum currentClickSideMenuEnum, string path)
        {
            // Going to any non-event page clears the global event flag, even when that page turns
            // out to be current already.
            if (currentClickSideMenuEnum != SideMenuEnum.EventMyPage)
            {
                EventInstance.GetInstance().isEvent = false;
            }

            SoundControll.getInstance().CreateSound("tap", "sound");
            //隠す
            Hide();
            // The sound and the hide happen before this check, so tapping the current page still
            // closes the menu.
            if (CheckIfAlreadyExists(currentClickSideMenuEnum))
            {
                return;
            }
            //自分以外のシーンを消して自分のシーンを表示させる
            StackViewFactory.Create(path, SceneConstant.sceneContainer.pageContainer);
        }

        /// <summary>
        /// Returns true when the tapped entry equals the shared static current entry.
        /// </summary>
        private bool CheckIfAlreadyExists(SideMenuEnum sideMenuEnum) 
        {
            if (currentSideMenuEnum == sideMenuEnum)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// サイドバーを隠す
        /// </summary>
        public void Hide()
        {
            // There is no isShow check: it always starts the slide to y = 512, and isShow becomes
            // false only when that slide completes.
            sideMenuBgRectTransform.DOAnchorPos(new Vector2(0f, 512f), DURATION)
                .OnComplete(() =>
                {
                    SetShowOrHide(false);
                });
        }

        /// <summary>
        /// サイドバーを表示する
        /// </summary>
        private void Show()
        {
            // Zero is the open position; isShow becomes true only when this slide completes.
            sideMenuBgRectTransform.DOAnchorPos(Vector2.zero, DURATION)
                .OnComplete(() =>
                {
                    SetShowOrHide(true);
                });
        }

        private void SetShowOrHide(bool isSetShow) 
        {
            isShow = isSetShow;
        }


        private void ShowTutorialItems(bool isShow) 
        {
            // Only these eight objects change; the my-page buttons are left to the toggle handler.
            this.tutorialItem.SetActive(isShow);
            this.tutorialShop.SetActive(isShow);
            this.tutorialAlbum.SetActive(isShow);
            this.tutorialMenu.SetActive(isShow);

            this.albumBtn.gameObject.SetActive(!isShow);
            this.shopBtn.gameObject.SetActive(!isShow);
            this.itemBtn.gameObject.SetActive(!isShow);
            this.menuBtn.gameObject.SetActive(!isShow);
        }
    }
}
