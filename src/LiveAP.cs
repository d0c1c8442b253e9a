/*
 * Holds one shared LiveAP that runs a TimeUpdate component toward the next AP time and passes each
 * timer completion to one registered callback. Init must run before RestartTime, because
 * RestartTime uses the component that Init attaches to the shared coroutine object.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using static Game.Common.Delegate.DelegateConstant;
using Game.Common.Scene;
using Game.Util;
using Game.Common.Api.BusinessEntities;

public class LiveAP
{
    private TimeUpdate timeUpdate;

    private int nextTime;

    private bool timeHasChanged;

    public VoidDelegate timeComplete;

    public int AP;

    private static LiveAP LIVEAP;

    public static LiveAP GetInstance()
    {
        if (LIVEAP == null)
        {
            LIVEAP = new LiveAP();
        }
        return LIVEAP;
    }

    public void Init(VoidDelegate voidDelegate)
    {
        timeComplete = voidDelegate;
        if (SceneConstant.coroutine.GetComponent<TimeUpdate>() == null)
        {
            timeUpdate = SceneConstant.coroutine.AddComponent<TimeUpdate>();
        }
    }

    public void RestartTime()
    {
        // DateTimeUtil computes the target time from the server-reported current time and the
        // player's last AP use time.
        nextTime = DateTimeUtil.GetNextTime(PlayerDataGetter.GetSystemInfo().current_time, PlayerDataGetter.GetPlayer().player_login_info.last_use_ap_at);
        timeUpdate.Init(nextTime, 60, new IntDelegate(TimeCompleteHandler));
        timeUpdate.StartTimer();
    }

    /// <summary>
    /// Records the time the timer reports, then calls the registered callback if one is set.
    /// </summary>
    private void TimeCompleteHandler(int time)
    {
        nextTime = time;
        if (timeComplete != null)
        {
            timeComplete();
        }
    }
}
