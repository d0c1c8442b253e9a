/*
 * Zero-based field positions that pair an event check point with a jacket material.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_EventCheckPointMaterial
	{
		id = 0,
		m_event_check_point_id = 1,
		m_jacket_material_id = 2,
	}
}
