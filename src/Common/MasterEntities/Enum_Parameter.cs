/*
 * Zero-based field positions of a parameter record: id, code, value and description.
 */
namespace Game.Common.MasterEntities
{

    public enum Enum_Parameter
    {
        id = 0,
        code = 1,
        value = 2,
        description = 3,
    }
}
