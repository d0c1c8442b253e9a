/*
 * Connects the shared LiveAP timer to whichever AP display is in the scene. Play registers the
 * completion handler on every call. It restarts the timer only once, until Dispose resets the
 * static flag. On each completion the handler looks up known page objects by name and refreshes AP
 * on the first one it finds.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Events.Live;
using Game.Events.MyPage;
using Game.Main.Live;
using Game.Main.MyPage;
using UnityEngine;

public class LiveAPTimer
{

    private static bool isFirstTime = true;

    private static LiveAPTimer LIVEAPTIMER;

    private static LiveAPPosition liveAppPosition;

    public static LiveAPTimer GetInstance()
    {
        if (LIVEAPTIMER == null)
        {
            LIVEAPTIMER = new LiveAPTimer();
        }
        return LIVEAPTIMER;
    }

    public void Play()
    {
        Player player = PlayerDataGetter.GetPlayer();
        LiveAP.GetInstance().Init(new Game.Common.Delegate.DelegateConstant.VoidDelegate(TimeCompleteHandler));
        // isFirstTime is static, so the restart happens once per Play/Dispose cycle for the whole
        // process.
        if (isFirstTime)
        {
            LiveAP.GetInstance().RestartTime();
            isFirstTime = false;
        }
    }

    public void Dispose()
    {
        isFirstTime = true;
    }

    public void TimeCompleteHandler()
    {
        GameObject goMainPage = GameObject.Find("MyPage");
        GameObject goEventPage = GameObject.Find("EventMyPage");
        GameObject goMainLive = GameObject.Find("Live");
        GameObject goEventLive = GameObject.Find("EventLive");
        GameObject goLiveResult = GameObject.Find("LiveResult");
        GameObject goEventLiveResult = GameObject.Find("EventLiveResult");

        // The checks form a priority chain and only the first match is refreshed. MyPage comes
        // ahead of EventMyPage, then the live screens, then the result screens.
        if (goMainPage != null)
        {
            goMainPage.GetComponent<MyPage>().UpdateAP();
        }
        else if (goEventPage != null)
        {
            goEventPage.GetComponent<EventMyPage>().UpdateAP();
        }
        else if (goMainLive != null && goMainLive.GetComponent<Live>() != null)
        {
            goMainLive.GetComponent<Live>().SetAPValue();
        }
        else if (goEventLive != null
            && goEventLive.GetComponent<EventLive>() != null)
        {
            goEventLive.GetComponent<EventLive>().SetAPValue();
        }
        else if (goLiveResult != null
            && goLiveResult.GetComponent<LiveResult>() != null)
        {
            goLiveResult.GetComponent<LiveResult>().SetAPValue();
        }
        else if (goEventLiveResult != null
            && goEventLiveResult.GetComponent<EventLiveResult>() != null)
        {
            goEventLiveResult.GetComponent<EventLiveResult>().SetAPValue();
        }

    }
}
