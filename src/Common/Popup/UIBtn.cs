/*
 * Base button behaviour. On Start it wires the Button's click to BtnOnClickHandler, which by
 * default passes this GameObject to gameObjectDelegate; subclasses override that handler.
 * OnDestroy unhooks the listener and drops both delegates.
 */
using Game.Common.Delegate;
using UnityEngine;
using UnityEngine.UI;


namespace Game.Common.Popup
{
	public class UIBtn : MonoBehaviour
	{
		public Text text;
		public Button button;
		public ConfirmButtonType confirmButtonType;

		public DelegateConstant.VoidDelegate voidDelegate;
		public DelegateConstant.GameObjectDelegate gameObjectDelegate;

		protected void Start ()
		{
			button.onClick.AddListener (BtnOnClickHandler);
		}

		private void OnDestroy ()
		{
			button.onClick.RemoveListener (BtnOnClickHandler);
			voidDelegate = null;
			gameObjectDelegate = null;
		}

		protected virtual void BtnOnClickHandler ()
		{
			gameObjectDelegate (this.gameObject);
		}
	}
}
