/*
 * Pairs an asset name with the Image that receives the loaded sprite.
 */
using UnityEngine.UI;

namespace Game.Common.MyJacketImage
{

    public class JacketImageData
    {
        public string name;
        public Image image;
        public JacketImageData(string n, Image i)
        {
            this.name = n;
            this.image = i;
        }
    }
}
