/*
 * Holds one code-to-value pair; value is a string the reader must parse.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MParameter
        {
        	public int id;
        	public string code;
        	public string value;
        	public string description;
        }
}
