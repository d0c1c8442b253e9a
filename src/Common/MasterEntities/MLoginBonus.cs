/*
 * Holds one login-bonus row; start_at is a DateTime, unlike the string dates in other rows.
 */
using System;
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MLoginBonus
        {
        	public int id;
        	public string title;
        	public DateTime start_at;
        }
}
