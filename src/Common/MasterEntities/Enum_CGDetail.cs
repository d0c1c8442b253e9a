/*
 * Zero-based field positions of a CG detail record, with m_cg_id at 1 and order_num at 2.
 */
namespace Game.Common.MasterEntities
{
	public enum Enum_CGDetail
	{
		id = 0,
        m_cg_id = 1,
        order_num = 2,
        image_resource_name = 3,
        lines = 4,
	}
}
