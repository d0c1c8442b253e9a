/*
 * Holds the list of photo entries and a voice name used by the photo viewer.
 */
using System.Collections.Generic;
using Game.Common.PhotoMusicView;

namespace Game.Common.Api.Model
{
    /// <summary>
    /// フォトビューワー用BELCG
    /// </summary>
    public class BELCGPhotoView
    {
        public List<PhotoData> photoViewList;
        public string voiceName;
    }
}
