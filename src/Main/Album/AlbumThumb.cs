/*
 * Shows one album tile for a CG, scenario or music entry. SetData picks a branch by albumTabType,
 * which the item controllers set first. It then toggles the locked or open visuals, loads the
 * thumbnail sprite from the album asset bundle and sets the title. Scenario tiles also count the
 * entry's details in master data and show a read-count badge. A click is passed through the
 * AlbumInfoItemClick delegate to whichever page assigned it, with this thumb as the argument, so
 * the page can read the stored entry back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.MasterEntities;
using Game.Common.Api.Model;
using Game.Common.Popup;
using UnityEngine.Events;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Language;
using Game.Common.GlobalData;
using Game.Common.Api.BusinessEntities;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Common.MyJacketImage;
using Game.Main.Jacket;
using Game.Common.Assetbundle;

namespace Game.Main.Album
{
    public class AlbumThumb : MonoBehaviour
    {
        public Button albumButton;
        public Text title;

        public BELAlbumCgInfo albumItem;
        public BELAlbumScenarioInfo albumScenario;
        public BELAlbumMusicInfo albumMusic;
        public Image albumImage;
        public GameObject lockBg;
        /// <summary>
        /// Assigned by the item controllers each time a slot is updated; if it is left null, clicks
        /// do nothing.
        /// </summary>
        public AlbumThumbClick AlbumInfoItemClick;
        public AlbumTabType albumTabType;
        public GameObject icon;
        public GameObject lockShadow;
        public Text numTxt; //读第几个
        /// <summary>
        /// For scenario tiles, this is set from the length of hasReadAlbumDetailIdList.
        /// </summary>
        public int acount; //读第几个
        public int totalAcount;
        public Text totalNumTxt; //读第几个

        public delegate void AlbumThumbClick(AlbumThumb albumThumb);
        void Start()
        {
            // Paired with the RemoveListener call in OnDestroy.
            albumButton.onClick.AddListener(AlbumImageOnClickHandler);
        }
        public void SetData(object item)
        {
            // albumTabType must be set before this call because it decides the cast below. An item
            // of the wrong type throws InvalidCastException, and a null item fails on isOpened.
            if (albumTabType == AlbumTabType.cg)
            {
                albumItem = (BELAlbumCgInfo)item;
                // Locked entries hide the image, show lockBg and disable the button, so a locked
                // tile never raises a click.
                albumImage.gameObject.SetActive(albumItem.isOpened);
                lockBg.SetActive(!albumItem.isOpened);
                albumButton.enabled = albumItem.isOpened;

                // A new sprite setter component is added on every call; it loads
                // image_resource_name from the album bundle into albumImage.
                AssetBundleSpriteSetter spriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
                spriteSetter.CreateSprite(AssetBundleName.album.ToString(), albumItem.image_resource_name, albumImage);
                title.text = albumItem.title;
            }
            else if (albumTabType == AlbumTabType.scenario)
            {
                albumScenario = (BELAlbumScenarioInfo)item;
                albumImage.gameObject.SetActive(albumScenario.isOpened);
                lockBg.SetActive(!albumScenario.isOpened);
                albumButton.enabled = albumScenario.isOpened;
                lockShadow.SetActive(!albumScenario.isOpened);
                acount = albumScenario.hasReadAlbumDetailIdList.Count;
                // totalAcount comes from a full scan of the scenario detail master table.
                totalAcount = TotalCount(albumScenario);
                AssetBundleSpriteSetter spriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
                spriteSetter.CreateSprite(AssetBundleName.album.ToString(),albumScenario.image_resource_name, albumImage);
                title.text = albumScenario.title;
                // The badge shows only for type 3 scenarios with at least one read detail and more
                // than one detail in total. For example, 2 read of 5 shows a yellow 2 followed by
                // "/ 5", while 1 of 1 or 0 of 5 hides the icon.
                if(albumScenario.type==3&&acount>0 && totalAcount > 1)
                {
                    icon.SetActive(true);
                    totalNumTxt.text = "<color=#FFFF00FF> " + acount.ToString() + " </color>/ " + totalAcount.ToString();
                }
                else
                {
                    icon.SetActive(false);
                }
            }
            else if (albumTabType == AlbumTabType.music)
            {
                albumMusic = (BELAlbumMusicInfo)item;
                albumImage.gameObject.SetActive(albumMusic.isOpened);
                lockBg.SetActive(!albumMusic.isOpened);
                albumButton.enabled = albumMusic.isOpened;

                AssetBundleSpriteSetter spriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();
                spriteSetter.CreateSprite(AssetBundleName.album.ToString(), albumMusic.image_resource_name, albumImage);
                title.text = albumMusic.title;
            }
        }

        /// <summary>
        /// 总量，读取了第几个
        /// </summary>
        private int TotalCount(BELAlbumScenarioInfo scenarioInfo)
        {
            // Counts the MAlbumScenarioDetail rows whose m_album_scenario_id matches, visiting
            // every entry of MasterData.albumScenarioDetailHb; the result is 0 when none match.
            int count = 0;
            foreach (DictionaryEntry item in MasterData.albumScenarioDetailHb)
            {
                if ((item.Value as MAlbumScenarioDetail).m_album_scenario_id == scenarioInfo.m_album_scenario_id)
                {
                    count += 1;
                }
            }
            return count;
        }

        void OnDestroy()
        {
            albumButton.onClick.RemoveListener(AlbumImageOnClickHandler);
        }

        public void AlbumImageOnClickHandler()
        {
            // With no delegate assigned, the click is dropped.
            if (AlbumInfoItemClick != null)
            {
                AlbumInfoItemClick(this);
            }
        }
    }
}
