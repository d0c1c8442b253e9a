/*
 * Platforms numbered from 1: iOS is 1, Andorid is 2 and dev is 3.
 */
namespace Game.Common.Enums{
	public enum Platform{
		iOS=1,
		Andorid,
        dev,
	}
}
