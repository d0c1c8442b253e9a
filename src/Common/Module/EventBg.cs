/*
 * Loads the current event's background image into bg from the newsEvent asset bundle and makes it
 * partly transparent, once, in Start.
 */
using Game.Common.MasterEntities;
using Game.Common.Assetbundle;
using Game.Events.Jacket;
using Game.Common.MyJacketImage;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Common.Module
{
    public class EventBg : MonoBehaviour
    {
        public Image bg;
        private void Start()
        {
            MEvents mEvent = EventInstance.GetInstance().GetEvent();

            // With no current event, Start returns before loading or tinting, so bg keeps whatever
            // the scene gave it.
            if (mEvent == null)
            {
                return;
            }

            var imageList = new System.Collections.Generic.List<JacketImageData>
            {
                new JacketImageData(mEvent.backgroud_image_resource_name, this.bg),
            };

            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprites(AssetBundleName.newsEvent.ToString(),imageList);

            // Alpha 160/255 is about 0.63; white RGB leaves the sprite's own colours unchanged.
            bg.color = new Color(1.0f, 1.0f, 1.0f, 160.0f / 255.0f);
        }
    }
}
