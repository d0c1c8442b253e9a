/*
 * Zero-based field positions of an ending record, from id to title at 3.
 */
namespace Game.Common.MasterEntities
{

    public enum Enum_Ending
    {
        id = 0,
        m_character_id = 1,
        result_type = 2,
        title = 3,
    }
}
