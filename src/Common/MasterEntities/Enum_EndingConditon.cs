namespace Game.Common.MasterEntities
{
    /// <summary>
    /// Values 0 to 3 are explicit: two favor point members and one fan count.
    /// </summary>
    public enum Enum_EndingConditon
    {
        id = 0,

        /// <summary>
        /// スペシャル好感度ポイント
        /// </summary>
        special_favor_point = 1,

        /// <summary>
        /// スペシャル追っかけ
        /// </summary>
        special_fan_num = 2,

        /// <summary>
        /// グッド好感度ポイント
        /// </summary>
        good_favor_point = 3,
    }
}
