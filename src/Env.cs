/*
 * Supplies environment values through IEnvValues: a fixed server URL, the device's unique
 * identifier with dashes removed and lowercased, an empty UUID, and local time.
 */
using UnityEngine;
using Game.Common.Interface;
using System;

public class Env : IEnvValues {

	#region IEnvValues implementation

	public string GetServerURL ()
	{
		return "http://203.0.113.10/api/kpi";
	}
		

	public string GetDeviceID ()
	{
		string udid = SystemInfo.deviceUniqueIdentifier;
		string did =udid.Replace("-", string.Empty).ToLower();
		return did;

	}

	public string GetUUID ()
	{
		return string.Empty;
	}

	public DateTime GetCurrentTime ()
	{
		return System.DateTime.Now;
	}

	#endregion
}
