// The game's number display: thousands separated by commas ("three-digit separation"), e.g. 12345 -> "12,345".
using System.Globalization;

namespace Game.Util
{
    public static class NumberFormat
    {
        public static string NumberThreeSprite(int number)
        {
            return number.ToString("#,0", CultureInfo.InvariantCulture);
        }
    }
}
