/*
 * Master-data row for one step of a CG, with its image and lines text; rows compare by order_num
 * so a CG's steps can be sorted.
 */
using System;
using UnityEngine;

namespace Game.Common.MasterEntities
{
    public class MCGDetail : IComparable<MCGDetail>
    {
        public int id;

        public int m_cg_id;

        public int order_num;

        public string image_resource_name;

        public string lines;

        /// <summary>
        /// Compares order_num only: 2 against 7 gives -1, 7 against 2 gives 1, and equal values
        /// give 0.
        /// </summary>
        public int CompareTo(MCGDetail other)
        {
            if (this.order_num > other.order_num)
            {
                return 1;
            }
            else if (this.order_num < other.order_num)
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
