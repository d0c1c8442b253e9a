/*
 * Handles pointer input on two overlapping jacket images, left and right, and on the backgrounds
 * front and back behind them. A press and release without a fast sideways drag swaps which image
 * draws on top and raises frontAndBackChanged. A sideways drag swaps the images' horizontal
 * positions once per gesture and raises leftAndRightChanged. Both paths then reposition the
 * backgrounds through ChangeBgPosition, which reads isPosition and isLeftTop, and notify ancestors
 * with SendMessageUpwards.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using UnityEngine.EventSystems;
using Game.Common.Delegate;

namespace Game.Main.Jacket
{
    public class Dragable : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        /// <summary>
        /// Threshold in pixels on a single drag event's horizontal delta rather than on total
        /// distance, so a slow drag does not trigger a swap.
        /// </summary>
        private const int RATIO = 30;
        public Image left, right, front, back;

        /// Draggableオブジェクトを掴んだかのフラグ
        private bool hasChange = false;
        // 横に動かしたフラグ
        private bool hasScroll = false;
        // 体のジャケットが前にいるかのフラグ
        private bool isLeftTop = false;
        // 左と右を変わったかのフラグ
        private bool isPosition = false;
        // leftの移動場所
        private Vector2 leftVector = new Vector2(-140, -184);
        // rightの移動場所
        private Vector2 rightVector = new Vector2(135, -187);

        //切り替えされる時発生するイベント
        public event DelegateConstant.VoidDelegate frontAndBackChanged;
        
        // 表と裏ジャケットが映す変わる時発生するイベント
        public event DelegateConstant.VoidDelegate leftAndRightChanged;

        void Start()
        {
        }

        /// <summary>
        /// ドラッグしたとき実行されるメソッド
        /// 横にドラッグした場合は、スクロールではなく
        /// 横ドラッグとみなし、スクロールフラグをたてる
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public void OnDrag(PointerEventData eventData)
        {
            // delta is the movement since the previous event, so this reacts to a quick sideways
            // flick. hasScroll limits the swap to once until release and also stops that release
            // from counting as a tap.
            if (Mathf.Abs(eventData.delta.x) > RATIO && !hasScroll)
            {
                hasScroll = true;
                ChangePosition();
            }
        }

        public void OnPointerDown(PointerEventData data)
        {
            // Set on every press and not reset in this class, so after the first press the tap
            // check depends only on hasScroll.
            hasChange = true;
        }

        /// <summary>
        /// クリックしたとき実行されるメソッド
        /// スクロールしていない、かつチェンジイベントが
        /// あった場合は、switchingFrontAndBackを実行する
        /// </summary>
        /// <param name="data"></param>
        public void OnPointerUp(PointerEventData data)
        {
            if (hasChange && !hasScroll)
            {
                // 表裏切り替え前に、切り替えのイベント発生
                if (frontAndBackChanged != null)
                    frontAndBackChanged();
                    
                // A higher sibling index draws later, so the image with the higher index is on
                // top. Setting one image to 0 and the other to 1 puts the second directly above
                // the first.
                if (left.GetComponent<RectTransform>().GetSiblingIndex() >
                    right.GetComponent<RectTransform>().GetSiblingIndex())
                {
                    // 顔のジャケットをまえにもってくる
                    left.GetComponent<RectTransform>().SetSiblingIndex(0);
                    right.GetComponent<RectTransform>().SetSiblingIndex(1);
                    // isLeftTop false records that right now draws on top; the backgrounds follow
                    // it.
                    isLeftTop = false;
                    ChangeBgPosition();
                }
                else
                {
                    // 体のジャケットをまえにもってくる
                    right.GetComponent<RectTransform>().SetSiblingIndex(0);
                    left.GetComponent<RectTransform>().SetSiblingIndex(1);
                    // isLeftTop true records that left now draws on top.
                    isLeftTop = true;
                    ChangeBgPosition();
                }
            }

            // Cleared on every release so the next gesture starts fresh. ChangeCharacterIndex is
            // sent even when the gesture was a drag.
            hasScroll = false;
            SendMessageUpwards("ChangeCharacterIndex");
        }

        /// <summary>
        /// 表と裏ジャケットを左と右の交換する
        /// </summary>
        private void ChangePosition()
        {
            // Flips on each swap, so it is true after an odd number of swaps; ChangeBgPosition
            // branches on it.
            isPosition = !isPosition;
            if (leftAndRightChanged != null)
                leftAndRightChanged();

            // leftが右、rightが左の時
            if(left.GetComponent<RectTransform>().anchoredPosition.x >
                right.GetComponent<RectTransform>().anchoredPosition.x)
            {
                // leftを左に、rightを右に移動する
                left.GetComponent<RectTransform>().anchoredPosition = new Vector2(-85, -25);
                // Example: left at x 100 and right at x -85 move to -85 and 100. The else case
                // does the reverse, so each swap exchanges the two fixed slots.
                right.GetComponent<RectTransform>().anchoredPosition = new Vector2(100, -25);
                ChangeBgPosition();
            }
            else
            {
                // leftを右に、rightを左に移動する
                left.GetComponent<RectTransform>().anchoredPosition = new Vector2(100, -25);
                right.GetComponent<RectTransform>().anchoredPosition = new Vector2(-85, -25);
                ChangeBgPosition();
            }
            
            // Sent after the move, so ancestors see the new layout.
            SendMessageUpwards("ChangeCharacterPosition");
        }

        /// <summary>
        /// 背景を変わる、入り変わってたら変わる
        /// </summary>
        private void ChangeBgPosition()
        {
            // With the images swapped, the backgrounds exchange their current spots. Otherwise
            // they go to fixed spots chosen by which image is on top, with front at leftVector
            // when left is on top.
            if(isPosition)
            {
                ChangeBg();
            }
            else
            {
                // 体ジャケットが表面にいるかどうかで分かれる
                if(isLeftTop)
                {
                    // 戻る処理
                    front.GetComponent<RectTransform>().anchoredPosition = leftVector;
                    back.GetComponent<RectTransform>().anchoredPosition = rightVector;
                }
                else
                {
                    front.GetComponent<RectTransform>().anchoredPosition = rightVector;
                    back.GetComponent<RectTransform>().anchoredPosition = leftVector;
                }
            }
        }

        /// <summary>
        /// 背景表示位置を交換する
        /// </summary>
        private void ChangeBg()
        {
            // The initial value is overwritten at once; the variable only holds front's position
            // during the exchange.
            Vector2 vector = new Vector2();
            // 中間データを格納する（ここでは前景を格納する）
            vector = front.GetComponent<RectTransform>().anchoredPosition;
            front.GetComponent<RectTransform>().anchoredPosition = back.GetComponent<RectTransform>().anchoredPosition;
            // backの位置をfrontに設定する
            back.GetComponent<RectTransform>().anchoredPosition = vector;
        }
    }
}
