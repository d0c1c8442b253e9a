/*
 * Drives the top header bar. In Start it reads the player and system info through
 * PlayerDataGetter, fills the name, coin, money and ticket texts, and wires the coin-buy button to
 * open the CoinBuy prefab in the UI container. Other screens later push new values through the Set
 * methods and call Hide and Show to slide the bar off and back on; Hide also slides the side menu
 * away. isShow tracks the intended state and changes as soon as a slide starts, not when it ends.
 */
using DG.Tweening;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Main.StoryPage;
using Game.Common.Scene;
using Game.Tutorial;
using Game.Util;

using UnityEngine;
using UnityEngine.UI;

namespace Game.Common.Module
{
    /**
     * ヘッダーの入ったプレハブ
     **/
    public class Header : MonoBehaviour
    {
        //アニメーションの時間
        private const float DURATION = 0.5f;
        //ユーザー名
        public Text userName = null;
        //チケットの枚数とMax値
        public Text ticket = null;
        //お金
        public Text money = null;
        //コイン
        public Text coin = null;
        /// <summary>
        /// Cached in Start; SetAndRefreshPlayerName replaces it with a freshly fetched player.
        /// </summary>
        private Player player;
        private SystemInfoData systemInfo;
        //現在のトランスフォーム
        public RectTransform rectTransform;
        //サイドボタン
        public SideMenu sideMenu = null;
        //コインを購入するボタン
        public Button coinBuy = null;
        //表示の切り替えをする
        private bool isShow = true;
        /**
            * 処理を開始する
            **/
        void Start()
        {
            player = PlayerDataGetter.GetPlayer();
            systemInfo = PlayerDataGetter.GetSystemInfo();
            //コインボタン処理
            coinBuy.onClick.AddListener(CoinBuyBtnClickHandler);
            //ユーザー名を設定する
            SetAndRefreshPlayerName();
            //コインを設定する
            this.coin.text = NumberFormat.NumberThreeSprite(player.coin + player.free_coin);
            //お金を初期化する
            this.money.text = NumberFormat.NumberThreeSprite(player.money);
            //帰ってきたら現在日付と最終時間の差分を使って計算する
            FreeTicketNum freeTicketNum = new FreeTicketNum();
            // Runs before the ticket text is written, so any change it makes to the player's
            // ticket counts is what gets shown.
            freeTicketNum.CheckFreeTicketNum(player, systemInfo);
            //チケットの残数を設定する
            SetTicketNum(player.player_login_info.free_ticket_num, systemInfo.m_parameter.DEFAULT_TICKET_NUM, player.player_login_info.ticket_num);
        }
        /**
        * 購入ボタンクリックイベント
        **/
        private void CoinBuyBtnClickHandler()
        {
            GameObject target = GameObjectFactory.Create("Game/Main/Shop/Prefab/CoinBuy", SceneConstant.UIContainer.transform);
        }
        /**
            * チケットmaxと現在のチケットの数を更新する。
            **/
        public void SetTicketNum(int free_ticket_num, int default_Ticket_Num, int ticket_Num)
        {
            // For example free 3, default 5 and ticket 2 give "3/5(2)".
            this.ticket.text = free_ticket_num + "/" + default_Ticket_Num + "(" + ticket_Num + ")";
        }
        /**
            * お金を設定する
            * @param moneyNum お金
            **/
        public void SetMoneyNum(int moneyNum)
        {
            this.money.text = NumberFormat.NumberThreeSprite(moneyNum);
        }
        /**
            * ユーザー名をセットし、取り直します
            **/
        public void SetAndRefreshPlayerName()
        {
            //ユーザ情報を取り直します。
            player = PlayerDataGetter.GetPlayer();
            //ユーザ情報をローカル変数
            PlayerSenceData.playerFirstName = player.first_name;
            // The names are stored in static PlayerSenceData fields before the label is set from
            // the same fresh player.
            PlayerSenceData.playerLastName = player.last_name;
            //ユーザー名を設定する
            this.userName.text = player.first_name + " " + player.last_name; ;
        }
        /**
            * コインを更新する
            * @param coinNum コイン
            **/
        public void SetCoinNum(int coinNum)
        {
            this.coin.text = NumberFormat.NumberThreeSprite(coinNum);
        }
        /**
            * ヘッダーを非表示スライドする
            **/
        public void Hide()
        {
            // The guard keeps repeated Hide calls from restarting the slide or the side menu's
            // hide; isShow flips at once, so a Show right after still runs.
            if (isShow)
            {
                //これでスライドして、終わったらSetVisible(false)を呼び出す
                this.rectTransform.DOAnchorPos(new Vector2(0f, 130f), DURATION)
                    .OnComplete(() =>
                    {
                        // The header object is deactivated only after the 0.5 s slide to y = 130
                        // completes.
                        SetVisible(false);
                    });
                //横のメニューを隠す
                sideMenu.Hide();
                isShow = false;
            }
        }
        /**
            * ヘッダーを可視化し表示スライドする
            **/
        public void Show()
        {
            // Activating first makes the bar visible again even if a finished Hide had deactivated
            // it.
            SetVisible(true);
            if (!isShow)
            {
                // Killing running tweens on the bar stops a pending hide slide, so its OnComplete
                // cannot deactivate the header after it has been shown again.
                this.rectTransform.DOKill();
                this.rectTransform.DOAnchorPos(new Vector2(0f, 0f), DURATION);
                isShow = true;
            }
        }
        /**
         * buyボタン起動状態を変更する
         **/
        public void SetCoinBuyBtn(bool isActive) 
        {
            // Disabling the Button component stops clicks while the object stays visible, showing
            // the other sprite.
            if (isActive)
            {
                this.coinBuy.enabled = true;
                this.coinBuy.GetComponent<Image>().sprite = PrefabImage.Get("Game/Tutorial/Prefab/Image/header_btn_plus");
            }
            else 
            {
                this.coinBuy.enabled = false;
                this.coinBuy.GetComponent<Image>().sprite = PrefabImage.Get("Game/Tutorial/Prefab/Image/btn_plus_50alpha");
            }
        }

        /**
            * ヘッダーを可視化・非可視化する
            **/
        private void SetVisible(bool isShow)
        {
            this.gameObject.SetActive(isShow);
        }

        void OnDestroy()
        {
            coinBuy.onClick.RemoveListener(CoinBuyBtnClickHandler);
        }
    }
}
