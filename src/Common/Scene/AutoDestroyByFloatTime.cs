using System.Collections;
using UnityEngine;

namespace Game.Common.Scene
{

	/// <summary>
	/// Destroys this object after a fractional number of seconds. At 0 it goes on the next frame.
	/// </summary>
	public class AutoDestroyByFloatTime : MonoBehaviour
	{
		/// <summary>
		/// After how many seconds will this game object be destroyed?
		/// </summary>
		public float seconds = 0;
    
		void Start()
		{
			StartCoroutine(CountTime());
		}
    
		IEnumerator CountTime()
		{
			yield return new WaitForSeconds (seconds);
			Destroy (this.gameObject);
		}

	}
}
