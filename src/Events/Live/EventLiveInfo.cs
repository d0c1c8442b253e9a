/*
 * Shows the event's point totals and a win-streak row of five star images for the current event
 * character, switching between a fever badge and a streak counter depending on whether the fever
 * script reports fever. SetData loads the texts, wires the fever callback and then calls
 * WinStreak, which sets the shared fever flag when fever is on. ForbiddenFeverTime turns every
 * star off again when fever ends.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.GlobalData;
using Game.Events.Jacket;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.Live
{
    public class EventLiveInfo: MonoBehaviour
    {
        public Text totalPt;
        public Text pointNum;
        public Text pointName;

        [HideInInspector]
        public int successedLiveNum=0;

        public GameObject win;
        public GameObject combow;
        public GameObject winTimes;

        private float currentTime;

        private int maxStart = 5;

        private EventCharacter eventCharacter;

        public EventFeverTime feverTimeScript;

        /// <summary>
        /// Hooked to the fever script in SetData; it hides the fever badge, and its ActiveStart
        /// call passes maxStart with false, which returns without lighting stars.
        /// </summary>
        public void UpdateFeverTimeCallBack()
        {
            win.gameObject.SetActive(false);
            ActiveStart(maxStart, false);
        }

        /// <summary>
        /// Lights stars 1 to num and never turns any off; star 5 lives under StarMax and the others
        /// under star1 to star4. With isActive false and num equal to maxStart it returns before
        /// lighting anything, and num 0 lights none. Example: (3, false) lights stars 1 to 3.
        /// </summary>
        private void ActiveStart(int num, bool isActive = true)
        {
            if (!isActive && num == maxStart)
            {
                return;
            }
            for (int i = 1; i <= num; i++)
            {
                if (i == maxStart)
                {
                    combow.transform.Find("StarMax/starOn").GetComponent<Image>().enabled = true;
                }
                else
                {
                    combow.transform.Find("star" + i + "/starOn").GetComponent<Image>().enabled = true;

                }
            }
        }

        public void SetData(EventCharacter eventCharacter)
        {
            this.eventCharacter = eventCharacter;
            totalPt.text = StringUtils.NumberFormat(eventCharacter.jacket_point);
            pointName.text = EventInstance.GetInstance().GetEvent().unit_name;
            pointNum.text = StringUtils.NumberFormat(eventCharacter.point);

            // This replaces any feverTimeScript set in the Inspector with the one found among the
            // children. When none is found it becomes null, and FeverTimeIcon then reads no fever.
            feverTimeScript = gameObject.GetComponentInChildren<EventFeverTime>();
            if (null != feverTimeScript)
            {
                feverTimeScript.UpdateFeverTimeCallBack = UpdateFeverTimeCallBack;
            }
            WinStreak();
        }

        private bool FeverTimeIcon()
        {
            if (null != feverTimeScript && feverTimeScript.isFeverTime())
            {
                win.SetActive(true);
                winTimes.SetActive(false);
                return true;
            }
            else
            {
                win.SetActive(false);
                winTimes.SetActive(true);
                return false;
            }

        }

        public void WinStreak()
        {
            bool fevertimeWin = FeverTimeIcon();

            // Streaks of 5 or more, or fever, request all five stars, passing the fever result as
            // isActive; shorter streaks light that many.
            successedLiveNum = eventCharacter.successive_live_num;
            if (fevertimeWin)
            {
                PlayerSenceData.eventDuringFeverTime = true;
            }
            if (successedLiveNum >= 5 || fevertimeWin)
            {
                ActiveStart(maxStart, fevertimeWin);
            }
            else
            {
                ActiveStart(successedLiveNum, fevertimeWin);
            }
        }

        public void ForbiddenFeverTime()
        {
            // Clears all five stars, including StarMax, and restores the streak counter in place
            // of the fever badge.
            for (int i = 1; i <= maxStart; i++)
            {
                if (i == maxStart)
                {
                    combow.transform.Find("StarMax/starOn").GetComponent<Image>().enabled = false;
                }
                else
                {
                    combow.transform.Find("star" + i + "/starOn").GetComponent<Image>().enabled = false;

                }
            }
            this.win.SetActive(false);
            this.winTimes.SetActive(true);
        }
    }
}
