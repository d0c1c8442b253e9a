/*
 * Menu variant of ConfirmObject that lays its buttons out at 400x62 and logs when no list was
 * given.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Sound;

namespace Game.Common.Popup
{
	public class ConfirmMenu : ConfirmObject 
	{
		public override void Show ()
		{
			if (null != this.confirmButtonList) {
				this.CreateButtons (new Vector2 (400.0f, 62.0f));
			}
			else{
				Debuger.Log("no buttons");
			}
		}
	}


}
