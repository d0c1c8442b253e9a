/*
 * A draggable choice button. Pressing it tilts and shrinks it and raises it above its siblings,
 * and dragging moves it inside its parent. On release it either fires the selection or tweens
 * back. OnPointerDown must run before OnDrag, because it caches the parent, the press positions
 * and the layout group, and turns that group off so the free position sticks. A drop with anchored
 * y below -500 passes this object to gameObjectDelegate, which the container sets. Any other drop,
 * or a plain click, tweens back to v2 and then restores sibling order and re-enables the Button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game.Common.Delegate;
using DG.Tweening;
using Game.Common.Api.Model;

namespace Game.Common.Popup
{
	public class ScenarioSelectionBtn : UIBtn, IPointerDownHandler, IDragHandler, IEndDragHandler
	{
		/// <summary>
		/// Length in seconds of the rotate, scale and move-back tweens.
		/// </summary>
		private const float DURATION = 0.25f;
		public DelegateConstant.ScenarioChoiceDelegate scenarioChoiceDelegate;
		public ScenarioChoice scenarioChoice;
		/// <summary>
		/// Pointer and panel positions at press time, in parent local space; each drag offset is
		/// measured from these.
		/// </summary>
		private Vector2 originalLocalPointerPosition;
		private Vector3 originalPanelLocalPosition;

		private RectTransform panelRectTransform;
		private RectTransform parentRectTransform;
		private RectTransform rectTransform;
		private HorizontalLayoutGroup horizontalLayoutGroup;
		private bool hasDrag;
		/// <summary>
		/// Anchored position to return to. It is captured on press only while the Button is
		/// enabled. A press during a return tween (Button still disabled) therefore keeps the
		/// original spot, not the mid-tween position.
		/// </summary>
		private Vector2 v2;
		private Tweener moveTweener;
		private Tweener rotationTweener;
		private Tweener scaleTweener;
		/// <summary>
		/// Sibling index before the press, restored by ButtonResetHandler.
		/// </summary>
		private int depth;

		private void Awake ()
		{
			panelRectTransform = transform as RectTransform;
		}

		public void OnPointerDown (PointerEventData data)
		{
			parentRectTransform = panelRectTransform.parent as RectTransform;
			// The index is saved before SetAsLastSibling so the panel draws above the others while
			// held and can still go back to its slot.
			depth = panelRectTransform.GetSiblingIndex ();
			panelRectTransform.SetAsLastSibling ();
			// Running tweens are killed first so a new press does not fight a Reset tween still in
			// progress.
			if (rotationTweener != null) {
				rotationTweener.Kill ();
			}
			if (scaleTweener != null) {
				scaleTweener.Kill ();
			}
			rotationTweener = panelRectTransform.DOLocalRotate (new Vector3 (0f, 0f, 10f), DURATION);
			scaleTweener = panelRectTransform.DOScale (new Vector3 (0.95f, 0.95f, 0.95f), DURATION);
			horizontalLayoutGroup = parentRectTransform.GetComponent<HorizontalLayoutGroup> ();
			if (GetComponent<Button> ().enabled) {
				v2 = panelRectTransform.anchoredPosition;
			}
			// With the layout group on, it would reposition the panel and override the drag.
			horizontalLayoutGroup.enabled = false;
			hasDrag = false;
			originalPanelLocalPosition = panelRectTransform.localPosition;
			RectTransformUtility.ScreenPointToLocalPointInRectangle (parentRectTransform, data.position, data.pressEventCamera, out originalLocalPointerPosition);
		}

		public void OnDrag (PointerEventData data)
		{
			if (panelRectTransform == null || parentRectTransform == null) {
				return;
			}
			// Disabling the Button stops the release after a drag from also counting as a click.
			// Only ButtonResetHandler turns it back on, after the move-back tween.
			hasDrag = true;
			GetComponent<Button> ().enabled = false;
			Vector2 localPointerPosition;
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle (parentRectTransform, data.position, data.pressEventCamera, out localPointerPosition)) {
				// Example: press at (0,0) and pointer now at (30,-40) moves the panel by (30,-40)
				// from where it was pressed.
				Vector3 offsetToOriginal = (Vector3)(localPointerPosition - originalLocalPointerPosition);
				panelRectTransform.localPosition = originalPanelLocalPosition + offsetToOriginal;
			}
			ClampToButton ();
		}

		private void ClampToButton ()
		{
			Vector3 pos = panelRectTransform.localPosition;
			// Keeps the panel rect inside the parent rect. Example: parent x range -500..500 and
			// panel x range -100..100 give a clamp range for x of -400..400.
			Vector3 minPosition = parentRectTransform.rect.min - panelRectTransform.rect.min;
			Vector3 maxPosition = parentRectTransform.rect.max - panelRectTransform.rect.max;
			pos.x = Mathf.Clamp (panelRectTransform.localPosition.x, minPosition.x, maxPosition.x);
			pos.y = Mathf.Clamp (panelRectTransform.localPosition.y, minPosition.y, maxPosition.y);
			panelRectTransform.localPosition = pos;
		}

		public void OnEndDrag (PointerEventData eventData)
		{
			// Same -500 threshold that Update uses to pick the sprite.
			if (panelRectTransform.anchoredPosition.y < -500f) {
				gameObjectDelegate (gameObject);
				GetComponent<Image> ().sprite = Game.Util.PrefabImage.Get ("Game/Main/Scenario/Prefab/Image/btn_selection_act");
			} else {
				// Kill(true) completes the previous move tween, running its OnComplete, before a
				// new one starts.
				moveTweener.Kill (true);
				moveTweener = panelRectTransform.DOAnchorPos (v2, DURATION).OnComplete (() => {
					ButtonResetHandler (panelRectTransform);
				});
			}
			// Runs on both branches, undoing the tilt and shrink from the press.
			Reset ();
		}

		private void ButtonResetHandler (RectTransform rectTransform)
		{
			panelRectTransform.SetSiblingIndex (depth);
			panelRectTransform.GetComponent<Button> ().enabled = true;
		}

		private void Reset ()
		{
			if (rotationTweener != null) {
				rotationTweener.Kill ();
			}
			if (scaleTweener != null) {
				scaleTweener.Kill ();
			}
			// Tweens back to no rotation and unit scale, the state before the press.
			rotationTweener = panelRectTransform.DOLocalRotate (Vector3.zero, DURATION);
			scaleTweener = panelRectTransform.DOScale (Vector3.one, DURATION);
		}

		/// <summary>
		/// Clicks reach here only when no drag happened, and they take the same return path as a
		/// drop that does not select.
		/// </summary>
		protected override void BtnOnClickHandler ()
		{
			moveTweener.Kill (true);
			moveTweener = panelRectTransform.DOAnchorPos (v2, DURATION).OnComplete (() => {
				ButtonResetHandler (panelRectTransform);
			});
			Reset ();
		}

		private void OnDestroy ()
		{
			moveTweener = null;
			rotationTweener = null;
		}

		private void Update ()
		{
			// Sets the sprite every frame by drop position, so the image previews whether
			// releasing now would select.
			if (panelRectTransform.anchoredPosition.y < -500f) {
				GetComponent<Image> ().sprite = Game.Util.PrefabImage.Get ("Game/Main/Scenario/Prefab/Image/btn_selection_act");
			} else {
				GetComponent<Image> ().sprite = Game.Util.PrefabImage.Get ("Game/Main/Scenario/Prefab/Image/btn_selection_def");
			}
		}
	}
}
