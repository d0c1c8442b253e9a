/*
 * Master-data row for one chapter: its character and chapter groups, chapter_index, texts, image,
 * checkpoint id and a last-chapter flag.
 */
namespace Game.Common.MasterEntities
{
    public class MChapter
    {
        public int id;

        public int m_character_group_id;

        public int m_chapter_group_id;

        public int chapter_index;

        public string title;

        public string description;

        public string image_resource_name;

        public int m_check_point_id;

        public bool is_last_chapter;
    }
}
