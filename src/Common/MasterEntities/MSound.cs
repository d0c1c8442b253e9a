/*
 * Holds one sound row; its fields use PascalCase, unlike the other rows.
 */
using UnityEngine;

namespace Game.Common.MasterEntities
{
        public class MSound
        {
        	public int id;
        	public string Name;
        	public string SoundName;
        	/// <summary>
        	/// The play modes, Loop, volumes and layers are all plain ints, not bools or enums, so
        	/// what a value means is left to the reader.
        	/// </summary>
        	public int PlayModeSingle;
        	public int PlayModeMulti;
        	public int DefaultVolume;
        	public int Layer;
        	public int TargetLayer;
        	public int VolumeReductionRate;
        	public int Loop;
        }
}
