/*
 * Pairs one photo's album-bundle image name with the text PhotoViewThumb shows over it.
 */
using UnityEngine;

namespace Game.Common.PhotoMusicView
{
	public class PhotoData 
	{
		public string image_resource_name;
		public string lines;
		
		public PhotoData (string i, string l) 
		{
			this.image_resource_name = i;
			this.lines = l;
		}
	}

}
