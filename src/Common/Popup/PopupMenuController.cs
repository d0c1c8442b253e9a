/*
 * Creates a ConfirmMenu popup under the scene's UI container, assigns its button list, shows it
 * and returns the popup object.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Scene;

namespace Game.Common.Popup
{
	public class PopupMenuController 
	{
		public PopupMenuController ()
		{
		}

		public static GameObject Popup (List<ConfirmButton> confirmButtonList)
		{
			return InstantiateMenu (confirmButtonList);
		}

		private static GameObject InstantiateMenu (List<ConfirmButton> confirmButtonList) 
		{
			GameObject g = GameObjectFactory.Create ("Game/Common/Prefab/ConfirmMenu", SceneConstant.UIContainer.transform);
			ConfirmMenu menu = g.GetComponent <ConfirmMenu> ();
			// The list must be set before Show, which builds one button per entry.
			menu.confirmButtonList = confirmButtonList;
			menu.Show ();
			return g;
		}
	}

}
