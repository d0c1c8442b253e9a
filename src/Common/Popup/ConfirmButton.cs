/*
 * Describes one popup button before it exists. CreateButtons reads its type to pick the prefab and
 * copies its text, callback, auto-close and enabled values onto the created ConfirmBtn. By default
 * a button closes the popup, is enabled and has no callback.
 */
using UnityEngine;
using Game.Common.Language;
using Game.Common.Delegate;

namespace Game.Common.Popup
{
	public class ConfirmButton : UIButton
	{
		public ConfirmButtonType confirmButtonType;
		public bool isConfirmDlgAutoClose;
		public DelegateConstant.VoidDelegate buttonOnClick;
		public bool isEnabled;

		public ConfirmButton (ConfirmButtonType type, string text, DelegateConstant.VoidDelegate onClick = null, bool isAuto = true, bool enabled = true)
		{
			this.confirmButtonType = type;
			this.buttonText = text;
			this.buttonOnClick = onClick;
			this.isConfirmDlgAutoClose = isAuto;
			this.isEnabled = enabled;
		}
	}
}
