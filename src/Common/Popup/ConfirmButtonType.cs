namespace Game.Common.Popup
{
    /// <summary>
    /// Values are implicit: YesBtn is 0, so an unset field reads as YesBtn.
    /// </summary>
    public enum ConfirmButtonType
    {
        /// <summary>
        /// Yesボタン
        /// </summary>
        YesBtn,

        /// <summary>
        /// Noボタン
        /// </summary>
        NoBtn,

        /// <summary>
        /// クリック禁止ボタン
        /// </summary>
        NotClickBtn,
    }
}
