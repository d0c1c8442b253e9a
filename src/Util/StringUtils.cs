// The game's string helpers: numbers with thousands separators, the same form as NumberFormat.
namespace Game.Util
{
    public static class StringUtils
    {
        public static string NumberFormat(int number)
        {
            return global::Game.Util.NumberFormat.NumberThreeSprite(number);
        }
    }
}
