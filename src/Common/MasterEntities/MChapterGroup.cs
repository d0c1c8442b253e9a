/*
 * Holds one chapter-group row as public fields with no logic; nothing checks chapter_group_index
 * or is_last_chapter_group.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MChapterGroup
        {
        	public int id;
        	public int m_character_group_id;
        	public int chapter_group_index;
        	public string title;
        	public string description;
        	public bool is_last_chapter_group;
        }
}
