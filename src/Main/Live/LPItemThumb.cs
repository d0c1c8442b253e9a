/*
 * One AP item thumb: SetData shows the item's name, count and image, and a click passes this
 * thumb's object to itemClick, which AddLPDlg sets to its selection handler.
 */
using Game.Common.Api.Model;
using Game.Util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.Live
{
    public class LPItemThumb : MonoBehaviour, IPointerClickHandler
    {
        public Image selectImage;
        public Image itemImage;
        public Text itemName;
        public Text itemNum;
        /// <summary>
        /// 玩家道具信息
        /// </summary>
        [HideInInspector]
        public BELPlayerItem playerItem;

        private Vector3 direction;

        public delegate void ItemClickDelegate(GameObject go);

        public ItemClickDelegate itemClick;
        private Vector3 targetPos = Vector3.zero;

        void Start()
        {
        }

        public void SetData(BELPlayerItem playerItem)
        {
            this.playerItem = playerItem;
            // Items with num 0 or less use the image name with a _none suffix, so unowned items
            // get their own image.
            if (playerItem.num > 0)
            {
                itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + playerItem.item.image_resource_name);
            }
            else
            {
                itemImage.sprite = PrefabImage.Get("Game/Main/Item/Prefab/Image/" + playerItem.item.image_resource_name + "_none");
            }
            itemName.text = playerItem.item.name;
            itemNum.text = playerItem.num.ToString();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // No click is forwarded until itemClick is assigned.
            if (itemClick != null)
            {
                itemClick(this.gameObject);
            }
        }
    }
}
