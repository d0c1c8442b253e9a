/*
 * One thumbnail in the gacha list. SetData shows the gacha's name, date range and image, and a
 * click stacks a GachaDetail page for that gacha and records its id for the pay request GachaGet
 * sends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game.Common.Assetbundle;
using Game.Common.Api.Model;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Util;

namespace Game.Main.Gacha
{
    public class GachaThumb : MonoBehaviour, IPointerClickHandler
    {
        public Text name;
        public Text time;
        public Image itemImage;

        private GachaInfo gachaInfo;

        // Use this for initialization
        void Start()
        {

        }

        public void SetData(GachaInfo gachaInfo)
        {
            this.gachaInfo = gachaInfo;

            name.text = gachaInfo.name;
            // Each end of the range is shown as month/day and omitted when its timestamp is 0. The
            // tilde follows the start, so an end alone gives just MM/dd and a start alone gives
            // MM/dd~.
            string temptime = gachaInfo.start_time == 0 ? string.Empty : DateTimeUtil.TimestampToDateTime(gachaInfo.start_time).ToString("MM/dd") + "~";
            temptime += gachaInfo.end_time == 0 ? string.Empty : DateTimeUtil.TimestampToDateTime(gachaInfo.end_time).ToString("MM/dd");
            time.text = temptime;
            SetItemImage(AssetBundleName.gacha, gachaInfo.image_resource_name);
        }

        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            // Adds a component that loads the sprite from the gacha asset bundle into itemImage.
            this.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(type.ToString(), sourcName, itemImage);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Debug.Log("gacha item click...");
            GameObject gachaDetailGo = StackViewFactory.Create("Game/Main/Gacha/Prefab/GachaDetail", global::Game.Common.Scene.SceneConstant.sceneContainer.pageContainer, true).gameObject;
            GachaDetail gachaDetail = gachaDetailGo.GetComponent<GachaDetail>();
            gachaDetail.SetData(gachaInfo);

            // GachaGet.GachaConfirmGachaBtnClick reads this id when paying.
            global::Game.Common.GlobalData.PlayerSenceData.gachaId = gachaInfo.id;
        }


        // Update is called once per frame
        void Update()
        {

        }
    }
}
