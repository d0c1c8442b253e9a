using System;
using UnityEngine;

public class MissionAnim : MonoBehaviour
{
	public MissionAnim()
	{
	}

	/// <summary>
	/// Ends the animation by destroying its whole GameObject.
	/// </summary>
	public void End()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
