/*
 * Int constants that give the same field positions as the Enum_Sound values 0 to 9; the suffix on
 * each name gives that field's value type.
 */
namespace Game.Common.Sound
{
    public static class SoundMeta
    {
        public const int ID_INT = 0;
        public const int NAME_STRING = 1;
        public const int SOUNDNAME_STRING = 2;
        public const int PLAYMODESINGLE_INT = 3;
        public const int PLAYMODEMULTI_INT = 4;
        public const int DEFAULTVOLUME_INT = 5;
        public const int MYLAYER_INT = 6;
        public const int TARGETLAYER_INT = 7;
        public const int VOLUMEREDUCTIONRATE_FLOAT = 8;
        public const int LOOP_BOOL = 9;
    }
}
