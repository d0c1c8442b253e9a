/*
 * Zero-based field positions of a player name record: id, type and name.
 */
namespace Game.Common.MasterEntities
{

    public enum Enum_PlayerName
    {
        id = 0,
        type = 1,
        name = 2,
    }
}
