using System.Collections;
using UnityEngine;

namespace Game.Common.Scene
{

	/// <summary>
	/// Same as the float version but takes whole seconds.
	/// </summary>
	public class AutoDestroyByTime : MonoBehaviour
	{
		/// <summary>
		/// After how many seconds will this game object be destroyed?
		/// </summary>
		public int seconds = 0;
    
		void Start()
		{
			StartCoroutine(CountTime());
		}
    
		IEnumerator CountTime()
		{
			yield return new WaitForSeconds((float)seconds);
			Destroy(this.gameObject);
		}

	}
}
