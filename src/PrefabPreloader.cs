/*
 * Warms up each prefab in gameObjectArray by instantiating and immediately destroying one copy,
 * one prefab per frame, then removes this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrefabPreloader : MonoBehaviour
{

	public GameObject[] gameObjectArray;
	public IEnumerator StartPreLoad() {
		yield return StartCoroutine (Preload ());
	}

	public IEnumerator Preload ()
	{
		for (int i = 0; i < gameObjectArray.Length; i++) {
			yield return StartCoroutine (Load (gameObjectArray [i]));
		}
		Destroy (this);
	}

	IEnumerator Load (GameObject g)
	{
		GameObject go = GameObject.Instantiate (g) ;
		Destroy (go);
		// Waits one frame before the next prefab is loaded.
		yield return null;
	}

}
