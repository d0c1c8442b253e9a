/*
 * Shows one character's album detail, or the all-characters view when the character is null. Awake
 * creates the Event tab first, so Start can pass PlayerSenceData.currentCharacter through SetData
 * to that tab and set the left-side image and logo. SwitchTabHandler replaces the tab with the
 * page named by the tab name's prefix and hands it the character. The back button clears the
 * stored character before going back, and OnDestroy unloads the album asset bundle.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Factory;
using Game.Common.View;
using Game.Common.GlobalData;
using Game.Common.Assetbundle;
using Game.Common.Scene;
using Game.Common.MasterEntities;
using System.Collections.Generic;
using Game.Common.ConstDef;
using Game.Common.MyJacketImage;

namespace Game.Main.Album
{
    public class AlbumDetails : MonoBehaviour
    {
        public Button backBtn;
        public Transform tabContainer;
        public MCharacter charater;
        public Image charaImg;
        public Image charaLogo;

        private GameObject currentTab;

        static Dictionary<string, int> kt;

        void Awake()
        {
            // Created in Awake so that currentTab exists before Start calls SetData.
            currentTab = GameObjectFactory.Create("Game/Main/Album/Prefab/Event_Page", tabContainer);
        }

        // Use this for initialization
        void Start()
        {
            SetData(PlayerSenceData.currentCharacter);
        }

        public void SetData(MCharacter character)
        {
            backBtn.onClick.AddListener(BackBtnOnClickHandler);
            charater = character;
            // GetComponent returns null when the tab has no EventPage, so the character is passed
            // on only when one is present.
            EventPage ep = currentTab.GetComponent<EventPage>();
            if (ep != null)
                ep.SetData(character);


            AssembleSprite();
        }

        /// <summary>
        /// 合成元素
        /// </summary>
        private void AssembleSprite()
        {
            List<JacketImageData> tempList = new List<JacketImageData>();
            // Null stands for the all-characters entry: only the shared title image is shown and
            // the logo is hidden.
            if (charater == null)
            {
                charaLogo.gameObject.SetActive(false);
                charaImg.gameObject.SetActive(true);
                charaImg.sprite = Util.PrefabImage.Get("Game/Main/Album/Prefab/Image/titileimage_album_list_all");
            }
            else
            {
                charaLogo.gameObject.SetActive(true);
                charaImg.gameObject.SetActive(true);
                // Both sprites come from image_resource_name, e.g. a name x loads x_album_left and
                // x_album_left_logo.
                charaImg.sprite = Util.PrefabImage.Get("Game/Main/Album/Prefab/Image/" + charater.image_resource_name + "_album_left");
                charaLogo.sprite = Util.PrefabImage.Get("Game/Main/Album/Prefab/Image/" + charater.image_resource_name + "_album_left_logo");
            }
        }

        void OnEnable()
        {
            SceneConstant.sceneContainer.header.Show();
        }

        private void BackBtnOnClickHandler()
        {
            // Cleared so that a later detail page does not pick up this character from
            // PlayerSenceData.
            PlayerSenceData.currentCharacter = null;
            ViewController.GetInstance().Back();
        }

        

        void OnDestroy()
        {
            backBtn.onClick.RemoveListener(BackBtnOnClickHandler);

            AssetBundle file = AssetBundlePool.Get(AssetBundleName.album.ToString());
            // Unload(true) also destroys assets already loaded from the bundle; afterwards the
            // pool's entry for it is cleared.
            if (file != null)
                file.Unload(true);
            AssetBundlePool.ClearAssetBundle(AssetBundleName.album.ToString());
        }

        public void SwitchTabHandler(string tabName)
        {
            // Destroy takes effect at the end of the frame, so the old and new tab exist together
            // briefly.
            Destroy(currentTab);
            // Only the text before the first underscore names the page: "Music_Tab" loads
            // Music_Page and selects the Music case.
            string str = tabName.Split('_')[0];
            currentTab = GameObjectFactory.Create("Game/Main/Album/Prefab/" + str + "_Page", tabContainer);
            ScenceSwitch(currentTab, tabName.Split('_')[0]);
        }

        /// <summary>
        /// 类型切换
        /// </summary>
        /// <param name="targetTab"></param>
        /// <param name="tabName"></param>
        private void ScenceSwitch(GameObject targetTab, string tabName)
        {
            // Names other than the four known pages leave the new tab without data.
            switch (tabName)
            {
                case "Scenario":
                    ScenarioPage sp = targetTab.GetComponent<ScenarioPage>();
                    sp.SetData(charater);
                    break;
                case "Music":
                    MusicPage mp = targetTab.GetComponent<MusicPage>();
                    mp.SetData(charater);
                    break;
                case "Jacket":
                    JacketPage jp = targetTab.GetComponent<JacketPage>();
                    jp.SetData(charater);
                    break;
                case "Event":
                    EventPage ep = targetTab.GetComponent<EventPage>();
                    ep.SetData(charater);
                    break;
                default:
                    break;
            }
        }
    }
}
