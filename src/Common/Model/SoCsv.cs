/*
 * ScriptableObject asset pairing a CSV file name with its raw bytes.
 */
using UnityEngine;

namespace Game.Common.Model
{
	public class SoCsv : ScriptableObject
    {
        public string fileName;
        public byte[] content;
	}
}
