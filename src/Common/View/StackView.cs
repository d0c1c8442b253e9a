namespace Game.Common.View
{
    /// <summary>
    /// スタック可能なViewのインターフェイス
    /// </summary>
    public interface IStackView
    {
        /// <summary>
        /// 表示処理
        /// </summary>
        void Show();

        /// <summary>
        /// 非表示処理
        /// </summary>
        void Hide();

        /// <summary>
        /// 破棄処理
        /// </summary>
        void Destroy();
    }
}
namespace Game.Common.View
{

    /// <summary>
    /// Only the first member has an explicit value. Moves run 0 to 3: out start, in start, out
    /// complete, in complete. Fades run 4 to 7 in the same order. IStackViewNotification declares
    /// handlers only for the first four.
    /// </summary>
    public enum StackViewNotificationEnum : int
    {
        /// <summary>
        /// OUT遷移開始通知
        /// </summary>
        OnMoveOutStartHandler = 0,
        /// <summary>
        /// IN遷移開始通知
        /// </summary>
        OnMoveInStartHandler,

        /// <summary>
        /// OUT遷移終了通知
        /// </summary>
        OnMoveOutCompleteHandler,
        /// <summary>
        /// IN遷移終了通知
        /// </summary>
        OnMoveInCompleteHandler,

        /// <summary>
        /// フェードOUT遷移開始通知
        /// </summary>
        OnFadeOutStartHandler,
        /// <summary>
        /// フェードIN遷移開始通知
        /// </summary>
        OnFadeInStartHandler,

        /// <summary>
        /// フェードOUT遷移終了通知
        /// </summary>
        OnFadeOutCompleteHandler,
        /// <summary>
        /// フェードIN遷移終了通知
        /// </summary>
        OnFadeInCompleteHandler,
    }
}
