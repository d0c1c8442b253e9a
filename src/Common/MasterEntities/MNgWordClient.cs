/*
 * Holds one client word entry as an id and its text.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MNgWordClient
        {
        	public int id;
        	public string word_text;
        }
}
