/*
 * Button component that also carries the auto-close flag ConfirmObject checks on click.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Language;
using Game.Common.Delegate;
namespace Game.Common.Popup
{
	public class ConfirmBtn : UIBtn 
	{
		public bool isConfirmDlgAutoClose;
	}

}
