/*
 * Gacha list page. On start it plays the background music, shows the gacha-ticket count and fills
 * a grid with one GachaThumb per gacha. The list comes from BELGachaListGetLogic, or from cached
 * player data at once when haveGachaList was set beforehand. A successful fetch also advances the
 * gacha tutorial if it has not ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.BusinessEntities;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Common.Api.Model;
using Game.Common.View;
using Game.Common.GlobalData;

namespace Game.Main.Gacha
{
    public class GachaTop : GridDisplay
    {
        public Button backBtn;
        public GameObject grid;
        public Text ticketNum;
        [HideInInspector]
        public bool haveGachaList = false;

        private List<GameObject> itemList = new List<GameObject>();

        /// <summary>
        /// Cell width and height passed to the grid sizing.
        /// </summary>
        private float width = 345;
        private float height = 420;

        // Use this for initialization
        void Start()
        {
            Game.Common.Sound.SoundControll.getInstance().CreateSound("live", AssetBundleName.bgm.ToString());

            backBtn.onClick.AddListener(BackBtnClickHandler);

            if (!haveGachaList)
            {
                BELGachaListGetLogic apiHelper = this.gameObject.AddComponent<BELGachaListGetLogic>();
                apiHelper.functionDel = new BELGeneralAPILogic.FunctionDel(GachaListGetFinish);
                apiHelper.launch = true;
            }
            else
            {
                Dictionary<int, GachaInfo> gachaDiction = PlayerDataGetter.GetPlayerGachaInfoDictionary();
                StartCoroutine(Init(gachaDiction));
            }

            PlayerItem playerItem = BELLocalPlayerData.GetPlayerItemByType((int)ItemType.gachaTicket);
            // A missing ticket entry shows 0.
            if (playerItem == null)
            {
                ticketNum.text = "0";
            }
            else
            {
                ticketNum.text = Game.Util.NumberFormat.NumberThreeSprite(playerItem.num);
            }
        }

        private void BackBtnClickHandler()
        {
            // Pushes MyPage and then this page onto the view stack before going back through
            // ViewController.
            ViewStackController.GetInstance().Push("Game/Main/MyPage/Prefab/MyPage");
            ViewStackController.GetInstance().Push("Game/Main/Gacha/Prefab/GachaTop");
            ViewController.GetInstance().Back(null, true);
        }

        public void GachaListGetFinish(bool succeed, object obj)
        {
            // On failure nothing is built and the grid stays empty; the tutorial step only follows
            // a successful fetch.
            if (succeed)
            {
                Dictionary<int, GachaInfo> gachaDiction = PlayerDataGetter.GetPlayerGachaInfoDictionary();
                StartCoroutine(Init(gachaDiction));

                if (!Game.Tutorial.TutorialController.getInstance().gachaTutorialIsEnd)
                {
                    Game.Tutorial.TutorialController.getInstance().ShowTutorialMain().ShowGachaTutorialNext();
                }
            }
        }

        /// <summary>
        /// Creates one thumbnail per dictionary entry in a single step, then sizes the grid from
        /// the item count with 3 as the base-class helper's last argument. The only yield comes
        /// after all the work.
        /// </summary>
        public IEnumerator Init(Dictionary<int, GachaInfo> gachaDiction)
        {
            foreach (KeyValuePair<int, GachaInfo> entry in gachaDiction)
            {
                GameObject gachaThumb = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaThumb", grid.transform);
                GachaThumb gachaThumbScript = gachaThumb.GetComponent<GachaThumb>();
                gachaThumbScript.SetData(entry.Value);

                itemList.Add(gachaThumb);
            }

            this.SetHorizontalContainerWidth(grid, width, height, itemList.Count, 3);

            yield return 1;
        }

        void OnEnable()
        {
            // Shows the header only if it exists; GachaGet and GachaTempBg hide it.
            if (SceneConstant.sceneContainer.header != null)
            {
                SceneConstant.sceneContainer.header.Show();
            }
        }
    }
}
