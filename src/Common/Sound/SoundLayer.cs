/*
 * Sound layers with fixed values: BACKGOUND is 1 and SOUNDEFFECT is 50.
 */
namespace Game.Common.Sound
{
    public enum SoundLayer
    {
        BACKGOUND = 1,
        SOUNDEFFECT = 50,
    }
}
