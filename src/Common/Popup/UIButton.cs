/*
 * Base data holder for the label text of a button description.
 */
using Game.Common.Popup;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Delegate;

namespace Game.Common.Popup
{
	public class UIButton
	{
		public string buttonText;

		public UIButton ()
		{
		}
	}
}
