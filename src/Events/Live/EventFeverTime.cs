/*
 * Shows the current event character's remaining fever time as mm:ss and signals when it ends.
 * isFeverTime reads fever_end_at and sets leaveSecond, and it hides feverObj when no fever is
 * active. Update then re-reads the remaining seconds from the end time about once a second, and
 * once leaveSecond is 0 it calls UpdateFeverTimeCallBack.
 */
using UnityEngine;
using UnityEngine.UI;

using Game.Events.Jacket;
using Game.Common.GlobalData;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.Api.Model;
using Game.Common.Api.BusinessEntities;
using Game.Common.Popup;
using Game.Common.Data;
using Game.Util;


namespace Game.Events.Live {
    public class EventFeverTime : MonoBehaviour {
        public GameObject feverObj;
        public Text timeTxt;

        /// <summary>
        /// Negative values make Update do nothing; 0 means the countdown has ended.
        /// </summary>
        private int leaveSecond;
        public Text fevertimeDesc;
        private int fever_end_at;
        private float currentTime;

        public UpdateFeverTimeDelegate UpdateFeverTimeCallBack;

        public delegate void UpdateFeverTimeDelegate();
        void Start() {

        }

        void Update() {
            if (leaveSecond >= 0) {
                if (leaveSecond == 0) {
                    //倒计时结束，更新火热时间
                    if (UpdateFeverTimeCallBack != null) UpdateFeverTimeCallBack();
                } else {

                    currentTime += UnityEngine.Time.deltaTime;
                    // Update adds up frame time and recomputes the remaining seconds from the end
                    // timestamp instead of subtracting one.
                    if (currentTime >= 1) {
                        leaveSecond = DateTimeUtil.GetSecondInterval(fever_end_at);
                        UpdateFeverTxt();
                        currentTime = 0;
                    }
                }
            }
        }

        //更新火热时间
        public void UpdateFeverTxt() {
            // Example: 125 seconds gives min 2 and second 5, so 02:05; minutes are not capped at
            // 59.
            int min = leaveSecond / 60;
            var second = leaveSecond - min * 60;
            string mintxt = min < 10 ? "0" + min : min.ToString();
            string sectxt = second < 10 ? "0" + second : second.ToString();
            timeTxt.text = mintxt + ":" + sectxt;
        }

        //判定是否是火热时间
        public bool isFeverTime() {
            fever_end_at = EventInstance.GetInstance().GetCurrentEventCharacter().fever_end_at;
            leaveSecond = DateTimeUtil.GetSecondInterval(fever_end_at);
            // An end time of 0 means no fever, whatever the interval is.
            if (fever_end_at != 0 && leaveSecond > 0) {
                return true;
            }
            if (null != feverObj)
            {
                feverObj.SetActive(false);
            }
            return false;
        }

    }
}
