/*
 * Shows one rival guest as a card. SetData fills the name, a score line, a half-size jacket photo
 * in container and a background chosen by index. A tap clones container and hands the clone, with
 * the stored guest, to a delegate the caller sets: the normal one or the event one, depending on
 * the event flag read in Start.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Assetbundle;
using Game.Common.Delegate;
using UnityEngine;
using UnityEngine.UI;
using Game.Events.Jacket;
using Game.Common.Api.Model;

namespace Game.Common.MyJacketImage
{
    public class CustomerJacketImage : MonoBehaviour
    {
        //戻りの場所を設定
        public Delegate.DelegateConstant.LiveInfo sendLiveInfo;

        // ゲストライブ情報送るためのデリゲート
        public Delegate.DelegateConstant.EventLiveInfo sendEventLiveInfo;

        //ボタン
        public Button button;
        //名前
        public Text nameText;
        //ファン
        public Text fansText;
        //画像表示
        public Image image;
        //ライブデータ送信用コンテナ
        public Transform container;


        //user_id入れるよう
        private GuestPlayer guest;

        
        // イベント時のユーザーデータ
        private EventGuestPlayer eventGuest;


        /**
            * 呼び出された瞬間が初期化
            **/
        void Start() 
        {
            // The handler is chosen once here, so the SetData overload used must fill the matching
            // guest field, and the matching delegate must be assigned.
            if (!EventInstance.GetInstance().isEvent)
            {
                this.button.onClick.AddListener(BtnOnClickHandler);
            }
            else 
            {
                this.button.onClick.AddListener(BtnEventLiveClick);
            }
        }

        /**
         * オブジェクト削除した時
         **/
        void OnDestroy() 
        {
            button.onClick.RemoveListener(BtnOnClickHandler);
        }

        /// <summary>
        /// イベント情報でのボタンクリック
        /// </summary>
        private void BtnEventLiveClick()
        {
            // The clone includes the jacket photo SetData built inside container; an unassigned
            // delegate makes this call throw NullReferenceException.
            GameObject gameObject = Instantiate(container.gameObject);
            sendEventLiveInfo(gameObject, this.eventGuest);
        }

        /**
            * 呼び出しボタンを押した時だったりの処理
            **/
        public void BtnOnClickHandler()
        {
            GameObject gameObject = Instantiate(container.gameObject);
            sendLiveInfo(gameObject, this.guest);
        }

        /**
            * お客さんの情報を登録する
            * @param jacketData ジャケット情報
            * @param guest お客さん
            * @param i 背景画像の番号
            **/
        public void SetData(JacketData jacketData, GuestPlayer guest, int i)
        {
            this.guest = guest;
            this.nameText.text = guest.player_name;
            // Sums the fans of the first two characters, so the list needs at least two entries;
            // 120 and 30 show "150 Fans".
            this.fansText.text = (guest.player_character_list[0].fan_num + guest.player_character_list[1].fan_num) + " Fans";
            // The photo is made half size under container; i then picks the background, 0 loading
            // Live_bg_Rival01 and 2 loading Live_bg_Rival03.
            JacketImage.Create(jacketData, this.container, true);
            //Background画像
            image.sprite = Game.Util.PrefabImage.Get("Game/Main/Live/Prefab/Image/Live_bg_Rival0" + (i + 1));
        }

        /// <summary>
        ///  イベント情報をセットする
        /// </summary>
        /// <param name="jacketData"></param>
        /// <param name="eventGuest"></param>
        /// <param name="i"></param>
        public void SetData(JacketData jacketData, EventGuestPlayer eventGuest, int i)
        {
            this.eventGuest = eventGuest;
            this.nameText.text = eventGuest.player_name;
            // The event card shows the event's unit name and the guest's point total in place of
            // fans.
            this.fansText.text = EventInstance.GetInstance().GetEvent().unit_name + " " + eventGuest.point;
            EventJacketImage.Create(jacketData, this.container, true);
            //Background画像
            image.sprite = Game.Util.PrefabImage.Get("Game/Main/Live/Prefab/Image/Live_bg_Rival0" + (i + 1));

        }
       
    }
}
