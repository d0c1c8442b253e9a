/*
 * Keeps a horizontal scroll list in step with a pair of left and right arrow buttons. A setup call
 * stores item width, spacing, item count and items per page, derives the content width and decides
 * whether the arrows show. The click handlers then shift the grid one step (item width plus gap)
 * at a time. OnValueChanged re-evaluates arrow visibility from the ScrollRect position, and
 * AutoScroll repeats right-steps on a timer. The click and timer handlers dereference scrollRect,
 * so a setup call must come first.
 */
using UnityEngine;
using System.Collections;
using String = System.String;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using Hashtable = System.Collections.Hashtable;

namespace Game.Common.Scroll
{
    public class GridDisplay : MonoBehaviour
    {


        /// <summary>
        /// 左按钮
        /// </summary>
        public Button leftArrow;
        /// <summary>
        /// 右按钮
        /// </summary>
        public Button rightArrow;
        /// <summary>
        /// 限制的滑动组件
        /// </summary>
        private ScrollRect scrollRect;
        /// <summary>
        /// 容器的Transform
        /// </summary>
        private Transform gridTransform;
        /// <summary>
        /// item的宽
        /// </summary>
        private float itemWidth;
        /// <summary>
        /// container里面每个物体之间的间隙
        /// </summary>
        private float space;
        /// <summary>
        /// item的数量
        /// </summary>
        private float count;
        /// <summary>
        /// 单页显示的item数量
        /// </summary>
        private int onePageItemCount;
        /// <summary>
        /// 容器的总宽
        /// </summary>
        private float totalWidth;
        /// <summary>
        /// 表示最初是展示箭头的
        /// </summary>
        private bool isArrorAppear = false;

        /// <summary>
        /// 设置Container的宽度
        /// </summary>
        /// <param name="container">容器</param>
        /// <param name="itemWidth">item宽</param>
        /// <param name="itemHeight">item高</param>
        /// <param name="itemCount">item数量</param>
        public void SetHorizontalContainerWidth(GameObject container, float itemWidth, float itemHeight, int itemCount, int onePageItemCount = 2)
        {

            // Sizes the container to hold every item in one row and sets up the arrows. The
            // ScrollRect is looked up on the container or its nearest ancestor, and the container
            // must carry a HorizontalLayoutGroup because its spacing is read below.
            gridTransform = container.transform;
            this.onePageItemCount = onePageItemCount;

            scrollRect = gridTransform.GetComponentInParent<ScrollRect>();
            this.itemWidth = itemWidth;
            this.count = itemCount;
            HorizontalLayoutGroup containerLayout = container.GetComponent<HorizontalLayoutGroup>();
            // This stored spacing is also what SetArrowBtn and both click handlers use for their
            // step width.
            this.space = containerLayout.spacing;

            //item个数X宽度加上 （个数-1）X间距 得到各个item的总宽度
            totalWidth = (count * itemWidth + (count - 1) * space);
            // With no items the formula gives minus one gap, e.g. 0*100 + (-1)*10 = -10, so it is
            // clamped to 0; 5 items of width 100 with spacing 10 give 500 + 40 = 540.
            totalWidth = totalWidth <= 0 ? 0 : totalWidth;
            //设置各个item的总宽度
            container.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(totalWidth, container.GetComponent<RectTransform>().rect.height);
            //左右按钮是否要显示出来
            if (count > onePageItemCount)
            {
                isArrorAppear = true;
                leftArrow.gameObject.SetActive(false);
                rightArrow.gameObject.SetActive(true);
                // Removing before adding keeps repeated setup calls from registering a handler
                // twice, which would take two steps per click; removing an unregistered listener
                // does nothing.
                leftArrow.onClick.RemoveListener(LeftArrowOnClickHandler);
                rightArrow.onClick.RemoveListener(RightArrowOnClickHandler);
                leftArrow.onClick.AddListener(LeftArrowOnClickHandler);
                rightArrow.onClick.AddListener(RightArrowOnClickHandler);
            }
            else
            {
                isArrorAppear = false;
                leftArrow.gameObject.SetActive(false);
                rightArrow.gameObject.SetActive(false);
            }
        }



        /// <summary>
        /// Re-derives the same numbers as SetHorizontalContainerWidth but neither resizes the
        /// container nor reads the layout group, so it uses whatever spacing an earlier call stored
        /// (zero if none), and it jumps the view back to the left end to match the right-arrow-only
        /// state below.
        /// </summary>
        public void SetArrowBtn(GameObject container, int itemCount, float itemWidth, int onePageItemCount = 2)
        {
            gridTransform = container.transform;



            scrollRect = gridTransform.GetComponentInParent<ScrollRect>();
            this.onePageItemCount = onePageItemCount;
            this.count = itemCount;
            this.itemWidth = itemWidth;
            //item个数X宽度加上 （个数-1）X间距 得到各个item的总宽度
            totalWidth = (count * itemWidth + (count - 1) * space);
            totalWidth = totalWidth <= 0 ? 0 : totalWidth;

            scrollRect.horizontalNormalizedPosition = 0;
            //左右按钮是否要显示出来
            if (count > onePageItemCount)
            {
                isArrorAppear = true;
                leftArrow.gameObject.SetActive(false);
                rightArrow.gameObject.SetActive(true);
                leftArrow.onClick.RemoveListener(LeftArrowOnClickHandler);
                rightArrow.onClick.RemoveListener(RightArrowOnClickHandler);
                leftArrow.onClick.AddListener(LeftArrowOnClickHandler);
                rightArrow.onClick.AddListener(RightArrowOnClickHandler);
            }
            else
            {
                isArrorAppear = false;
                leftArrow.gameObject.SetActive(false);
                rightArrow.gameObject.SetActive(false);
            }
        }

        public void LeftArrowOnClickHandler()
        {

            // Treats normalized position times total width as the distance already scrolled. If
            // more than one step lies to the left, the grid is shifted right by a step; otherwise
            // it snaps to 0. With totalWidth 540 and step 110, position 0.5 gives 270 and moves,
            // while 0.1 gives 54 and snaps.
            if (scrollRect.horizontalNormalizedPosition * totalWidth > (itemWidth + space))
            {
                gridTransform.localPosition = new Vector3(gridTransform.localPosition.x + (itemWidth + space), gridTransform.localPosition.y, gridTransform.localPosition.z);

            }
            else
            {
                //如果剩余的距离准备超大item的宽度，直接设定为最终位移
                scrollRect.horizontalNormalizedPosition =0;

                leftArrow.gameObject.SetActive(false);
                rightArrow.gameObject.SetActive(true);
            }
        }

        public void RightArrowOnClickHandler()
        {
            // Mirror of the left handler, measuring the distance left to the right end as (1 -
            // position) * totalWidth: with 540 and position 0.9 that is 54, under a 110 step, so
            // it snaps to 1.
            if ((1 - scrollRect.horizontalNormalizedPosition) * totalWidth > (itemWidth + space))
            {
                gridTransform.localPosition = new Vector3(gridTransform.localPosition.x - (itemWidth + space), gridTransform.localPosition.y, gridTransform.localPosition.z);

            }
            else
            {
                //如果剩余的距离准备超大item的宽度，直接设定为最终位移
                scrollRect.horizontalNormalizedPosition = 1;

                leftArrow.gameObject.SetActive(true);
                rightArrow.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Clears every listener on both buttons, including those added by setup; the null checks
        /// cover buttons that are unassigned or already destroyed, which Unity reports as null.
        /// </summary>
        void OnDestroy()
        {
            if (leftArrow != null)
            {
                leftArrow.onClick.RemoveAllListeners();
            }
            if (rightArrow != null)
            {
                rightArrow.onClick.RemoveAllListeners();
            }
        }

        #region 滚动条监听函数
        /// <summary>
        /// Matches the ScrollRect.onValueChanged signature but ignores the vector and reads
        /// horizontalNormalizedPosition directly. The right end is taken as 0.999 rather than 1, so
        /// a position stopping just short of 1 still hides the right arrow.
        /// </summary>
        public void OnValueChanged(Vector2 vector)
        {
            if (count <= onePageItemCount)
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
                else if (isArrorAppear && scrollRect.horizontalNormalizedPosition > 0 && scrollRect.horizontalNormalizedPosition < 0.999)
                {
                    leftArrow.gameObject.SetActive(true);
                    rightArrow.gameObject.SetActive(true);
                }
                else if (isArrorAppear && scrollRect.horizontalNormalizedPosition >= 0.999)
                {
                    leftArrow.gameObject.SetActive(true);
                    rightArrow.gameObject.SetActive(false);
                }
            }
        }
        #endregion

        public void AutoScroll()
        {
            // Calls AutoScrollInvoke by name after 5 seconds and then every 5 seconds; renaming
            // that method breaks the call, and each further AutoScroll call adds another repeating
            // schedule.
            InvokeRepeating("AutoScrollInvoke", 5, 5);
        }

        private void AutoScrollInvoke()
        {

            //当itemcount 小于等于 onepage 的时候不滑动
            if (count > onePageItemCount)
            {
                // From 0.9 onward it wraps back to the start; otherwise it takes one right-arrow
                // step, which itself snaps to 1 once less than a step remains.
                if (scrollRect.horizontalNormalizedPosition >= 0.9)
                {
                    scrollRect.horizontalNormalizedPosition = 0;
                }
                else
                {
                    RightArrowOnClickHandler();
                }
            }
        }
    }

}
