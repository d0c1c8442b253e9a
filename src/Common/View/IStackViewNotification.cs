/*
 * Receives four transition callbacks, each given the StackView being moved; their names match the
 * StackViewNotificationEnum values 0 to 3.
 */
namespace Game.Common.View
{
    /// <summary>
    /// スタック可能なViewの通知メッセージ用インターフェイス
    /// </summary>
    public interface IStackViewNotification
    {
        void OnMoveOutStartHandler(StackView stackView);
        void OnMoveInStartHandler(StackView stackView);
        void OnMoveOutCompleteHandler(StackView stackView);
        void OnMoveInCompleteHandler(StackView stackView);
    }
}
