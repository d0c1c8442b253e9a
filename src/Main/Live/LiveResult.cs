/*
 * Shows the outcome of one live battle: a win or lose banner, the fans and money gained by the two
 * characters of the current group, a randomly chosen character comment, and a running AP gauge.
 * SetResultData is the entry point. Start calls it with PlayerSenceData.response unless fromVS is
 * set; LiveVSConfirm sets that flag and calls SetResultData directly. SetResultData stores the API
 * info, picks the comment, fills the texts and images, and then calls InitData. InitData starts
 * the looping rotation tweens, reads the current AP and enables the per-frame AP countdown in
 * Update. Back either reloads the guest list from the server or returns to the previous view.
 */
using System;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Game.Main;
using Game.Tutorial;
using UnityEngine.Events;
using Player = Game.Api.Model.PlayerSignIn.Player;

namespace Game.Main.Live
{
    public class LiveResult : MonoBehaviour
    {

        public Image animeA;
        public Image animeB;

        public Image result;
        public Image characterAImg;
        public Image characterBImg;
        public Text characterAName;
        public Text characterBName;
        public Text characterAFansAdd;
        public Text characterBFansAdd;
        public Text characterATotalFans;
        public Text characterBTotalFans;
        public Text totalFansAdd;
        public Text totalFans;
        public Text moneyAdd;
        public Text totalMoney;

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

        /// <summary>
        /// Set to true by a caller that supplies the response itself, so Start does not load
        /// PlayerSenceData.response over it.
        /// </summary>
        public bool fromVS = false;

        public BELAPIInfo apiInfo;
        /// <summary>
        /// Also serves as the number of one-second steps in the icon fill cycle in Update.
        /// </summary>
        private int recoveryTime = 60; //回复时间以秒为单位
        /// <summary>
        /// Starts at 1 so the icon fill is updated on the first frame that Update runs past its
        /// gate.
        /// </summary>
        private float increaseInterval = 1.0f;
        private PlayerCharacterGroup currentPlayerGroup;

        private FeverTime feverTimeScript;

        /// <summary>
        /// Added to the count of guests already fought in Back. If the sum exceeds
        /// PlayerSenceData.totalNum, a new guest list is requested.
        /// </summary>
        private int guestPlayerCount = 4;
        /// <summary>
        /// Gate for Update; it stays false until InitData has copied the AP values into the slider
        /// and label.
        /// </summary>
        private bool apUpdate = false;
        private bool isWin = false;
        private float delta = 0.0f;
        /// <summary>
        /// Step counter running from 0 to recoveryTime-1 that drives APIcon.fillAmount in Update.
        /// </summary>
        private int increaseMild;
        private PlayerCharacter currentCharacter;
        private UpdateInfoData updateInfoData;

        private int feverTimes = 5;

        private bool duringFever = false;
        private void Start()
        {
            if (!fromVS)
            {
                SetResultData(PlayerSenceData.response);
            }
        }

        /// <summary>
        /// Called when the PK animation ends. A first fever shows the fever effect with its sound.
        /// Otherwise a win plays the win sound with PlayerBgSound as its callback. A loss without
        /// fever plays nothing.
        /// </summary>
        public void PlayFeverAnima()
        {
            if (isFeverTimeAnimation())
            {
                SoundControll.getInstance().CreateSound("fever", "sound", null);
                GameObjectFactory.Create("Game/Main/Live/Prefab/FeverAnima",
                    SceneConstant.animeEffectContainer.transform);

            }
            else
            {
                if (isWin)
                {
                    SoundControll.getInstance().CreateSound(
                        "win",
                        "sound",
                        PlayerBgSound
                    );
                }
            }
        }

        /// <summary>
        /// Starts the looping tween, copies the player's AP into the slider and label, and then
        /// turns on the Update countdown. If a FeverTime child exists, it gets a callback that
        /// hides the fever panel.
        /// </summary>
        private void InitData()
        {
            StartAnimation();
            Ap.value = (float)(PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp());
            ApNum.text = PlayerDataGetter.GetPlayer().player_login_info.GetAp().ToString();
            apUpdate = true;
            feverTimeScript = GetComponentInChildren<FeverTime>();
            if (null != feverTimeScript)
            {
                feverTimeScript.isFeverTime();
                feverTimeScript.UpdateFeverTimeCallBack = UpdateFeverTimeCallBack;
            }

            // For a tutorial user on page L000, the tutorial moves to its next live page once the
            // result is shown.
            if (TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentPageNum == "L000")
            {
		            TutorialController.getInstance().ShowTutorialMain().LivePageNext();
            }
        }

        /// <summary>
        /// Refreshes the gauge from the player's login info. Only an AP of exactly 100 touches the
        /// icon fill.
        /// </summary>
        public void SetAPValue()
        {
            int value = PlayerDataGetter.GetPlayer().player_login_info.GetAp();
            Ap.value = (float)(PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp());
            ApNum.text = value.ToString();
            if (value == 100)
            {
                APIcon.fillAmount = 100;
            }
        }

        void PlayerBgSound()
        {
            SoundControll.getInstance().CreateSound("live", AssetBundleName.bgm.ToString(), null);
        }

        /// <summary>
        /// Live.isNew is cleared on either path. A new guest list is requested when no guest has
        /// been fought yet, or when adding guestPlayerCount would exceed totalNum. For example,
        /// with totalNum 10 and 7 fought, 7 + 4 = 11 &gt; 10, so the list is reloaded; otherwise
        /// the view goes straight back.
        /// </summary>
        public void Back()
        {
            Live.isNew = false;
            if (PlayerSenceData.hadPKGuestList.Count == 0
                || PlayerSenceData.hadPKGuestList.Count + guestPlayerCount > PlayerSenceData.totalNum)
            {
                LivePKDataInit();
            }
            else
            {
                ViewController.GetInstance().Back(null, true);
            }

        }

        /// <summary>
        /// Adds a new BELGuestPlayerListLogic component on each call; its result comes back through
        /// GuestPlayerLogicCallBack.
        /// </summary>
        private void LivePKDataInit()
        {
            BELGuestPlayerListLogic bELGuestPlayerListLogic = gameObject.AddComponent<BELGuestPlayerListLogic>();
            bELGuestPlayerListLogic.functionDel = GuestPlayerLogicCallBack;
            bELGuestPlayerListLogic.launch = true;
        }

        /// <summary>
        /// Navigates back only on success; on failure the result view stays open.
        /// </summary>
        private void GuestPlayerLogicCallBack(bool success, object obj)
        {
            if (success)
            {
                ViewController.GetInstance().Back(null, true);
            }
        }

        /// <summary>
        /// Order matters here. apiInfo and currentPlayerGroup must be set before
        /// GetRandomCharacter, which reads both, and InitData runs last, after all labels are
        /// filled. A loss swaps in the lose banner, hides the win animation and shows a shop
        /// button.
        /// </summary>
        public void SetResultData(BELResponse response)
        {

            apiInfo = response.API_INFO;

            isWin = apiInfo.is_win;
            updateInfoData = response.UPDATE_INFO;

            currentPlayerGroup =
                BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());

            GetRandomCharacter();
            if (!apiInfo.is_win)
            {
                result.sprite = PrefabImage.Get("Game/Main/Live/Prefab/Image/title_youlose");
                animate.SetActive(false);
                toShop.gameObject.SetActive(true);
                toShop.onClick.AddListener(BtnToShop);
            }

            // A and B are the left and right characters of the group, matched against
            // left_m_character_id. Their fan gains therefore line up with left_character_add_fan
            // and right_character_add_fan.
            PlayerCharacter characterA = GetPlayerCharacter(currentPlayerGroup, true);
            PlayerCharacter characterB = GetPlayerCharacter(currentPlayerGroup, false);

            MCharacter a_mcharacter = MasterData.GetMcharacter(characterA.m_character_id);
            MCharacter b_mcharacter = MasterData.GetMcharacter(characterB.m_character_id);
            characterAName.text = a_mcharacter.name;
            characterBName.text = b_mcharacter.name;

            characterAImg.sprite =
                PrefabImage.Get("Game/Main/Live/Prefab/Image/liveResult_" + a_mcharacter.id);
            characterBImg.sprite =
                PrefabImage.Get("Game/Main/Live/Prefab/Image/liveResult_" + b_mcharacter.id);

            characterAFansAdd.text = "+" + apiInfo.left_character_add_fan.ToString();
            characterBFansAdd.text = "+" + apiInfo.right_character_add_fan.ToString();
            characterATotalFans.text = characterA.fan_num.ToString();
            characterBTotalFans.text = characterB.fan_num.ToString();

            // Both totals are sums of the two sides; for example, gains of 30 and 20 show +50.
            totalFansAdd.text = "+" + (apiInfo.left_character_add_fan + apiInfo.right_character_add_fan).ToString();
            totalFans.text = (characterA.fan_num + characterB.fan_num).ToString();

            moneyAdd.text = "+" + apiInfo.add_money.ToString();
            totalMoney.text = PlayerDataGetter.GetPlayer().money.ToString();

            InitData();
        }

        /// <summary>
        /// 获取特定的角色信息
        /// </summary>
        /// <returns></returns>
        private PlayerCharacter GetPlayerCharacter(PlayerCharacterGroup characterGroup, bool left)
        {
            if (left)
            {
                if (characterGroup.left_m_character_id == characterGroup.player_character_list[0].m_character_id)
                {
                    return characterGroup.player_character_list[0];
                }
                else
                {
                    return characterGroup.player_character_list[1];
                }
            }
            else
            {
                if (characterGroup.left_m_character_id != characterGroup.player_character_list[0].m_character_id)
                {
                    return characterGroup.player_character_list[0];
                }
                else
                {
                    return characterGroup.player_character_list[1];
                }
            }
        }

        /// <summary>
        /// 随机获取一个角色进行评论
        /// </summary>
        private void GetRandomCharacter()
        {
            // Next's upper bound is exclusive, so the index falls in [0, Count).
            int random = new System.Random().Next(0, currentPlayerGroup.player_character_list.Count);
            currentCharacter = currentPlayerGroup.player_character_list[random];
            LiveResultBody();
        }

        /// <summary>
        /// 评论
        /// </summary>
        private void LiveResultBody()
        {
            // Descriptions are filtered by character and by win or loss. One is chosen at random,
            // its image is loaded into the character slot from the live bundle, and its text fills
            // description.
            List<MLiveResultDescription> liveResults =
                MasterData.GetLiveResultDescription(currentCharacter.m_character_id, apiInfo.is_win);

            int random = new System.Random().Next(0, liveResults.Count);
            MLiveResultDescription result = liveResults.Count == 0 ? liveResults[0] : liveResults[random];
            gameObject.AddComponent<AssetBundleSpriteSetter>()
                .CreateSprite(AssetBundleName.live.ToString(), result.image_resource_name, character);
            description.text = result.description;
        }

        void BtnToShop()
        {
            GameObject go = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopJacketDlg", SceneConstant.UIContainer.transform);
        }

        void UpdateFeverTimeCallBack()
        {
            fever.SetActive(false);
        }
        //动画
        private void StartAnimation()
        {
            // StartAnimation and ResetBegin call each other when animeA's tween completes. animeA
            // swings to -180 degrees and back, and animeB to 180 and back, repeating every 2
            // seconds while the object lives. animeB stays in step only because it uses the same
            // duration.
            animeA.rectTransform
                .DORotate(new Vector3(0f, 0f, -180f), 2f, RotateMode.Fast)
                .SetEase(Ease.Linear).OnComplete(ResetBegin);
            ;
            animeB.rectTransform
                .DORotate(new Vector3(0f, 0f, 180f), 2f, RotateMode.Fast)
                .SetEase(Ease.Linear);
            ;
        }

        void ResetBegin()
        {
            animeA.rectTransform
                .DORotate(new Vector3(0f, 0f, 0f), 2f, RotateMode.Fast)
                .SetEase(Ease.Linear).OnComplete(StartAnimation);
            ;
            animeB.rectTransform
                .DORotate(new Vector3(0f, 0f, 0f), 2f, RotateMode.Fast)
                .SetEase(Ease.Linear);
            ;
        }

        /// <summary>
        /// Runs only after InitData and while the slider is above 0. Every recoveryTime seconds the
        /// slider drops by 1 and the label shows 100 minus the slider: a slider of 40 becomes 39
        /// and the label 61. At 0 the number is swapped for the max icon and updates stop.
        /// Separately, about once a second the icon fill is set to step/recoveryTime (step 30 of 60
        /// gives 0.5), and the step restarts at 0 after recoveryTime steps.
        /// </summary>
        void Update()
        {
            if(!apUpdate)
                return;
            if (Ap.value > 0)
            {
                delta += Time.deltaTime;
                if (delta > recoveryTime)
                {
                    delta = 0;
                    Ap.value = Ap.value - 1;
                    ApNum.text = (100 - Ap.value).ToString();
                    if (Ap.value == 0)
                    {
                        ApNum.gameObject.SetActive(false);
                        MaxIcon.gameObject.SetActive(true);
                        //ap满了
                    }
                }

                increaseInterval += Time.deltaTime;
                if (increaseInterval >= 1.0f)
                {
                    float result = 1.0f * ((float) increaseMild / recoveryTime);
                    increaseMild++;
                    if (APIcon.fillAmount >= 1)
                    {
                        APIcon.fillAmount = 0;
                    }
                    else
                    {
                        APIcon.fillAmount = result;
                    }

                    increaseInterval = 0;
                    if (increaseMild >= recoveryTime)
                    {
                        increaseMild = 0;
                    }

                }
            }
        }

        /// <summary>
        /// Shows the shared header each time this page becomes active.
        /// </summary>
        private void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        /// <summary>
        /// Returns apiInfo.is_first_fever, so SetResultData must have run first.
        /// </summary>
        public bool isFeverTimeAnimation()
        {
            bool tmp = false;
            if (apiInfo.is_first_fever)
            {
                tmp = true;
            }
            else
            {
                tmp = false;
            }

            return tmp;
        }

    }

}
