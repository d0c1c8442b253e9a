/*
 * Swaps two overlapping character images by a horizontal drag or a click. The current image is
 * this object's Image and the other is nextItem; which one is left and which is on top are read
 * again from anchored x and sibling order rather than tracked. A drag moves only the current image
 * toward the other slot; on release past trigerDistance the two trade slots and
 * ChangeCharacterPosition is sent upward. A click swaps drawing order and sends
 * ChangeCharacterIndex. After each change BgLocation moves the foreground and background plates to
 * match.
 */
using System;
using DG.Tweening;
using Game.Util;
using Game.Common;
using Game.Common.Api.Model;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game.Main.Jacket
{
	/// <summary>
	/// 手動スクロールの時の処理
	/// </summary>
	public class ItemDragable : UnityEngine.MonoBehaviour, IDragHandler, IEndDragHandler, IPointerClickHandler, IBeginDragHandler
	{
		public Image nextItem;
		Image currentItem;
		bool isLeft;
		bool isTop;
		bool hasChange;
		bool dragable;
		float diffDistance;

		/// <summary>
		/// Fixed plate positions; unlike the body positions they are never read from the scene.
		/// </summary>
		Vector2 groundLeft = new Vector2(-125f, -184f);
		Vector2 groundRight = new Vector2(126f, -187f);

		/// <summary>
		/// Defaults only: Start replaces both with the images' real anchored positions.
		/// </summary>
		Vector2 bodyLeft = new Vector2(-85f, -25f);
		Vector2 bodyRight = new Vector2(100f, -25f);

		/// <summary>
		/// Minimum net horizontal drag at release needed to swap the two images.
		/// </summary>
		float trigerDistance = 20f;

		public Image foreGround;
		public Image backGround;


		// Use this for initialization
		void Start()
		{
			currentItem = this.gameObject.GetComponent<Image>();
			isLeft = GetCurrentDirection();
			isTop = GetCurrentTop();

			// The image on the left, or tied in x, supplies bodyLeft and the other supplies
			// bodyRight.
			if(isLeft)
			{
				bodyLeft = currentItem.rectTransform.anchoredPosition;
				bodyRight = nextItem.rectTransform.anchoredPosition;
			}
			else
			{
				bodyLeft = nextItem.rectTransform.anchoredPosition;
				bodyRight = currentItem.rectTransform.anchoredPosition;
			}
			isLeft = GetCurrentDirection();
			isTop = GetCurrentTop();
			BgLocation();
		}


		/// <summary>
		/// Places the foreground plate on the side of whichever image is on top. For example, if
		/// current is on the left but next is on top, the top image is on the right, so the
		/// foreground goes to groundRight.
		/// </summary>
		void BgLocation()
		{
			if(isTop)
			{
				if(isLeft)
				{
					foreGround.rectTransform.anchoredPosition = groundLeft;
					foreGround.rectTransform.SetSiblingIndex(1);
					backGround.rectTransform.anchoredPosition = groundRight;
					backGround.rectTransform.SetSiblingIndex(0);
				}
				else
				{
					foreGround.rectTransform.anchoredPosition = groundRight;
					foreGround.rectTransform.SetSiblingIndex(1);
					backGround.rectTransform.anchoredPosition = groundLeft;
					backGround.rectTransform.SetSiblingIndex(0);
				}
			}
			else
			{
				if(isLeft)
				{
					foreGround.rectTransform.anchoredPosition = groundRight;
					foreGround.rectTransform.SetSiblingIndex(1);
					backGround.rectTransform.anchoredPosition = groundLeft;
					backGround.rectTransform.SetSiblingIndex(0);
				}
				else
				{
					foreGround.rectTransform.anchoredPosition = groundLeft;
					foreGround.rectTransform.SetSiblingIndex(1);
					backGround.rectTransform.anchoredPosition = groundRight;
					backGround.rectTransform.SetSiblingIndex(0);
				}
			}
		}


		public void OnDrag(PointerEventData eventData)
		{
			// Accumulated over the whole drag and reset to zero when it ends.
			diffDistance += eventData.delta.x;

			// The left image can move only right and the right image only left, clamped at the
			// other slot's x. With bodyLeft.x -85 and bodyRight.x 100, a total of 50 gives -35 and
			// 300 clamps to 100. Y always comes from bodyLeft.
			if(isLeft)
			{
				if(diffDistance > 0)
				{
					hasChange = true;

					if(bodyLeft.x + diffDistance <= bodyRight.x)
					{
						currentItem.rectTransform.anchoredPosition = new Vector2(bodyLeft.x + diffDistance, bodyLeft.y);
					}
					else
					{
						currentItem.rectTransform.anchoredPosition = new Vector2(bodyRight.x, bodyLeft.y);
					}
				}
				else
				{
					// hasChange follows only the sign of the running total at the latest drag
					// event, so a drag that ends back past its start counts as no movement.
					hasChange = false;
				}
			}
			else
			{
				if(diffDistance < 0)
				{
					hasChange = true;
					if(bodyRight.x + diffDistance < bodyLeft.x)
					{
						currentItem.rectTransform.anchoredPosition = new Vector2(bodyLeft.x, bodyLeft.y);
					}
					else
					{
						currentItem.rectTransform.anchoredPosition = new Vector2(bodyRight.x + diffDistance, bodyLeft.y);
					}
				}
				else
				{
					hasChange = false;
				}
			}
		}


		public void OnBeginDrag(PointerEventData eventData)
		{
			dragable = true;
			isLeft = GetCurrentDirection();
		}


		public void OnEndDrag(PointerEventData eventData)
		{
			dragable = false;
			// A drag that ended moving away from the other side counts as no movement, so the
			// image snaps back to its start.
			if(!hasChange)
			{
				diffDistance = 0;
			}

			// Example: dragging the left image right by 25 reaches 20, so it takes bodyRight and
			// nextItem takes bodyLeft; a total of 15 snaps both back.
			if(Math.Abs(diffDistance) < trigerDistance)
			{
				if(isLeft)
				{
					currentItem.rectTransform.anchoredPosition = bodyLeft;
					nextItem.rectTransform.anchoredPosition = bodyRight;
				}
				else
				{
					currentItem.rectTransform.anchoredPosition = bodyRight;
					nextItem.rectTransform.anchoredPosition = bodyLeft;
				}
			}
			else
			{
				if(isLeft)
				{
					currentItem.rectTransform.anchoredPosition = bodyRight;
					nextItem.rectTransform.anchoredPosition = bodyLeft;
				}
				else
				{
					currentItem.rectTransform.anchoredPosition = bodyLeft;
					nextItem.rectTransform.anchoredPosition = bodyRight;
				}

				this.SendMessageUpwards("ChangeCharacterPosition");
			}
			// Side and stacking are read again after the move so the next drag and BgLocation see
			// the new layout.
			diffDistance = 0;
			isLeft = GetCurrentDirection();
			isTop = GetCurrentTop();
			BgLocation();
		}


		public void OnPointerClick(PointerEventData eventData)
		{
			// Clicks are ignored while a drag is in progress; OnBeginDrag sets dragable and
			// OnEndDrag clears it.
			if(dragable)
			{
				return;
			}
			isTop = GetCurrentTop();

			// Swaps which image is drawn on top by giving the two images sibling indexes 0 and 1.
			if(isTop)
			{
				this.currentItem.rectTransform.SetSiblingIndex(0);
				this.nextItem.rectTransform.SetSiblingIndex(1);
			}
			else
			{
				this.currentItem.rectTransform.SetSiblingIndex(1);
				this.nextItem.rectTransform.SetSiblingIndex(0);
			}

			isTop = GetCurrentTop();
			isLeft = GetCurrentDirection();
			BgLocation();
			this.SendMessageUpwards("ChangeCharacterIndex");
		}


		bool GetCurrentDirection()
		{
			// A tie in x counts as left.
			return currentItem.rectTransform.anchoredPosition.x <= nextItem.rectTransform.anchoredPosition.x ? true : false;
		}


		bool GetCurrentTop()
		{
			// A higher sibling index is drawn later, so true means the current image is on top.
			return currentItem.rectTransform.GetSiblingIndex() > nextItem.rectTransform.GetSiblingIndex() ? true : false;
		}
	}
}
