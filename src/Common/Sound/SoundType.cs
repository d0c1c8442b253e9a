/*
 * Sound categories with the values 10, 20 and 30, which are not consecutive.
 */
namespace Game.Common.Sound
{
    public enum SoundType
    {
        VOICE = 10,
        SE = 20,
        BGM = 30,
    }
}
