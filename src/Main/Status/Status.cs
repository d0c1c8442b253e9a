/*
 * Fills the player status page from the current PlayerCharacterGroup: the player's name, jacket
 * points, total fans across both characters, the rendered jacket and, for each of the two
 * characters, a favor heart, name and face images, favor percentage and fan count. Awake decides
 * which list entry is drawn on the left by matching left_m_character_id against entry 0, and every
 * later method reads the list through leftPersonIndex and rightPersonIndex. SetFavorPoint(true)
 * redraws the favor widgets and pulses the heart of the character whose favor changed, found by
 * comparing against beforePlayerCharacterGroup. The change-name button opens ChangeNameDlg with
 * RefreshData as its callback.
 */
namespace Game.Main.Status
{
    using Common;
    using Common.Api.Model;
    using Api.Model.PlayerSignIn;
    using Common.Assetbundle;
    using Common.Data;
    using Common.Factory;
    using Common.GlobalData;
    using Common.MasterEntities;
    using Common.MyJacketImage;
    using Common.Popup;
    using Common.Scene;
    using Common.Sound;
    using Common.View;
    using DG.Tweening;
    using Game.Main.Jacket;
    using Game.Main.StoryPage;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Util;
    using GlobalData = Game.Common.GlobalData;
    public class Status : MonoBehaviour
    {
        public Button backBtn;

        public Transform jacketContainer;

        public Text jacketPointText;

        public Text jacketPointValue;

        public Text nameText;

        public Text userName;

        public Button changNameBtn;

        public Image charaAFavorHeart;

        public Text charaAFavorValue;

        public Image charaAName;
        public Image charaAFace;
        public Image aFaceImage;

        public Text fansNumLeft;

        public Image charaBFavorHeart;

        public Text charaBFavorValue;

        public Image charaBName;
        public Image charaBFace;
        public Image bFaceImage;

        public Text fansNumRight;

        public Text allFansText;

        public Text allFansValue;

        public Text currentMothFansText;

        public Text currentMothFansValue;
        private GameObject jacketImageGameObject;

        /// <summary>
        /// Snapshot compared in FavorChangePlayerIndex to find whose favor changed; replaced by a
        /// deep copy of the current group after each comparison.
        /// </summary>
        public PlayerCharacterGroup beforePlayerCharacterGroup;
        public PlayerCharacterGroup currentPlayerCharacterGroup;
        private MCharacter characterA;
        private MCharacter characterB;

        private Player player;

        private string rightBodyName;
        private string rightFaceName;
        private string rightMakingName;

        private string leftBodyName;
        private string leftFaceName;
        private string leftMakingName;

        private string backgroundName;
        private string effectName;
        private string logoName;

        /// <summary>
        /// Index into player_character_list of the character drawn on the left; Awake always sets
        /// rightPersonIndex to the other of 0 and 1.
        /// </summary>
        private int leftPersonIndex;
        private int rightPersonIndex;

        /// <summary>
        /// Heart scale saved before the pulse animation so ComeBackScaleA or ComeBackScaleB can
        /// restore it.
        /// </summary>
        private Vector3 heartScale;

        private void Awake()
        {
            // Both groups come from the same lookup, so before and current start from the same
            // data.
            this.currentPlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.
                GetPlayerCharacterGroupDictionary());
            this.beforePlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.
                GetPlayerCharacterGroupDictionary());

            // Reads entries 0 and 1, so the group needs two characters. If entry 0 is the left
            // character, entry 1 is the right one; otherwise the two swap.
            if (this.currentPlayerCharacterGroup.left_m_character_id == this.currentPlayerCharacterGroup.
                player_character_list[0].m_character_id)
            {
                this.leftPersonIndex = 0;
                this.rightPersonIndex = 1;
            }
            else
            {
                this.leftPersonIndex = 1;
                this.rightPersonIndex = 0;
            }
        }

        private void Start()
        {
            this.backBtn.onClick.AddListener(this.BackBtnClickHandler);
            this.changNameBtn.onClick.AddListener(this.ChangeNameClickHandler);

            this.player = PlayerDataGetter.GetPlayer();
            // Shown as first name, one space, last name; RefreshData builds it the same way.
            this.userName.text = player.first_name + " " + player.last_name;

            this.jacketPointValue.text =
                Util.NumberFormat.NumberThreeSprite(this.currentPlayerCharacterGroup.jacket_point);

            //当前累计总粉丝量
            this.allFansValue.text = Util.NumberFormat.NumberThreeSprite(this.currentPlayerCharacterGroup.
                player_character_list[0].fan_num + this.currentPlayerCharacterGroup.player_character_list[1].fan_num);
            
            // ShowJacketImage runs up to its first yield before SetFavorPoint starts, so
            // characterA and characterB are already set when SetFavorPoint reads them.
            StartCoroutine(this.ShowJacketImage());
            StartCoroutine(this.SetFavorPoint());
        }

        /// <summary>
        /// Public so the caller can supply the monthly count; Start does not set it.
        /// </summary>
        public void SetCurrentMonthFanValue(int monthFanNum)
        {
            this.currentMothFansValue.text = Util.NumberFormat.NumberThreeSprite(monthFanNum);
        }

        /// <summary>
        /// Resolves body, face and making image names for each side from that character's own
        /// jacket material ids, builds a JacketData and creates the jacket under jacketContainer at
        /// 85% scale.
        /// </summary>
        private IEnumerator ShowJacketImage()
        {
            PlayerCharacter leftPlayer = this.currentPlayerCharacterGroup.player_character_list[this.leftPersonIndex];
            PlayerCharacter rightPlayer = this.currentPlayerCharacterGroup.player_character_list[this.rightPersonIndex];
            this.characterA = GlobalData.MasterData.GetMcharacter(this.currentPlayerCharacterGroup.
                player_character_list[this.leftPersonIndex].m_character_id);
            this.characterB = GlobalData.MasterData.GetMcharacter(this.currentPlayerCharacterGroup.
                player_character_list[this.rightPersonIndex].m_character_id);
            this.leftBodyName = JacketCharacterData.GetImageName(leftPlayer.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(leftPlayer.body_m_jacket_material_id));
            this.leftFaceName = JacketCharacterData.GetImageName(leftPlayer.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(leftPlayer.face_m_jacket_material_id));
            this.leftMakingName = JacketCharacterData.GetImageName(leftPlayer.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(leftPlayer.making_m_jacket_material_id));
            this.rightBodyName = JacketCharacterData.GetImageName(rightPlayer.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rightPlayer.body_m_jacket_material_id));
            this.rightFaceName = JacketCharacterData.GetImageName(rightPlayer.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rightPlayer.face_m_jacket_material_id));
            this.rightMakingName = JacketCharacterData.GetImageName(rightPlayer.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rightPlayer.making_m_jacket_material_id));
            // An id of 0 means no material for that layer, so the name stays empty and no lookup
            // is made; otherwise the first image entry's resource name is used. The effect and
            // logo layers follow the same rule.
            if(this.currentPlayerCharacterGroup.background_m_jacket_material_id == 0)
            {
                this.backgroundName = string.Empty;
            }
            else
            {
                this.backgroundName = GlobalData.MasterData.GetMJacketMaterialImage(this.currentPlayerCharacterGroup.
                    background_m_jacket_material_id)[0].image_resource_name;
            }
            if(this.currentPlayerCharacterGroup.effect_m_jacket_material_id == 0)
            {
                this.effectName = string.Empty;
            }
            else
            {
                this.effectName = GlobalData.MasterData.GetMJacketMaterialImage(this.currentPlayerCharacterGroup.
                    effect_m_jacket_material_id)[0].image_resource_name;
            }
            if(this.currentPlayerCharacterGroup.logo_m_jacket_material_id == 0)
            {
                this.logoName = string.Empty;
            }
            else
            {
                this.logoName = GlobalData.MasterData.GetMJacketMaterialImage(this.currentPlayerCharacterGroup.
                    logo_m_jacket_material_id)[0].image_resource_name;
            }
            
            JacketData jacketData = new JacketData(this.leftBodyName, this.leftFaceName, this.leftMakingName,
                this.rightBodyName, this.rightFaceName, this.rightMakingName, this.backgroundName, this.effectName,
                this.logoName);

            this.jacketImageGameObject = JacketImage.Create(jacketData, this.jacketContainer, false);
            this.jacketImageGameObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            // Runs after the jacket object exists, since IndexLayout works on
            // jacketImageGameObject.
            this.DefaultCharacterFrontIndex(this.currentPlayerCharacterGroup);

            // Yields once after all the work above, which runs synchronously inside
            // StartCoroutine.
            yield return 1;
        }

        private void DefaultCharacterFrontIndex(PlayerCharacterGroup currentPlayerCG)
        {
            // Passes true to IndexLayout when before_m_character_id equals the left character's
            // id, false otherwise.
            if (currentPlayerCG.before_m_character_id == currentPlayerCG.left_m_character_id)
            {
                JacketImage.IndexLayout(true, this.jacketImageGameObject);
            }
            else
            {
                JacketImage.IndexLayout(false, this.jacketImageGameObject);
            }
        }

        /// <summary>
        /// The A widgets are filled from leftPersonIndex and the B widgets from rightPersonIndex.
        /// Heart sprite and scale come from GetPointLevel: favor 45 gives level 60, sprite heart_60
        /// and scale 0.6.
        /// </summary>
        public IEnumerator SetFavorPoint(bool isFavorChange = false)
        {
            float charaALevel = this.GetPointLevel(this.currentPlayerCharacterGroup.
            player_character_list[this.leftPersonIndex].favor_point);
            float charaAScale = charaALevel / 100.0f;
            this.charaAFavorHeart.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/heart_{0}", charaALevel.ToString()));
            this.charaAFavorHeart.transform.localScale = new Vector3(charaAScale, charaAScale, charaAScale);
            this.charaAName.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", this.characterA.image_resource_name));
            this.charaAName.SetNativeSize();

            // 表情员图片
            this.charaAFace.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_0", characterA.image_resource_name));
            // Overlay suffix from GetFaceImage; at favor 30 or less it is empty and the overlay is
            // hidden, e.g. favor 75 gives "_60".
            string aFaceImageName = this.GetFaceImage(currentPlayerCharacterGroup.player_character_list[leftPersonIndex].favor_point);
            if (!string.IsNullOrEmpty(aFaceImageName))
            {
                this.aFaceImage.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}{1}", characterA.image_resource_name, aFaceImageName));
                this.aFaceImage.gameObject.SetActive(true);
            }
            else
            {
                this.aFaceImage.gameObject.SetActive(false);
            }
            // Raw favor point with a percent sign, e.g. 75 becomes "75%".
            this.charaAFavorValue.text = this.currentPlayerCharacterGroup.player_character_list[this.leftPersonIndex].favor_point + "%";

            this.fansNumLeft.text = Util.NumberFormat.NumberThreeSprite(this.currentPlayerCharacterGroup.
                player_character_list[this.leftPersonIndex].fan_num);

            float charaBLevel = this.GetPointLevel(this.currentPlayerCharacterGroup.
                player_character_list[this.rightPersonIndex].favor_point);
            float charaBScale = charaBLevel / 100.0f;
            this.charaBFavorHeart.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/heart_{0}", charaBLevel.ToString()));
            this.charaBFavorHeart.transform.localScale = new Vector3(charaBScale, charaBScale, charaBScale);
            this.charaBName.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", this.characterB.image_resource_name));
            this.charaBName.SetNativeSize();

            this.charaBFace.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_0", characterB.image_resource_name));
            string bFaceImageName = this.GetFaceImage(currentPlayerCharacterGroup.player_character_list[rightPersonIndex].favor_point);
            if (!string.IsNullOrEmpty(bFaceImageName))
            {
                this.bFaceImage.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}{1}", characterB.image_resource_name, bFaceImageName));
                this.bFaceImage.gameObject.SetActive(true);
            }
            else
            {
                this.bFaceImage.gameObject.SetActive(false);
            }

            this.charaBFavorValue.text = this.currentPlayerCharacterGroup.player_character_list[this.rightPersonIndex].favor_point + "%";

            this.fansNumRight.text = Util.NumberFormat.NumberThreeSprite(this.currentPlayerCharacterGroup.
                player_character_list[this.rightPersonIndex].fan_num);

            // The pulse runs only when asked, after both sides show the new values.
            if (isFavorChange)
            {
                this.ShowHeartEffect();
            }

            yield return 1;
        }

        /// <summary>
        /// Returns the list index, 0 or 1, of the entry whose favor point differs between the
        /// snapshot and the current group. If entry 0 holds the same character in both, a change at
        /// entry 0 gives 0, else 1. If the order differs, snapshot entry 0 is compared with current
        /// entry 1, and a change there gives 1, else 0. Only one pair is compared; the other index
        /// is returned when it matches.
        /// </summary>
        private int FavorChangePlayerIndex()
        {
            int favChangeIndex = 0;
            if(this.beforePlayerCharacterGroup.player_character_list[0].m_character_id == 
                this.currentPlayerCharacterGroup.player_character_list[0].m_character_id)
            {
                if(this.beforePlayerCharacterGroup.player_character_list[0].favor_point != 
                    this.currentPlayerCharacterGroup.player_character_list[0].favor_point)
                {
                    favChangeIndex = 0;
                }  
                else
                {
                    favChangeIndex = 1;
                } 
            }
            else
            {
                if(this.beforePlayerCharacterGroup.player_character_list[0].favor_point != 
                    this.currentPlayerCharacterGroup.player_character_list[1].favor_point)
                {
                    favChangeIndex = 1;
                }
                else
                {
                    favChangeIndex = 0;
                }
            }
            // The snapshot is refreshed so the next comparison starts from the values just
            // checked.
            this.beforePlayerCharacterGroup = ReflectUtils.DeepCopyWithReflection(this.currentPlayerCharacterGroup);
            return favChangeIndex;
        }

        private void ShowHeartEffect()
        {
            int favorChangeIndex = this.FavorChangePlayerIndex();
            // The returned list index is matched against leftPersonIndex to pick the A or B heart.
            if(favorChangeIndex == this.leftPersonIndex)
            {
                this.heartScale = this.charaAFavorHeart.transform.localScale;
                // Scales to 1.3 over 0.5 s after a 0.5 s delay, then the OnComplete callback snaps
                // the heart back to the saved scale.
                this.charaAFavorHeart.transform.DOScale(new Vector3(1.3f, 1.3f, 0.0f), 0.5f).SetDelay(0.5f).SetLoops
                    (1).OnComplete(this.ComeBackScaleA);
            }
            else
            {
                this.heartScale = this.charaBFavorHeart.transform.localScale;
                this.charaBFavorHeart.transform.DOScale(new Vector3(1.3f, 1.3f, 0.0f), 0.5f).SetDelay(0.5f).SetLoops
                    (1).OnComplete(this.ComeBackScaleB);
            }
        }

        private void ComeBackScaleA()
        {
            this.charaAFavorHeart.transform.localScale = this.heartScale;
        }

        private void ComeBackScaleB()
        {
            this.charaBFavorHeart.transform.localScale = this.heartScale;
        }
        /// <summary>
        /// Buckets favor into heart levels: up to 20 gives 20, then 40, 60, 80, up to 95 gives 95
        /// and anything higher 100; e.g. 81 gives 95, and zero or negative values give 20.
        /// </summary>
        private float GetPointLevel(int point)
        {
            if(point <= 20)
            {
                return 20;
            }
            else if(point <= 40)
            {
                return 40;
            }
            else if(point <= 60)
            {
                return 60;
            }
            else if(point <= 80)
            {
                return 80;
            }
            else if(point <= 95)
            {
                return 95;
            }
            else
            {
                return 100;
            }
        }

        /// <summary>
        /// Face overlay suffix by favor: 30 or less gives none, 31 to 60 gives "_30", 61 to 90
        /// gives "_60", above 90 gives "_90".
        /// </summary>
        private string GetFaceImage(int point)
        {
            if(point <= 30)
            {
                return string.Empty;
            }
            else if(point <= 60)
            {
                return "_30";
            }
            else if(point <= 90)
            {
                return "_60";
            }
            else
            {
                return "_90";
            }
        }

        private void BackBtnClickHandler()
        {
            // Returns to the previous view.
            ViewController.GetInstance().Back(null, true);
        }

        /// <summary>
        /// Creates the dialog under the UI container, fills it with the current names and sets
        /// RefreshData as its success callback.
        /// </summary>
        private void ChangeNameClickHandler()
        {
            GameObject go = GameObjectFactory.Create("Game/Main/Status/Prefab/ChangeNameDlg",
                SceneConstant.UIContainer.transform);
            ChangeNameDlg changeNameDlg = go.GetComponent<ChangeNameDlg>();
            changeNameDlg.SetData(this.player.first_name, this.player.last_name);
            changeNameDlg.refreshData = this.RefreshData;
        }

        /// <summary>
        /// Reloads the player so the name label shows the new name after a successful change.
        /// </summary>
        public void RefreshData()
        {
            this.player = PlayerDataGetter.GetPlayer();
            this.userName.text = player.first_name + " " + player.last_name;
        }

        private void OnDestroy()
        {
            this.backBtn.onClick.RemoveListener(this.BackBtnClickHandler);
        }
    }
}
