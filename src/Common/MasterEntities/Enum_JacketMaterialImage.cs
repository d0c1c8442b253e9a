/*
 * Zero-based field positions that pair a jacket material and a character with an image name.
 */
namespace Game.Common.MasterEntities
{

	public enum Enum_JacketMaterialImage
	{
		id = 0,
		m_jacket_material_id = 1,
		m_character_id = 2,
		image_resource_name = 3,
	}
}
