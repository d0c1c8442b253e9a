/*
 * Master-data row tying an event ending to its event, event character, ending type, scenario and
 * string checkpoint id, with title and index.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
    public class MEventEnding
    {
        public int id;

        public int m_event_id;

        public int m_event_character_id;

        public int m_event_ending_type;

        public int m_scenario_id;

        public string m_event_check_point_id;

        public string title;

        public int index;

    }
}
