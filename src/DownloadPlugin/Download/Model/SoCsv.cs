/*
 * A ScriptableObject pairing a file name with raw bytes.
 */
namespace Game.DownloadPlugin.Download.Model
{
    using UnityEngine;

    public class SoCsv : ScriptableObject 
    {
        public string fileName;
	    public byte[] content;   
    }
}
