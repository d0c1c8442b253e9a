/*
 * Shows the outcome of an event live battle from a server response: the win or lose title, the
 * character art, a random result line, point, money and up-point gains, AP recovery and a fever
 * notice. When fromVS is false, Start reads the response stored in PlayerSenceData; otherwise
 * nothing is loaded until SetResultData is called. SetResultData runs InitData before
 * LiveResultBody because both the body and the totals read the event character that InitData
 * loads. Update repeats the live screen's AP timer, and Back decides whether to fetch a new set of
 * guests before returning.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Events.Jacket;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using GlobalData = Game.Common.GlobalData;

namespace Game.Events.Live
{
    public class EventLiveResult: MonoBehaviour
    {
        public Image animeA;
        public Image animeB;
        public Image result;

        public Text upPointText;

        public Text characterAName;
        public Text characterAFansAdd;
        public Text characterBFansAdd;
        public Text characterATotalFans;
        public Text characterBTotalFans;

        public Image MaxIcon;
        public Text ApNum;
        public Image APIcon;
        public GameObject fever;
        public Text feverTime;

        public Image character;
        public Text message;

        public GameObject animate;

        public Slider Ap;
        public Text apTxt;

        public Button toShop;

        public Text description;

        private int recoveryTime = 60;
        private float increaseInterval = 1f;
        private int increaseMild;
        private bool apUpdate;
        private float delta;
        private bool isWin;

        private UpdateInfoData updateInfoData;

        /// <summary>
        /// Set true before Start runs to stop Start from loading PlayerSenceData.eventResponse.
        /// </summary>
        public bool fromVS;

        public BELAPIInfo apiInfo;

        private EventFeverTime feverTimeScript;

        private bool duringFever;

        /// <summary>
        /// Guest batch size that Back uses to judge whether enough unfought guests remain.
        /// </summary>
        private int guestPlayerCount = 4;
        private EventCharacter eventCharacter;

        private int feverTimes = 5;

        void Start()
        {
            if (!fromVS)
            {
                SetResultData(PlayerSenceData.eventResponse);
            }
        }

        /// <summary>
        /// A first fever takes priority and plays the fever sound and effect; otherwise a win plays
        /// the win sound, passing PlayerBgSound, which restarts the live music. A loss without a
        /// first fever plays nothing.
        /// </summary>
        public void PlayFeverAnima()
        {
            if (isFeverTimeAnimation())
            {
                //fever animetion
                SoundControll.getInstance().CreateSound("fever", "sound");
                GameObjectFactory.Create("Game/Main/Live/Prefab/FeverAnima", SceneConstant.animeEffectContainer.transform);
            }
            else if (isWin)
            {
                //Live win sound
                SoundControll.getInstance().CreateSound("win", "sound", PlayerBgSound);
            }
        }

        private void InitData()
        {
            // Starts the endless rotation loop of the two background images.
            StartAnimation();

            eventCharacter = EventInstance.GetInstance().GetCurrentEventCharacter();

            Ap.value = PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp();
            ApNum.text = PlayerDataGetter.GetPlayer().player_login_info.GetAp().ToString();
            apUpdate = true;
            // The fever script is looked up among this object's children; without one, no fever
            // text or callback is set up.
            feverTimeScript = GetComponentInChildren<EventFeverTime>();
            if (null != feverTimeScript)
            {
                bool isFeverTime = feverTimeScript.isFeverTime();
                if (isFeverTime)
                {
                    feverTimeScript.fevertimeDesc.text = string.Format(LanguageJP.EVENT_LIVE_RESULT_FEVER_TIME, EventInstance.GetInstance().GetEvent().unit_name);
                    feverTimeScript.feverObj.SetActive(true);
                }
                // When fever ends, the script calls UpdateFeverTimeCallBack, which hides the fever
                // object.
                feverTimeScript.UpdateFeverTimeCallBack = UpdateFeverTimeCallBack;
            }
        }

        private void PlayerBgSound()
        {
            SoundControll.getInstance().CreateSound("live", AssetBundleName.bgm.ToString());
        }

        /// <summary>
        /// Order matters: InitData loads eventCharacter, which LiveResultBody and the total points
        /// line below both read.
        /// </summary>
        public void SetResultData(BELResponse response)
        {
            apiInfo = response.API_INFO;
            isWin = apiInfo.is_win;
            updateInfoData = response.UPDATE_INFO;
            InitData();
            LiveResultBody();
            // A loss swaps in the lose title, hides the animate object and shows a shop button;
            // each call adds another click listener.
            if (!apiInfo.is_win)
            {
                result.sprite = PrefabImage.Get("Game/Main/Live/Prefab/Image/title_youlose");
                animate.SetActive(false);
                toShop.gameObject.SetActive(true);
                toShop.onClick.AddListener(BtnToShop);
            }

            characterAName.text = EventInstance.GetInstance().GetEvent().unit_name;
            // The up-point line is shown only for a positive up_point and hidden for 0 or less.
            if (apiInfo.up_point > 0)
            {
                upPointText.text = string.Format(LanguageJP.EVENT_LIVE_RESULT_UP_POINT_TEXT, apiInfo.up_point);
                upPointText.gameObject.SetActive(true);
            }
            else
            {
                upPointText.gameObject.SetActive(false);
            }
            characterAFansAdd.text = "+" + apiInfo.add_point.ToString();
            characterBFansAdd.text = "+" + apiInfo.add_money.ToString();
            characterATotalFans.text = eventCharacter.point.ToString();
            characterBTotalFans.text = PlayerDataGetter.GetPlayer().money.ToString();
        }

        public void SetAPValue()
        {
            // Same refresh as on the live screen: slider and number from player data, with the
            // icon marked full at exactly 100 AP.
            Ap.value = PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp();
            int ap = PlayerDataGetter.GetPlayer().player_login_info.GetAp();
            ApNum.text = ap.ToString();

            if (ap == 100)
            {
                APIcon.fillAmount = 100f;
            }
        }

        private void LiveResultBody()
        {
            // Picks one description at random from the master entries for this character and
            // outcome. Random.Next(0, 0) returns 0, and an empty list becomes null, so no index is
            // read and the text is left blank.
            List<MLiveResultDescription> liveResultList = GlobalData.MasterData.GetLiveResultDescription(eventCharacter.m_event_character_id, apiInfo.is_win);
            int index = new System.Random().Next(0, liveResultList.Count);
            MLiveResultDescription mliveResultDescription = liveResultList.Count == 0 ? null : liveResultList[index];
            // Character art comes from the event character asset bundle, named image_resource_name
            // plus _live_win or _live_lose; each call adds a new sprite setter component.
            if (apiInfo.is_win)
            {
                gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.eventCharacter.ToString(), GlobalData.MasterData.GetMEventCharacter(eventCharacter.m_event_character_id).image_resource_name + "_live_win", character);
            }
            else
            {
                gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.eventCharacter.ToString(), GlobalData.MasterData.GetMEventCharacter(eventCharacter.m_event_character_id).image_resource_name + "_live_lose", character);
            }
            description.text = mliveResultDescription != null ? mliveResultDescription.description : string.Empty;
        }

        private void BtnToShop()
        {
            GameObject create = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopJacketDlg", SceneConstant.UIContainer.transform);
        }

        private void UpdateFeverTimeCallBack()
        {
            fever.SetActive(false);
        }

        /// <summary>
        /// Counts AP recovery like the live screen: one slider step down per 60 accumulated
        /// seconds, a label of 100 minus the slider, and a once-a-second icon fill of increaseMild
        /// / 60 that resets after reaching full. Unlike the live screen, it neither fills the icon
        /// at 0 nor polls fever.
        /// </summary>
        private void Update()
        {
            if (!apUpdate)
            {
                return;
            }
            if (Ap.value > 0)
            {
                delta += Time.deltaTime;
                if (delta > recoveryTime)
                {
                    delta = 0;
                    Ap.value--;
                    ApNum.text = (100 - Ap.value).ToString();

                    if (Ap.value == 0)
                    {
                        ApNum.gameObject.SetActive(false);
                        MaxIcon.gameObject.SetActive(true);
                    }
                }
                increaseInterval += Time.deltaTime;
                if (increaseInterval >= 1)
                {
                    float increaseLength = 1 * (1f * increaseMild / recoveryTime);
                    increaseMild++;
                    if (APIcon.fillAmount >= 1)
                    {
                        APIcon.fillAmount = 0;
                    }
                    else
                    {
                        APIcon.fillAmount = increaseLength;
                    }
                    increaseInterval = 0;
                    if (increaseMild >= recoveryTime)
                    {
                        increaseMild = 0;
                    }
                }
            }
        }

        private void StartAnimation()
        {

            // Rotates A to -180 and B to 180 over 2 seconds; only A's completion chains to
            // ResetBegin, which turns both back to 0 and chains here again, so the two calls loop
            // each other.
            animeA.rectTransform.DORotate(new Vector3(0, 0, -180), 2, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(ResetBegin);
            animeB.rectTransform.DORotate(new Vector3(0, 0, 180), 2, RotateMode.Fast).SetEase(Ease.Linear);

        }

        private void ResetBegin()
        {
            animeA.rectTransform.DORotate(new Vector3(0, 0, 0), 2, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(StartAnimation);
            animeB.rectTransform.DORotate(new Vector3(0, 0, 0), 2, RotateMode.Fast).SetEase(Ease.Linear);

        }

        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        public bool isFeverTimeAnimation()
        {
            bool isFeverTime = false;
            // The fever animation is shown only for the response that first triggers fever.
            if (apiInfo.is_first_fever)
            {
                isFeverTime = true;
            }
            else
            {
                isFeverTime = false;
            }
            return isFeverTime;
        }

        /// <summary>
        /// Fetches a new guest batch when none has been fought yet or too few would remain for a
        /// full batch of four; otherwise it returns directly. Example: with 10 guests in total and
        /// 7 fought, 7 + 4 = 11 &gt; 10, so a fetch runs first.
        /// </summary>
        public void Back()
        {
            if (PlayerSenceData.eventHadPKGuestList.Count == 0 || PlayerSenceData.eventHadPKGuestList.Count + guestPlayerCount > PlayerSenceData.eventTotalNum)
            {
                EventLiveGuestInfo();
            }
            else
            {
                ViewController.GetInstance().Back(null, true);
            }
        }

        private void EventLiveGuestInfo()
        {
            // The fetch logic is a component added here, and its callback is assigned before
            // launch is set.
            BELEventLivePKGuestLogic eventLiveGuestLogic = gameObject.AddComponent<BELEventLivePKGuestLogic>();
            eventLiveGuestLogic.functionDel = EventLiveGuestCallBack;
            eventLiveGuestLogic.launch = true;
        }

        private void EventLiveGuestCallBack(bool success, object obj)
        {
            // Navigates back whether or not the fetch succeeded.
            ViewController.GetInstance().Back(null, true);
        }
    }
}
