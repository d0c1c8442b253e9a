namespace Game.Common.Sound
{
    /// <summary>
    /// Starts at 1, so a default zero matches no member; DECREASE_SELECTED is 5.
    /// </summary>
    public enum PlayVariationMulti
    {
        /// <summary>
        /// 何もしない
        /// </summary>
        NONE = 1,
        /// <summary>
        /// 全て停止する
        /// </summary>
        QUIT_ALL,
        /// <summary>
        /// 指定SE停止
        /// </summary>
        QUIT_SELECTED,
        /// <summary>
        /// 全て減少する
        /// </summary>
        DECREASE_ALL,
        /// <summary>
        /// 指定SE減少
        /// </summary>
        DECREASE_SELECTED,
    }
}

namespace Game.Common.Sound
{
    /// <summary>
    /// Also starts at 1; QUITALL_AND_START_AND_NO_REPEAT is 5, and zero is not a member.
    /// </summary>
    public enum PlayVariationSingle
    {
        /// <summary>
        /// 再生中と同じ音が重なる
        /// </summary>
        ONE = 1,
        /// <summary>
        /// 再生中と同じ音が重ならない
        /// </summary>
        MULTIPLE,
        /// <summary>
        /// 再生中と同じ音を停止→再生する
        /// </summary>
        QUIT_AND_START,
        /// <summary>
        /// 全ての再生中の音を停止→再生する
        /// </summary>
        QUITALL_AND_START,
        /// <summary>
        /// 全ての再生中の音を停止→再生する→再生終了を待って次の音を再生する
        /// </summary>
        QUITALL_AND_START_AND_NO_REPEAT,
    }
}
