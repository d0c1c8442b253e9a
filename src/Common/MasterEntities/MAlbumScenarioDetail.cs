/*
 * Master-data row placing one scenario inside an album scenario; rows compare by album_order so a
 * list of them can be sorted into album order.
 */
using System;
using UnityEngine;

namespace Game.Common.MasterEntities
{
    public class MAlbumScenarioDetail : IComparable<MAlbumScenarioDetail>
    {
        public int id;

        public int m_album_scenario_id;

        public int m_scenario_id;

        public int album_order;

        /// <summary>
        /// Compares album_order only: 3 against 5 gives -1, 5 against 3 gives 1, and equal orders
        /// give 0.
        /// </summary>
        public int CompareTo(MAlbumScenarioDetail other)
        {
            if (this.album_order > other.album_order)
            {
                return 1;
            }
            else if (this.album_order < other.album_order)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
