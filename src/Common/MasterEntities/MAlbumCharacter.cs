/*
 * Master-data row linking a character id to an album scenario id.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
	public class MAlbumCharacter
	{
		public int id;

		public int m_character_id;

		public int m_album_scenario_id;
	}
}
