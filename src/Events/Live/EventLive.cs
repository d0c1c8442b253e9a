/*
 * Runs the event live screen: it plays the live music, flags the game as in an event, wires the
 * back and jacket buttons, and builds the player's event jacket. It then loads AP, the event info
 * panel and up to four guest opponent jackets. Tapping a guest goes through an AP check to a
 * versus confirmation, an AP recovery dialog or a shortage dialog. Each frame, Update counts AP
 * recovery on the slider and animates the recovery icon, and while the shared fever flag is set it
 * asks the fever script whether fever has ended so the stars can be cleared.
 */
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MyJacketImage;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Events.Jacket;
using Game.Main.Jacket;
using UnityEngine;
using UnityEngine.UI;
using System;
using Game.Main.Live;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Util;

namespace Game.Events.Live
{
    public class EventLive : MonoBehaviour
    {
        public Button BackBtn;
        public Button JacketBtn;

        public Slider Ap;
        public Image MaxIcon;
        public Text ApNum;
        public Image APIcon;

        public Transform light;
        public Transform turnlight;
        public Button resetBtn;
        public Transform jacketItem;
        /// <summary>
        /// Upper bound on guest jackets shown; GetRandomGuestDictionary stops adding once it holds
        /// this many.
        /// </summary>
        private int guestPlayerCount = 4;

        private float delta;
        /// <summary>
        /// AP a versus battle needs; LiveInfoHandler opens the confirmation only when current AP is
        /// at least this.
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

        private List<GameObject> customJacketImageList = new List<GameObject>();

        /// <summary>
        /// Seconds of accumulated frame time per slider step in Update, and also the number of
        /// one-second ticks in a full icon fill cycle.
        /// </summary>
        private int recoveryTime = 60;
        private int increaseMild;
        private float increaseInterval = 1f;

        private EventLiveInfo liveInfo;

        private EventFeverTime feverTimeScript;

        public Transform customerJacketImageParent;

        void Start()
        {
            SoundControll.getInstance().CreateSound("live", AssetBundleName.bgm.ToString());
            EventInstance.GetInstance().isEvent = true;
            BtnEventRegister();
            CreateJacket();
            InitData();
        }

        private bool apUpdate;

        private void InitData()
        {
            Ap.value = PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp();
            ApNum.text = PlayerDataGetter.GetPlayer().player_login_info.GetAp().ToString();
            apUpdate = true;
            liveInfo = GetComponentInChildren<EventLiveInfo>();
            liveInfo.SetData(EventInstance.GetInstance().GetCurrentEventCharacter());
            // Read after SetData, because SetData replaces the panel's fever script with the one
            // found among its children.
            feverTimeScript = liveInfo.feverTimeScript;
            CreateCustomJackets();
            // Swaps the two light positions once a second, starting immediately, for as long as
            // this component runs.
            InvokeRepeating("StartLight", 0f, 1f);
        }

        private void StartLight()
        {
            var tempLight = turnlight.localPosition;
            turnlight.localPosition = light.localPosition;
            light.localPosition = tempLight;
        }

        /// <summary>
        /// create jacket
        /// </summary>
        private void CreateJacket()
        {
            EventCreateJacketManager eventCreate = jacketItem.gameObject.AddComponent<EventCreateJacketManager>();
            EventCharacter eventCharacter = EventInstance.GetInstance().GetCurrentEventCharacter();
            eventCreate.CreateEventJacket(eventCharacter, true, null);
        }

        /// <summary>
        /// register btn event
        /// </summary>
        private void BtnEventRegister()
        {
            BackBtn.onClick.AddListener(Back);
            JacketBtn.onClick.AddListener(JacketSkip);
        }

        private void Back()
        {
            ViewController.GetInstance().Back(null, true);
        }

        public void CreateCustomJackets()
        {
            Dictionary<int, EventGuestPlayer> eventGuestPlayerDictionary = PlayerDataGetter.GetEventGuestPlayerDictionary();
            Dictionary<int, EventGuestPlayer> randomEventGuestPlayerDictionary = GetRandomGuestDictionary(eventGuestPlayerDictionary);

            if (randomEventGuestPlayerDictionary != null && randomEventGuestPlayerDictionary.Keys.Count > 0)
            {
                int index = 0;
                foreach (KeyValuePair<int, EventGuestPlayer> entry in randomEventGuestPlayerDictionary)
                {
                    CreateCustomJacket(entry.Value, index);
                    index = index + 1;
                }
            }
        }

        private void CreateCustomJacket(EventGuestPlayer eventGuestPlayer, int index)
        {
            EventCreateJacketManager eventCreate = new EventCreateJacketManager();
            JacketData data = eventCreate.CreateEventJacketTarget(eventGuestPlayer, true);
            GameObject create = GameObjectFactory.Create("Game/Main/Live/Prefab/CustomerJacketImage", customerJacketImageParent);
            CustomerJacketImage customerJacketImage = create.GetComponent<CustomerJacketImage>();
            customerJacketImage.SetData(data, eventGuestPlayer, index);
            // Tapping a guest jacket raises sendEventLiveInfo, which reaches LiveInfoHandler with
            // the jacket object and its guest.
            customerJacketImage.sendEventLiveInfo += LiveInfoHandler;
            customJacketImageList.Add(create);
        }

        /// <summary>
        /// vs click event
        /// </summary>
        /// <param name="go"></param>
        /// <param name="guest"></param>
        private void LiveInfoHandler(GameObject go, EventGuestPlayer guest)
        {
            // Enough AP takes priority over owning items. Example: with 15 AP and one recovery
            // item, 15 is below 20, so the recovery dialog opens; with 25 AP the versus
            // confirmation opens whatever the item count.
            int ap = PlayerDataGetter.GetPlayer().player_login_info.GetAp();
            PlayerItem ap_recover = BELLocalPlayerData.GetPlayerItemByType((int)ItemType.ApRecovery);
            if (ap >= battleAp)
            {
                GameObject liveVSConfirm = GameObjectFactory.Create("Game/Main/Live/Prefab/LiveVSConfirm", SceneConstant.UIContainer.transform);
                LiveVSConfirm liveVSConfirmScript = liveVSConfirm.GetComponent<LiveVSConfirm>();
                liveVSConfirmScript.SetData(go, guest);
            }
            else if (ap_recover != null && ap_recover.num > 0)
            {
                //lp recover
                GameObject addLPDlg = GameObjectFactory.Create("Game/Main/Live/Prefab/AddLPDlg", SceneConstant.UIContainer.transform);
                AddLPDlg addLPDlgScript = addLPDlg.GetComponent<AddLPDlg>();
                // After AP is recovered, the dialog calls SetAPValue so this screen's slider and
                // number catch up.
                addLPDlgScript.setAPValueHandler = SetAPValue;
            }
            else
            {
                GameObject lPLackDlg = GameObjectFactory.Create("Game/Main/Live/Prefab/LPLackDlg", SceneConstant.UIContainer.transform);
                LPLackDlg lPLackDlgScript = lPLackDlg.GetComponent<LPLackDlg>();
            }
        }

        public void SetAPValue()
        {
            // Rereads AP from player data and refreshes the slider and number; at exactly 100 AP
            // the recovery icon is also marked full.
            int ap = PlayerDataGetter.GetPlayer().player_login_info.GetAp();
            Ap.value = PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp();
            ApNum.text = ap.ToString();

            if (ap == 100)
            {
                APIcon.fillAmount = 100f;
            }
        }

        /// <summary>
        /// Walks the source dictionary in its enumeration order, with no shuffling, skipping anyone
        /// already fought (eventHadPKGuestList) and any repeated player_id, and stops at
        /// guestPlayerCount. Example: with six guests where the second was already fought, it takes
        /// the first, third, fourth and fifth, and breaks on the sixth. Null or empty input yields
        /// an empty dictionary, not null.
        /// </summary>
        private Dictionary<int, EventGuestPlayer> GetRandomGuestDictionary(Dictionary<int, EventGuestPlayer> eventGuestPlayerDictionary)
        {
            Dictionary<int, EventGuestPlayer> randomEventGuestPlayerDictionary = new Dictionary<int, EventGuestPlayer>();
            if (eventGuestPlayerDictionary == null || eventGuestPlayerDictionary.Keys.Count == 0)
            {
                return randomEventGuestPlayerDictionary;
            }
            foreach (KeyValuePair<int, EventGuestPlayer> entry in eventGuestPlayerDictionary)
            {
                if (randomEventGuestPlayerDictionary.Keys.Count >= guestPlayerCount)
                {
                    break;
                }
                EventGuestPlayer eventGuestPlayer = entry.Value;
                // The result is keyed by player_id, so the ContainsKey check keeps Add from
                // throwing when two entries share a player.
                if (!PlayerSenceData.eventHadPKGuestList.Contains(eventGuestPlayer.player_id) && !randomEventGuestPlayerDictionary.ContainsKey(eventGuestPlayer.player_id))
                {
                    randomEventGuestPlayerDictionary.Add(eventGuestPlayer.player_id, eventGuestPlayer);
                }
            }
            return randomEventGuestPlayerDictionary;
        }

        private void JacketSkip()
        {
            StackViewFactory.Create("Game/Events/Jacket/Prefab/EventJacketEdit", SceneConstant.sceneContainer.pageContainer, true);
        }

        private void Update()
        {
            if (!apUpdate)
            {
                return;
            }
            // While the slider is above 0, accumulated frame time moves it down one step per
            // recoveryTime seconds, and the label shows 100 minus the slider. Example: from a
            // slider of 30, after more than 60 seconds it becomes 29 and the label reads 71; at 0
            // the label is swapped for the max icon.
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
                        APIcon.fillAmount = 1f;
                    }
                }
                // A separate one-second tick drives the icon fill, which is set from the count
                // before it increments, increaseMild / 60, so a count of 30 gives 0.5. A full icon
                // resets to empty on the next tick, and the count wraps at 60.
                increaseInterval += Time.deltaTime;
                if (increaseInterval >= 1)
                {
                    float increaseLength = 1f * (1f * increaseMild / recoveryTime);
                    increaseMild++;
                    if (APIcon.fillAmount >= 1)
                    {
                        APIcon.fillAmount = 0f;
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

                    // Fever end is polled once a second while the slider is above 0, but every
                    // frame once it reaches 0.
                    if (PlayerSenceData.eventDuringFeverTime)
                    {
                        UpdateFeverStars();
                    }
                }
            }
            else if (PlayerSenceData.eventDuringFeverTime)
            {
                UpdateFeverStars();
            }
        }

        /// <summary>
        /// When the fever script reports that fever has ended, clears the info panel's stars and
        /// resets the shared flag, which stops Update from polling further.
        /// </summary>
        private void UpdateFeverStars()
        {
            if (liveInfo != null && feverTimeScript != null)
            {
                bool isFeverTime = feverTimeScript.isFeverTime();
                if (!isFeverTime)
                {
                    liveInfo.ForbiddenFeverTime();
                    PlayerSenceData.eventDuringFeverTime = false;
                }
            }
        }

        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }
    }
}
