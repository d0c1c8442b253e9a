/*
 * Opens a StackView from a prefab path through ViewController's singleton, fixing anchored
 * position and size delta at zero and scale at one, and passes hasAnimation (true by default)
 * straight through.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


namespace Game.Common.Factory
{
	/// <summary>
	/// Stack view factory.
	/// </summary>
	public  class StackViewFactory {
		public StackViewFactory ()
		{
		}
		public static Game.Common.View.StackView Create(string path,Transform parent,bool hasAnimation = true) {
			//open view
			Game.Common.View.StackView viewObj = Game.Common.View.ViewController.GetInstance().InstantiateStackView(path, Vector2.zero, Vector2.zero, Vector3.one, parent,hasAnimation);
			return viewObj;
		}
	}
}
