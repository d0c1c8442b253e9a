/*
 * Shows the remaining fever time as an mm:ss countdown and fires UpdateFeverTimeCallBack when it
 * reaches zero. isFeverTime loads the end time and the first remaining seconds, and hides feverObj
 * when no fever is running. Update then recounts once a second from the end time.
 */
using Game.Common.Data;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Live
{
    public class FeverTime : MonoBehaviour
    {
        public GameObject feverObj;
        public Text timeTxt;

        public delegate void UpdateFeverTimeDelegate ();

        public UpdateFeverTimeDelegate UpdateFeverTimeCallBack;
        private int leaveSecond;
        private int fever_end_at;
        private float currentTime = 0f;

        private void Start()
        {
        }

        private void Update()
        {
            // A negative count, as left by isFeverTime for a fever that has ended, keeps Update
            // idle. At 0, including the field's default before isFeverTime runs, the callback
            // fires every frame.
            if (leaveSecond >= 0)
            {
                if (leaveSecond == 0)
                {
                    if (UpdateFeverTimeCallBack != null)
                    {
                        UpdateFeverTimeCallBack();
                    }
                    return;
                }
                currentTime += Time.deltaTime;
                if (currentTime >= 1f)
                {
                    // Recomputed from the end time rather than decremented, and clamped at 0 so
                    // the last tick reaches the callback branch.
                    leaveSecond = Mathf.Max(0, DateTimeUtil.GetSecondInterval(fever_end_at));
                    UpdateFeverTxt ();
                    currentTime = 0f;
                }
            }
        }

        public void UpdateFeverTxt ()
        {
            // Example: 125 seconds gives 2 and 5, shown as 02:05.
            int min = leaveSecond / 60;
            int sec = leaveSecond - min * 60;
            string minTxt = min < 10 ? "0" + min : min.ToString();
            string secTxt = sec < 10 ? "0" + sec : sec.ToString();
            timeTxt.text = minTxt + ":" + secTxt;
        }

        public bool isFeverTime()
        {
            fever_end_at = PlayerDataGetter.GetPlayer().fever_end_at;
            leaveSecond = DateTimeUtil.GetSecondInterval(fever_end_at);

            // An end time of 0 means no fever is set.
            if (fever_end_at != 0 && leaveSecond > 0)
            {
                return true;
            }
            else
            {
                if (null != feverObj)
                {
                    feverObj.SetActive(false);
                }
                return false;
            }
        }
    }
}
