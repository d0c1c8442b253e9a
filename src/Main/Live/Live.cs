/*
 * Runs the Live page. It loads guest players, fresh from the server on a new visit or otherwise
 * from the cached list, and picks up to four not yet fought. Each pick gets a jacket card whose
 * click opens a versus or AP dialog. Update counts AP recovery on the slider, animates the
 * recovery icon on a one-second tick, and ends fever time through LiveInfo once its FeverTime
 * reports it is over. A repeating invoke swaps two lights every second, and OnDestroy unhooks the
 * buttons and re-arms the fresh-load path for the next visit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Common.Sound;
using Game.Common.Scene;
using Game.Common.Assetbundle;
using Game.Api.Model.PlayerSignIn;
using Game.Common.View;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Data;
using Game.Common.MyJacketImage;
using Game.Common.Delegate;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Tutorial;

namespace Game.Main.Live
{
    public class Live : MonoBehaviour
    {
        public Button BackBtn;
        public Button JacketBtn;
        public Slider Ap;
        public Image MaxIcon;
        public Text ApNum;
        public Image APIcon;
        private float delta;
        /// <summary>
        /// Upper bound on how many guest cards are shown at once; longer lists are sampled at
        /// random by GetRandomItem.
        /// </summary>
        private int guestPlayerCount = 4;
        /// <summary>
        /// AP needed to start a battle; LiveInfoHandler compares the player's current AP against
        /// it.
        /// </summary>
        private int battleAp = 20;
        private string rightBodyName;
        private string rightFaceName;
        private string rightMakingName;
        private string leftBodyName;
        private string leftFaceName;
        private string leftMakingName;
        private string backgroundName;
        private string effectName;
        private string logoName;
        /// <summary>
        /// Card objects created by RandomGuestPlayer, kept so the next refresh can destroy them.
        /// </summary>
        private List<GameObject> customJacketImageList = new List<GameObject>();
        private List<GuestPlayer> challengerList;
        /// <summary>
        /// Tick counter for the recovery icon, running from 0 to recoveryTime minus 1; each
        /// one-second tick fills the icon to increaseMild / recoveryTime.
        /// </summary>
        private int increaseMild;
        public Transform light;
        public Transform turnlight;
        private LiveInfo liveInfo;
        private FeverTime feverTimeScript;
        /// <summary>
        /// Seconds of Update time per slider step, and also the number of icon ticks per fill
        /// cycle.
        /// </summary>
        private int recoveryTime = 60;
        public Transform customerJacketImageParent;
        public Button resetBtn;
        /// <summary>
        /// Static, so it outlives this page. When true, Start clears the fought list and refetches
        /// guests; when false, Start reuses the cached list.
        /// </summary>
        public static bool isNew = true;
        private bool apUpdate;
        /// <summary>
        /// Starts at 1 so the first Update that passes the slider check runs a tick at once.
        /// </summary>
        private float increaseInterval = 1.0f;

        void Start()
        {
            SoundControll.getInstance().CreateSound("live", AssetBundleName.bgm.ToString());
            // The fresh path builds cards later in GuestPlayerLogicCallBack; the cached path
            // builds them right now.
            if (isNew)
            {
                PlayerSenceData.hadPKGuestList.Clear();
                LivePKDataInit();
            }
            else
            {
                RandomGuestPlayer(ConvertToList(PlayerDataGetter.GetGuestPlayerList()));
            }

            // Slider and label are read once here; Update then counts the slider down locally.
            Ap.value = PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp();
            ApNum.text = PlayerDataGetter.GetPlayer().player_login_info.GetAp().ToString();
            apUpdate = true;

            BackBtn.onClick.AddListener(BackBtnOnClickHandler);
            JacketBtn.onClick.AddListener(JacketBtnOnClickHandler);
            // LiveInfo must be a child of this object; its FeverTime is read only after SetData
            // has looked it up.
            liveInfo = GetComponentInChildren<LiveInfo>();
            liveInfo.SetData(PlayerDataGetter.GetPlayerCharacterGroupDictionary());
            feverTimeScript = liveInfo.feverTimeScript;

            // Swaps the two light positions every second starting now, giving an alternating
            // flash.
            InvokeRepeating("StartLight", 0, 1.0f);

            if (TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentPageNum == "L000")
            {
                TutorialController.getInstance().ShowTutorialMain().LivePageNext();
            }
        }
        void LivePKDataInit()
        {
            // Added as a component of this object, so it lives as long as the page;
            // GuestPlayerLogicCallBack receives its result.
            BELGuestPlayerListLogic logic = gameObject.AddComponent<BELGuestPlayerListLogic>();
            logic.functionDel = GuestPlayerLogicCallBack;
            logic.launch = true;
        }
        void GuestPlayerLogicCallBack(bool success, object obj)
        {
            // On failure nothing is built, and the page shows no guest cards.
            if (success)
            {
                RandomGuestPlayer(ConvertToList(PlayerDataGetter.GetGuestPlayerList()));
            }
        }
        void StartLight()
        {

            Vector3 pos = turnlight.localPosition;
            turnlight.localPosition = light.localPosition;
            light.localPosition = pos;
        }

        /// <summary>
        /// 返回按钮点击事件
        /// </summary>
        void BackBtnOnClickHandler()
        {
            ViewController.GetInstance().Back(null);
        }

        /// <summary>
        /// 曲绘按钮点击事件
        /// </summary>
        void JacketBtnOnClickHandler()
        {
            StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer);
        }

        /// <summary>
        /// Lives the info handler.
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="guest">Guest.</param>
        void LiveInfoHandler(GameObject go, GuestPlayer guest)
        {
            // Three outcomes, checked in order: enough AP opens the versus confirmation for the
            // clicked card; otherwise a held AP-recovery item opens the add dialog; otherwise the
            // lack dialog opens. Example: AP 15 with two recovery items gives the add dialog.
            int ap = PlayerDataGetter.GetPlayer().player_login_info.GetAp();
            PlayerItem item = BELLocalPlayerData.GetPlayerItemByType((int)ItemType.ApRecovery);
            if (ap >= battleAp)
            {
                GameObject vsDlg = GameObjectFactory.Create("Game/Main/Live/Prefab/LiveVSConfirm", SceneConstant.UIContainer.transform);
                LiveVSConfirm confirm = vsDlg.GetComponent<LiveVSConfirm>();
                confirm.SetData(go, guest);
            }
            else if (item != null && item.num > 0)
            {
                GameObject canGetdlg = GameObjectFactory.Create("Game/Main/Live/Prefab/AddLPDlg", SceneConstant.UIContainer.transform);
                AddLPDlg dlg = canGetdlg.GetComponent<AddLPDlg>();
                // After an item is used, the dialog calls SetAPValue so the slider and label on
                // this page catch up.
                dlg.setAPValueHandler = SetAPValue;
            }
            else
            {
                GameObject getJacketDlg = GameObjectFactory.Create("Game/Main/Live/Prefab/LPLackDlg", SceneConstant.UIContainer.transform);
                LPLackDlg dlg = getJacketDlg.GetComponent<LPLackDlg>();
            }
        }


        /// <summary>
        /// 改变AP的价值
        /// </summary>
        public void SetAPValue()
        {
            // Reads the stored AP again instead of relying on the locally counted slider value.
            int ap = PlayerDataGetter.GetPlayer().player_login_info.GetAp();
            Ap.value = PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp();
            ApNum.text = ap.ToString();
            if (ap == 100)
            {
                APIcon.fillAmount = 100;
            }           
        }


        /// <summary>
        /// 重置按钮
        /// </summary>
        void ResetBtnClick()
        {
            List<GuestPlayer> guestPlayerList = new List<GuestPlayer>();

            // With nothing to pick from, the existing cards are left as they are.
            if (PlayerDataGetter.GetGuestPlayerList().Count == 0)
            {
                return;
            }

            foreach (var item in PlayerDataGetter.GetGuestPlayerList())
            {
                guestPlayerList.Add(item.Value);
            }

            RandomGuestPlayer(guestPlayerList);
        }

        /// <summary>
        /// 随机获取List数据
        /// </summary>
        void RandomGuestPlayer(List<GuestPlayer> guestPlayerList)
        {
            List<GuestPlayer> _guestPlayerList = new List<GuestPlayer>();
            // StartCoroutine by name runs DestroyGameObject up to its first yield right away. The
            // old cards are therefore queued for destruction and both lists cleared before the new
            // cards are added below.
            if (customJacketImageList.Count > 0)
            {
                StartCoroutine("DestroyGameObject");
            }

            //有guestPlayer 没有战斗 获取goustPlayer
            if (PlayerSenceData.hadPKGuestList.Count > 0)
            {
                // Guests already battled this session are skipped by player_id. Example: guests 3,
                // 8 and 12, with 8 already fought, leave 3 and 12.
                foreach (var guestPlayer in guestPlayerList)
                {
                    if (!PlayerSenceData.hadPKGuestList.Contains(guestPlayer.player_id))
                    {
                        _guestPlayerList.Add(guestPlayer);
                    }
                }
            }
            else
            {
                // No exclusions, so the caller's list is used directly; every caller passes a
                // freshly built list.
                _guestPlayerList = guestPlayerList;
            }

            //开战玩家数量
            if (_guestPlayerList.Count > guestPlayerCount)
            {
                // Five or more remaining guests are sampled down to four; four or fewer are all
                // shown.
                challengerList = GetRandomItem(_guestPlayerList);
            }
            else
            {
                challengerList = _guestPlayerList;
            }

            for (int i = 0; i < challengerList.Count; i++)
            {
                GuestPlayer guestPlayer = challengerList[i];
                // GetPlayerCharacter decides each side by left_m_character_id; right takes the
                // isLeft true result and left takes the other.
                PlayerCharacter right = GetPlayerCharacter(guestPlayer, true);
                PlayerCharacter left = GetPlayerCharacter(guestPlayer, false);

                rightBodyName = PlayerJacketData.GetImageResource(right.m_character_id, right.body_m_jacket_material_id);
                rightFaceName = PlayerJacketData.GetImageResource(right.m_character_id, right.face_m_jacket_material_id);
                rightMakingName = PlayerJacketData.GetImageResource(right.m_character_id, right.making_m_jacket_material_id);

                leftBodyName = PlayerJacketData.GetImageResource(left.m_character_id, left.body_m_jacket_material_id);
                leftFaceName = PlayerJacketData.GetImageResource(left.m_character_id, left.face_m_jacket_material_id);
                leftMakingName = PlayerJacketData.GetImageResource(left.m_character_id, left.making_m_jacket_material_id);
                // Background, effect and logo are not tied to a character, so they are looked up
                // with character id 0.
                backgroundName = PlayerJacketData.GetImageResource(0, guestPlayer.background_m_jacket_material_id);
                effectName = PlayerJacketData.GetImageResource(0, guestPlayer.effect_m_jacket_material_id);
                logoName = PlayerJacketData.GetImageResource(0, guestPlayer.logo_m_jacket_material_id);

                JacketData imageJacket = new JacketData(leftBodyName, leftFaceName, leftMakingName,
                    rightBodyName, rightFaceName, rightMakingName, backgroundName, effectName, logoName);

                GameObject img = GameObjectFactory.Create("Game/Main/Live/Prefab/CustomerJacketImage", customerJacketImageParent);

                CustomerJacketImage jacketImage = img.GetComponent<CustomerJacketImage>();
                // The card receives its index in challengerList along with its images and guest.
                jacketImage.SetData(imageJacket, challengerList[i], i);
                // Each card reports clicks back through LiveInfoHandler with its own object and
                // guest.
                jacketImage.sendLiveInfo += LiveInfoHandler;
                customJacketImageList.Add(img);
            }
        }

        /// <summary>
        /// Raises the enable event.
        /// 
        /// show header
        /// </summary>
        void OnEnable()
        {
            // The header may be absent, in which case nothing is shown.
            if (SceneConstant.sceneContainer.header != null)
            {
                SceneConstant.sceneContainer.header.Show();
            }
        }
        /// <summary>
        /// Gets the random item.随机 取guestCount个list 里面的数据
        /// </summary>
        /// <returns>The random item.</returns>
        /// <param name="guestPlayerList">Guest player list.</param>
        List<GuestPlayer> GetRandomItem(List<GuestPlayer> guestPlayerList)
        {
            List<GuestPlayer> newGuestPlayerList = new List<GuestPlayer>();
            // Draws random indices until guestPlayerCount distinct guests are collected, skipping
            // repeats. It needs at least that many entries to finish; RandomGuestPlayer calls it
            // only for longer lists.
            while (newGuestPlayerList.Count < guestPlayerCount)
            {
                var y = new System.Random().Next(0, guestPlayerList.Count);
                if (!newGuestPlayerList.Contains(guestPlayerList[y]))
                    newGuestPlayerList.Add(guestPlayerList[y]);
            }
            return newGuestPlayerList;
        }
        /// <summary>
        /// Destroies the GameObject.异步销毁GameObject
        /// </summary>
        /// <returns>The GameObject.</returns>
        System.Collections.IEnumerator DestroyGameObject()
        {
            // Runs synchronously when started, before RandomGuestPlayer assigns the new
            // challengerList.
            challengerList.Clear();
            foreach (var item in customJacketImageList)
            {
                // Destroy is deferred to the end of the frame, so the old cards disappear after
                // this frame's new ones are already added.
                Object.Destroy(item);
            }

            customJacketImageList.Clear();
            yield return 1;
        }
        void OnDestroy()
        {
            // Re-arms the fresh-fetch path for the next Live page instance.
            isNew = true;
            BackBtn.onClick.RemoveListener(BackBtnOnClickHandler);
            JacketBtn.onClick.RemoveListener(JacketBtnOnClickHandler);
        }

        /// <summary>
        /// 获取player character.
        /// </summary>
        /// <returns>The jacket player character.</returns>
        /// <param name="guestPlayer">Guest player.</param>
        /// <param name="isLeft">If set to <c>true</c> is left.</param>
        private PlayerCharacter GetPlayerCharacter(GuestPlayer guestPlayer, bool isLeft = true)
        {
            PlayerCharacter playerCharacter = null;
            // Assumes at least two entries in player_character_list. If entry 0 is the guest's
            // left character, left is entry 0 and right is entry 1; otherwise the two are swapped.
            // Example: entries with ids 7 and 9 and a left id of 9 give left as entry 1 and right
            // as entry 0.
            PlayerCharacter alwaysleft = guestPlayer.player_character_list[0];

            if (alwaysleft.m_character_id == guestPlayer.left_m_character_id)
            {
                if (!isLeft)
                {
                    playerCharacter = guestPlayer.player_character_list[1];
                }
                else
                {
                    playerCharacter = guestPlayer.player_character_list[0];
                }
            }
            else
            {
                if (!isLeft)
                {
                    playerCharacter = guestPlayer.player_character_list[0];
                }
                else
                {
                    playerCharacter = guestPlayer.player_character_list[1];
                }
            }
            return playerCharacter;
        }

        //AP回复
        void Update()
        {
            // Stays idle until Start has loaded the slider from player data.
            if (!apUpdate)
            {
                return;
            }

            // The slider holds missing AP, and the label shows 100 minus it. At 0 AP is full, and
            // only the fever check still runs.
            if (Ap.value > 0)
            {
                delta += Time.deltaTime;
                // Example: a recoveryTime of 60 gives one slider step, one AP point on the label,
                // after a little over 60 seconds; delta restarts at 0 rather than carrying the
                // overflow.
                if (delta > recoveryTime)
                {
                    delta = 0;
                    Ap.value--;
                    ApNum.text = (100 - Ap.value).ToString();
                    // Reaching full AP swaps the number for the max icon and shows the recovery
                    // icon full.
                    if (Ap.value == 0)
                    {
                        ApNum.gameObject.SetActive(false);
                        MaxIcon.gameObject.SetActive(true);
                        APIcon.fillAmount = 1;
                    }
                }

                increaseInterval += Time.deltaTime;
                if (increaseInterval >= 1)
                {
                    // Uses the counter value from before the increment, so the fill runs 0, 1/60
                    // and so on up to 59/60 over 60 ticks. Example: increaseMild 30 gives 0.5.
                    float inc = 1 * (((float)increaseMild) / recoveryTime);
                    increaseMild += 1;
                    // A fill already at or above 1, set by the full-AP paths, drops to 0 on this
                    // tick instead of taking inc.
                    if (APIcon.fillAmount >= 1)
                    {
                        APIcon.fillAmount = 0;
                    }
                    else
                    {
                        APIcon.fillAmount = inc;
                    }

                    increaseInterval = 0;
                    // Wraps the counter so the next tick starts a new fill cycle from 0.
                    if (increaseMild >= recoveryTime)
                    {
                        increaseMild = 0;
                    }

                    // The fever check rides on the same one-second tick while the slider is above
                    // 0; at 0 it runs every frame instead.
                    if (PlayerSenceData.duringFeverTime)
                    {
                        UpdateFeverStars();
                    }
                }
            }
            else if (PlayerSenceData.duringFeverTime)
            {
                UpdateFeverStars();
            }
        }

        void UpdateFeverStars()
        {
            // Either reference may be null if LiveInfo found no FeverTime, in which case this does
            // nothing.
            if (liveInfo != null && feverTimeScript != null)
            {
                bool flag = feverTimeScript.isFeverTime();

                // Once FeverTime reports the period over, the stars are cleared and the shared
                // flag is dropped, so later Updates stop calling this.
                if (!flag)
                {
                    liveInfo.ForbiddenFeverTime();
                    PlayerSenceData.duringFeverTime = false;
                }
            }
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <returns>The list.</returns>
        /// <param name="guestPlayerDictionary">Guest player dictionary.</param>
        private List<GuestPlayer> ConvertToList(Dictionary<int, GuestPlayer> guestPlayerDictionary)
        {
            List<GuestPlayer> guestPlayerList = new List<GuestPlayer>();
            // Copies the values in the dictionary's enumeration order and discards the keys.
            foreach (var item in guestPlayerDictionary)
            {
                guestPlayerList.Add(item.Value);
            }
            return guestPlayerList;
        }



    }

}
