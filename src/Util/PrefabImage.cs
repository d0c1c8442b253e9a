// The game's sprite loader for the images built into the app (Resources paths such as
// "Game/Main/MyPage/Prefab/Image/btn_read_Scenario").
using UnityEngine;

namespace Game.Util
{
    public static class PrefabImage
    {
        public static Sprite Get(string path)
        {
            return Resources.Load<Sprite>(path);
        }
    }
}
