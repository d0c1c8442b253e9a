/*
 * Runs the confirmation dialog shown before battling a guest, in a normal or an event variant
 * chosen by which SetData overload is called. SetData moves the opponent's jacket object into the
 * container, shows the opponent's name with fans or event points, shows the player's AP, and wires
 * the start button. Pressing start removes its own listener, records the opponent as fought and
 * launches a PK request component. On success the response is kept, the PK animation starts, the
 * result page is created and filled from the response, AP timing restarts and the dialog destroys
 * itself. Close plays a sound and destroys the dialog.
 */
using Game.Api.Model;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Module;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.View;
using Game.Events.Jacket;
using Game.Events.Live;
using Game.Main.Jacket;
using Game.Tutorial;
using Game.Util;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.Common.GlobalData;

namespace Game.Main.Live
{
    public class LiveVSConfirm : MonoBehaviour
    {
        /// <summary>
        /// Rich-text suffix appended to the summed fan count.
        /// </summary>
        private static string FANTEXT = "<size=20>  FAN</size>";
        public Transform container;
        public Button startVSBtn;
        public Button closeBtn;
        public GameObject closeNotActive;
        public Text opponentName;
        public Text opponentFAN;
        public Slider slider;
        public Text apValue;

        /// <summary>
        /// Only one of guest and eventGuest is set, by the SetData overload used; the normal path
        /// reads guest and the event path reads eventGuest.
        /// </summary>
        private GuestPlayer guest;
        private EventGuestPlayer eventGuest;

        public GameObject livePKJacket;
        public GameObject ownPKJacket;

        private BELResponse response;
        void Start()
        {
            closeBtn.onClick.AddListener(CloseBtnOnClickHandler);
            // Tutorial users on page L000 cannot close the dialog, and the inactive close overlay
            // is shown instead.
            if (TutorialController.getInstance().isTutorialUser && TutorialController.getInstance().currentPageNum == "L000")
            {
			closeBtn.enabled = false;
                closeNotActive.SetActive(true);
            }
        }

        /// <summary>
        /// Reads the guest's first two characters; the fan figure is their sum, so 120 and 80 show
        /// 200 before FANTEXT.
        /// </summary>
        public void SetData(GameObject go, GuestPlayer guest)
        {
            this.guest = guest;
            go.transform.parent = container;
            RectTransform goTransform = go.GetComponent<RectTransform>();
            goTransform.localScale = Vector3.one;
            // Resets scale, size delta, anchored position and local position so the moved object
            // sits at the container's origin at unit scale.
            goTransform.sizeDelta = goTransform.anchoredPosition = Vector2.zero;
            go.transform.localPosition = Vector3.zero;

            opponentName.text =
                guest.player_name + "\n" + (guest.player_character_list[0].fan_num + guest.player_character_list[1].fan_num) +
                FANTEXT;
            slider.value = (float) (PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp());
            apValue.text = PlayerDataGetter.GetPlayer().player_login_info.GetAp().ToString();
            startVSBtn.onClick.AddListener(StartBtnOnClickHandler);
        }

        public void SetData(GameObject go, EventGuestPlayer eventGuest)
        {
            this.eventGuest = eventGuest;
            go.transform.parent = container;
            RectTransform goTransform = go.GetComponent<RectTransform>();
            goTransform.localScale = Vector3.one;
            goTransform.sizeDelta = goTransform.anchoredPosition = Vector2.zero;
            go.transform.localPosition = Vector3.zero;

            opponentName.text = eventGuest.player_name + "\n" + string.Format(LanguageJP.EVENT_VS_POINT_TEXT, EventInstance.GetInstance().GetEvent().unit_name) + " " +
                             eventGuest.point;
            slider.value = (float)(PlayerDataGetter.GetPlayer().player_login_info.GetSliderAp());
            apValue.text = PlayerDataGetter.GetPlayer().player_login_info.GetAp().ToString();
            startVSBtn.onClick.AddListener(StartEventBtnVSHandler);
        }

        void GetPKResult()
        {
            // The opponent is recorded as fought as soon as the request is launched;
            // LiveResult.Back reads this list's count.
            PlayerSenceData.hadPKGuestList.Add(guest.player_id);
            BELLivePKLogic bELLivePKLogic = gameObject.AddComponent<BELLivePKLogic>();
            bELLivePKLogic.functionDel = ResultLivePK;
            bELLivePKLogic.guest_player_id = guest.player_id;
            bELLivePKLogic.launch = true;
        }

        /// <summary>
        /// The response is kept in a field so NormalAnimOverCallBack can pass it to the result
        /// page; on failure the dialog stays open.
        /// </summary>
        private void ResultLivePK(bool success, object obj)
        {
            response = obj as BELResponse;
            if (success)
            {
                // StartPKAnim runs before PlayerSenceData.response is assigned, but it builds the
                // result page from the response field, so it does not rely on that order.
                StartPKAnim();
                PlayerSenceData.response = response;
                LiveAP.GetInstance().RestartTime();
                Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Copies the player's jacket from the Live page and this dialog's opponent jacket, hands
        /// both with the two names to LivePK, and builds the result page right away.
        /// PlayLiveFeverAnim is passed as LivePK's callback.
        /// </summary>
        void StartPKAnim()
        {
            ownPKJacket = Instantiate(SceneConstant.sceneContainer.pageContainer.Find("Live/Top/LiveJacket").gameObject);
            livePKJacket = gameObject.transform.Find("Container/Content/Top/LiveJacket").gameObject;
            Player p = PlayerDataGetter.GetPlayer();
            new LivePK().StartPK(ownPKJacket, p.first_name + " " + p.last_name, Instantiate(livePKJacket),
                    guest.player_name,
                    PlayLiveFeverAnim);
            NormalAnimOverCallBack();
        }

        /// <summary>
        /// Looks up the LiveResult page by name under the page container and starts its fever or
        /// win effect, if that page exists.
        /// </summary>
        void PlayLiveFeverAnim()
        {
            Transform liveResulte = SceneConstant.sceneContainer.pageContainer.FindChild("LiveResult");
            if (liveResulte != null)
            {
                liveResulte.GetComponent<LiveResult>().PlayFeverAnima();
            }
        }

        void StartEventPKAnim()
        {
            ownPKJacket = Instantiate(SceneConstant.sceneContainer.pageContainer.Find("EventLive/Top/LiveJacket").gameObject);
            livePKJacket = gameObject.transform.Find("Container/Content/Top/LiveJacket").gameObject;
            Player p = PlayerDataGetter.GetPlayer();
            new LivePK().StartPK(ownPKJacket, p.first_name + " " + p.last_name, Instantiate(livePKJacket),
                    eventGuest.player_name,
                    PlayEventLiveFeverAnim);
            AnimOverCallBack();
        }

        void PlayEventLiveFeverAnim()
        {
            Transform eventLiveResult = SceneConstant.sceneContainer.pageContainer.FindChild("EventLiveResult");
            if (eventLiveResult != null)
            {
                eventLiveResult.GetComponent<EventLiveResult>().PlayFeverAnima();
            }
        }

        /// <summary>
        /// Removing the listener first keeps a second tap from sending another request.
        /// </summary>
        void StartBtnOnClickHandler()
        {
            startVSBtn.onClick.RemoveListener(StartBtnOnClickHandler);
            SoundControll.getInstance().CreateSound("enter", "sound");
            GetPKResult();
        }

        void StartEventBtnVSHandler()
        {
            startVSBtn.onClick.RemoveListener(StartEventBtnVSHandler);
            SoundControll.getInstance().CreateSound("enter", "sound");
            EventStartVS();
        }

        void CloseBtnOnClickHandler()
        {
            SoundControll.getInstance().CreateSound("cancel", "sound");
            Object.Destroy(gameObject);
        }

        void OnDestroy()
        {
            startVSBtn.onClick.RemoveListener(StartBtnOnClickHandler);
            closeBtn.onClick.RemoveListener(CloseBtnOnClickHandler);
        }
	    /// <summary>
	    /// 开始VS豺列表里的某个对手
	    /// </summary>
	    private void EventStartVS()
	    {
		    // Event opponents go into eventHadPKGuestList, and the request component receives the
		    // whole event guest rather than only its id.
		    PlayerSenceData.eventHadPKGuestList.Add(eventGuest.player_id);

            BELEventLivePKLogic bELLivePKLogic = gameObject.AddComponent<BELEventLivePKLogic>();
            bELLivePKLogic.functionDel = EventResultLivePK;
            bELLivePKLogic.eventGuest = eventGuest;
            bELLivePKLogic.launch = true;
        }

        /// <summary>
        /// Unlike the normal path, the event response is stored in PlayerSenceData before the
        /// animation starts.
        /// </summary>
        private void EventResultLivePK(bool success, object obj)
        {
            response = obj as BELResponse;
            if (success)
            {
                PlayerSenceData.eventResponse = response;
                StartEventPKAnim();
                LiveAP.GetInstance().RestartTime();

                Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// fromVS is set before SetResultData so the page's Start does not reload it from
        /// PlayerSenceData.response.
        /// </summary>
        private void NormalAnimOverCallBack()
        {
            GameObject liveResultGo = StackViewFactory.Create("Game/Main/Live/Prefab/LiveResult",
                SceneConstant.sceneContainer.pageContainer, true).gameObject;
            liveResultGo.GetComponent<LiveResult>().fromVS = true;
            liveResultGo.GetComponent<LiveResult>().SetResultData(response);
        }

        /// <summary>
        /// Same sequence as the normal path, but for the event result page.
        /// </summary>
        private void AnimOverCallBack()
        {
            GameObject eventLiveResult = StackViewFactory.Create("Game/Events/Live/Prefab/EventLiveResult",
                SceneConstant.sceneContainer.pageContainer, true).gameObject;

            eventLiveResult.GetComponent<EventLiveResult>().fromVS = true;
            eventLiveResult.GetComponent<EventLiveResult>().SetResultData(response);
        }
    }
}
