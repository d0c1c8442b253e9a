namespace Game.Common.Popup
{
    /// <summary>
    /// The white button is 0 and the default; the yellow one is 1.
    /// </summary>
    public enum ScenarioSelectionButtonType
    {
        /// <summary>
        /// 選択ボタン（白色）
        /// </summary>
        ScenarioWhiteSelectionButton,
        /// <summary>
        /// 選択ボタン（黄色）
        /// </summary>
        ScenarioYellowSelectionButton,
    }
}
