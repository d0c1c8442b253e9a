using System;
using UnityEngine;

public class MissionClearAnim : MonoBehaviour
{
	public delegate void CloseHandlerDelegate();

	public MissionClearAnim.CloseHandlerDelegate closeHandler;

	public MissionClearAnim()
	{
	}

	/// <summary>
	/// Runs the close handler, if one is set, before the GameObject is destroyed.
	/// </summary>
	public void End()
	{
		if (this.closeHandler != null)
		{
			this.closeHandler();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
