/*
 * Sound names kept as string constants, each value spelled the same as its identifier, grouped by
 * region into BGM, SE, voice and ambient sets.
 */
namespace Game.Common.Sound
{
    public static class SoundUtilName
    {
        #region BGMカテゴリ
        public const string album = "album";
        public const string comical = "comical";
        public const string days01 = "days01";
        public const string days02 = "days02";
        public const string days03 = "days03";
        public const string live = "live";
        /// <summary>
        /// The live names come in pairs, each with a _bg variant.
        /// </summary>
        public const string live_bg = "live_bg";
        public const string live_cheers = "live_cheers";
        public const string live_cheers_bg = "live_cheers_bg";
        public const string love = "love";
        public const string mypage = "mypage";
        public const string serious = "serious";
        public const string theme_mb = "theme_mb";
        #endregion

        #region SEカテゴリ
        public const string cancel = "cancel";
        public const string enter = "enter";
        public const string tap = "tap";
        #endregion

        #region VOICEカテゴリ
        // ジングル
        public const string win = "win";
        /// <summary>
        /// Sits with win under the jingle heading of the voice region.
        /// </summary>
        public const string nextstory = "nextstory";
        public const string fever = "fever";
        #endregion

        #region  アンビエイント
        /// <summary>
        /// The gacha names carry the numbers 01 to 03 inside their text.
        /// </summary>
        public const string gacha_01fall = "gacha_01fall";
        public const string gacha_02elastic = "gacha_02elastic";
        public const string gacha_03open = "gacha_03open";
        #endregion

    }
}
