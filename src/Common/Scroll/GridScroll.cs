/*
 * Sizes a grid whose column count is half the item count rounded up, and drives left and right
 * arrow buttons over its ScrollRect. A setup call derives the columns and sets the grid width. It
 * also decides whether the arrows show and computes a fixed normalized step. The click handlers
 * add or subtract that step, and OnValueChanged re-evaluates arrow visibility from the position,
 * all relying on the values set during setup.
 */
using UnityEngine;
using UnityEngine.UI;

//滚动 最多展示3个
namespace Game.Common.Scroll
{
    public class GridScroll : MonoBehaviour
    {
        public Button leftArrow;
        public Button rightArrow;

        public GameObject grid;
        private int column;
        /// <summary>
        /// Column count from which arrows show; both setup methods overwrite it from their last
        /// parameter.
        /// </summary>
        protected int minColumn = 3;
        /// <summary>
        /// Normalized scroll distance per arrow click, derived from column during setup.
        /// </summary>
        protected float moveSpace;

        private bool isArrorAppear = false;
        private ScrollRect scrollRect;

        /// <summary>
        /// 设置Grid宽高
        /// </summary>
        /// <param name="count"></param>
        /// <param name="itemWidth"></param>
        /// <param name="space"></param>
        /// <param name="scrollCount"></param>
        protected void SetGridWidth(int count, int itemWidth, int space, int scrollCount = 3)
        {
            // The ScrollRect is looked up on the grid or its nearest ancestor.
            minColumn = scrollCount;

            scrollRect = grid.GetComponentInParent<ScrollRect>();
            // Half the item count rounded up: 6 items give 3 columns, 7 give 4.
            if (count % 2 == 0)
            {
                column = count / 2;
            }
            else
            {
                column = count / 2 + 1;
            }
            RectTransform rectTransform = grid.transform.GetComponent<RectTransform>();
            var height = rectTransform.rect.height;
            if (column != 0)
            {
                var width = rectTransform.rect.width;
                // With the default threshold of 3, 5 items (3 columns) show the right arrow, while
                // 4 items (2 columns) show none.
                if (column < minColumn)
                {
                    if (null != leftArrow && null != rightArrow)
                    {
                        leftArrow.gameObject.SetActive(false);
                        rightArrow.gameObject.SetActive(false);
                    }

                    isArrorAppear = false;
                }
                else
                {
                    //第一次宽度必须大于展示的列数
                    isArrorAppear = true;
                    leftArrow.gameObject.SetActive(false);
                    rightArrow.gameObject.SetActive(true);
                }

                // Columns times item width plus the gaps between them, e.g. 4 columns of 200 with
                // spacing 20 give 800 + 60 = 860.
                rectTransform.sizeDelta = new Vector2((itemWidth * (float)column + (float)(space * (column - 1))), height);
            }
            else
            {
                if (null != leftArrow && null != rightArrow)
                {
                    leftArrow.gameObject.SetActive(false);
                    rightArrow.gameObject.SetActive(false);
                }
                rectTransform.sizeDelta = new Vector2(0, height);
            }
            // The step is the reciprocal of columns minus 2.55: 5 columns give 1 / 2.45 ≈ 0.41 per
            // click, 10 columns about 0.13.
            moveSpace = (1.0f / ((float)column - 2.55f));
            //像day,bundle,decoration这种不是从null开始而是从已有最大开始的，给进来API返回的id会非常大，导致圆形金币出来的时候
            //会从右往左滚动，于是这里统一给从新开始算的情况给一个从头显示的初始值
            scrollRect.horizontalNormalizedPosition = 0;
        }

		/// <summary>
		/// Public counterpart of SetGridWidth with the same column, width, arrow and step logic.
		/// </summary>
		public void SetArrowBtn(int itemCount, float itemWidth, int space, int onePageItemCount = 3)
		{
			scrollRect = grid.GetComponentInParent<ScrollRect>();
			minColumn = onePageItemCount;
			if (itemCount % 2 == 0)
			{
				column = itemCount / 2;
			}
			else
			{
				column = itemCount / 2 + 1;
			}
			RectTransform rectTransform = grid.transform.GetComponent<RectTransform>();
			var height = rectTransform.rect.height;
			if (column != 0)
			{
				var width = rectTransform.rect.width;
				if (column < minColumn)
				{
					if (null != leftArrow && null != rightArrow)
					{
						leftArrow.gameObject.SetActive(false);
						rightArrow.gameObject.SetActive(false);
					}

					isArrorAppear = false;
				}
				else
				{
					//第一次宽度必须大于展示的列数
					isArrorAppear = true;
					leftArrow.gameObject.SetActive(false);
					rightArrow.gameObject.SetActive(true);
				}
				rectTransform.sizeDelta = new Vector2((float)itemWidth * (float)column + (float)(space*(column-1)), height);
			}
			else
			{
				if (null != leftArrow && null != rightArrow)
				{
					leftArrow.gameObject.SetActive(false);
					rightArrow.gameObject.SetActive(false);
				}
				rectTransform.sizeDelta = new Vector2(0, height);
			}
			moveSpace = (1.0f / ((float)column - 2.55f));           
			scrollRect.horizontalNormalizedPosition = 0;
		}

        public void RightArrowClicked()
        {
            // Steps right while a full step still fits below 1, else snaps to 1 and swaps which
            // arrow shows; with a step of 0.41 the position goes 0, 0.41, 0.82, then 1.
            if (scrollRect.horizontalNormalizedPosition <= 1 - moveSpace)
            {
                scrollRect.horizontalNormalizedPosition += moveSpace;
            }
            else
            {
                scrollRect.horizontalNormalizedPosition = 1;
                rightArrow.gameObject.SetActive(false);
                leftArrow.gameObject.SetActive(true);
            }
        }

        public void LeftArrowClicked()
        {
            // Subtracts the step while at least one step remains above 0, else snaps to 0 and
            // shows only the right arrow.
            if (scrollRect.horizontalNormalizedPosition >= moveSpace)
            {
                scrollRect.horizontalNormalizedPosition -= moveSpace;
            }
            else
            {
                scrollRect.horizontalNormalizedPosition = 0;
                rightArrow.gameObject.SetActive(true);
                leftArrow.gameObject.SetActive(false);
            }
        }

        #region 滚动条监听函数
        /// <summary>
        /// Ignores the passed vector and reads the ScrollRect position, treating exactly 0 and 1 as
        /// the ends.
        /// </summary>
        public void OnValueChanged(Vector2 vector)
        {
            if (column < minColumn)
            {
                leftArrow.gameObject.SetActive(false);
                rightArrow.gameObject.SetActive(false);
                return;
            }

            if (null != scrollRect)
            {
                if (isArrorAppear && scrollRect.horizontalNormalizedPosition <= 0)
                {
                    leftArrow.gameObject.SetActive(false);
                    rightArrow.gameObject.SetActive(true);
                }
                else if (isArrorAppear && scrollRect.horizontalNormalizedPosition > 0 && scrollRect.horizontalNormalizedPosition < 1)
                {
                    leftArrow.gameObject.SetActive(true);
                    rightArrow.gameObject.SetActive(true);
                }
                else if (isArrorAppear && scrollRect.horizontalNormalizedPosition >= 1)
                {
                    leftArrow.gameObject.SetActive(true);
                    rightArrow.gameObject.SetActive(false);
                }
            }
        }
        #endregion
    }
}
