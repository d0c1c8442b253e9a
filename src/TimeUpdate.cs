/*
 * Fires a callback each time the local clock reaches a scheduled moment, checking about once a
 * second while started. Init must come before StartTimer, since the handler is called without a
 * check.
 */
using UnityEngine;
using Game.Util;

using Game.Common.Delegate;

//WWWタイマー
public class TimeUpdate : MonoBehaviour
{
	private DelegateConstant.IntDelegate TimeCompleteHandler;
	private int nextTime, timeInterval;

	private bool isExcute;
	private float currentTime;
	public static int currentLocalTimeStamp;

	public void Init (int time, int interval, DelegateConstant.IntDelegate completeHandler)
	{
		nextTime = time;
		timeInterval = interval;

		TimeCompleteHandler = completeHandler;
	}

	public void StartTimer ()
	{
		currentTime = 0;
		isExcute = true;
	}

	public void StopTimer ()
	{
		isExcute = false;
	}

	void Update ()
	{
		if (isExcute) {
			currentTime += Time.deltaTime;
			if (currentTime >= 1) {
				currentLocalTimeStamp = DateTimeUtil.GetCurrentLocalTimeStamp ();
				// E.g. with nextTime 1000, interval 60 and now 1003, nextTime becomes 1063 and the
				// handler receives 1063.
				if (nextTime - currentLocalTimeStamp <= 0) {
					nextTime = currentLocalTimeStamp + timeInterval;
					TimeCompleteHandler (nextTime);
				}
				currentTime = 0;
			}
		}
	}
}
