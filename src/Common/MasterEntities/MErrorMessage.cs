/*
 * Holds one error-message row, keyed by a string error_code rather than an int.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MErrorMessage
        {
        	public int id;
        	public string error_code;
        	public string error_title;
        	public string error_message;
        }
}
