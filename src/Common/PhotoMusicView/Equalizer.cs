/*
 * Animates six equalizer bar images by swapping each bar's sprite for a random frame about every
 * 0.2 seconds. Start loads ten frames from fixed prefab image paths into spriteList, in order, and
 * only then starts Run, so Run always has a full list to index. Each pass of Run picks a frame for
 * every bar on its own, waits 0.2 seconds and then starts a fresh Run, which keeps the cycle going
 * for as long as the component's object is alive and active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Game.Common.PhotoMusicView
{
	public class Equalizer : MonoBehaviour 
	{
		public Image equalizer1;
		public Image equalizer2;
		public Image equalizer3;
		public Image equalizer4;
		public Image equalizer5;
		public Image equalizer6;
		/// <summary>
		/// Holds the ten frames in load order, so indices 0 to 9 map to Equalizer_1 to
		/// Equalizer_10.
		/// </summary>
		private List<Sprite> spriteList;
		
		private Sprite sprite1;
		private Sprite sprite2;
		private Sprite sprite3;
		private Sprite sprite4;
		private Sprite sprite5;
		private Sprite sprite6;
		private Sprite sprite7;
		private Sprite sprite8;
		private Sprite sprite9;
		private Sprite sprite10;

		private void Start () 
		{
			sprite1 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_1");
			sprite2 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_2");
			sprite3 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_3");
			sprite4 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_4");
			sprite5 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_5");
			sprite6 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_6");
			sprite7 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_7");
			sprite8 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_8");
			sprite9 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_9");
			sprite10 = Game.Util.PrefabImage.Get ("Game/Main/Album/Prefab/Image/Equalizer_10");

			spriteList = new List<Sprite> ();
			spriteList.Add (sprite1);
			spriteList.Add (sprite2);
			spriteList.Add (sprite3);
			spriteList.Add (sprite4);
			spriteList.Add (sprite5);
			spriteList.Add (sprite6);
			spriteList.Add (sprite7);
			spriteList.Add (sprite8);
			spriteList.Add (sprite9);
			spriteList.Add (sprite10);

			StartCoroutine (Run ());
		}

		private IEnumerator Run () 
		{
			// Random.Range with int bounds excludes the upper bound, so each pick is 0 to 9 and
			// always a valid index into the ten-entry list; several bars can show the same frame.
			equalizer1.sprite = spriteList [Random.Range(0,10)];
			equalizer2.sprite = spriteList [Random.Range(0,10)];
			equalizer3.sprite = spriteList [Random.Range(0,10)];
			equalizer4.sprite = spriteList [Random.Range(0,10)];
			equalizer5.sprite = spriteList [Random.Range(0,10)];
			equalizer6.sprite = spriteList [Random.Range(0,10)];

			yield return new WaitForSeconds (0.2f);

			StartCoroutine (Run ());
		}

		private void Update () 
		{
		}

	}

}
