/*
 * Shows the result screen for the player's current two-character group. For each character it
 * shows a heart sprite scaled by favor bucket, a name plate, a base face, an optional favor-based
 * face overlay and the favor percentage. Start finds the current group and runs SetData, which
 * orders the pair so that A is the group's left character. If canShowHeartEffect is already true,
 * ShowHeartEffect compares the group with the snapshot passed to SetBeforePlayerCharacterGroup and
 * pulses the heart of the character whose favor changed. heartScale holds that heart's scale so it
 * can be restored afterward.
 */
using DG.Tweening;
using Game.Api.Model.PlayerSignIn;
using static Game.Common.Delegate.DelegateConstant;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Common.ConstDef;
using Game.Util;
using System.Collections;
using System.Collections.Generic;
using Game.Common.Data;
using Game.Scenario;
using UnityEngine;
using UnityEngine.UI;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.StoryPage
{
    public class StoryResult : MonoBehaviour
    {
        #region property
        public Button okButton;
        public Image charaAFavorHeart;
        public Text charaAFavorValue;
        public Image charaAName;
        public Image charaAFace;
        public Image aFaceImage;
        public Image charaBFavorHeart;
        public Text charaBFavorValue;
        public Image charaBName;
        public Image charaBFace;
        public Image bFaceImage;
        /// <summary>
        /// Read only during Start, so it must be set in the same frame the object is created;
        /// setting it later has no effect unless ShowHeartEffect is called directly.
        /// </summary>
        [HideInInspector]
        public bool canShowHeartEffect = false;

        /// <summary>
        /// Snapshot compared slot by slot with currentPlayerCharacterGroup; it stays null unless
        /// SetBeforePlayerCharacterGroup is called, and then no heart pulses.
        /// </summary>
        private PlayerCharacterGroup beforePlayerCharacterGroup;
        private PlayerCharacterGroup currentPlayerCharacterGroup;

        private MCharacter characterA;
        private MCharacter characterB;
        /// <summary>
        /// Slot in player_character_list holding the left character; rightIndex is the other slot,
        /// and only slots 0 and 1 are ever used.
        /// </summary>
        private int leftIndex;
        private int rightIndex;
        /// <summary>
        /// Scale of the pulsing heart before its tween, restored when the tween completes; one
        /// field is enough because a call animates at most one heart.
        /// </summary>
        private Vector3 heartScale;
        #endregion

        #region override function
        private void Start()
        {
            this.okButton.onClick.AddListener(this.ButtonOnClickHandler);
            // Keeps the group whose id equals the player's current group id; a match is required,
            // since SetData dereferences the field straight away.
            foreach (KeyValuePair<int, PlayerCharacterGroup> keyValuePair in PlayerDataGetter.GetPlayerCharacterGroupDictionary())
            {
                if (keyValuePair.Value.id == PlayerDataGetter.GetPlayer().current_player_character_group_id)
                {
                    this.currentPlayerCharacterGroup = keyValuePair.Value;
                }
            }
            // StartCoroutine runs SetData synchronously up to its yield, so all of the UI is
            // filled in during Start.
            StartCoroutine(this.SetData());
        }
        #endregion

        #region private function
        private IEnumerator SetData()
        {
            PlayerCharacter playerA = new PlayerCharacter();
            PlayerCharacter playerB = new PlayerCharacter();
            // The entry holding left_m_character_id becomes A, the left side; for example, left id
            // 7 with list ids [5, 7] gives leftIndex 1, so A is entry 1 and B is entry 0.
            if (this.currentPlayerCharacterGroup.left_m_character_id == this.currentPlayerCharacterGroup.player_character_list[0].m_character_id)
            {
                leftIndex = 0;
                rightIndex = 1;
                playerA = this.currentPlayerCharacterGroup.player_character_list[0];
                playerB = this.currentPlayerCharacterGroup.player_character_list[1];
            }
            else
            {
                leftIndex = 1;
                rightIndex = 0;
                playerA = this.currentPlayerCharacterGroup.player_character_list[1];
                playerB = this.currentPlayerCharacterGroup.player_character_list[0];
            }

            // Looked up by the same indices as playerA and playerB, so name and face sprites match
            // the favor shown beside them.
            characterA = GlobalData.MasterData.GetMcharacter(this.currentPlayerCharacterGroup.player_character_list[leftIndex].m_character_id);
            characterB = GlobalData.MasterData.GetMcharacter(this.currentPlayerCharacterGroup.player_character_list[rightIndex].m_character_id);

            // Favor is rounded up to a bucket that names the heart sprite and sets its scale; for
            // example, 55 gives level 60, sprite heart_60 and scale 0.6, while anything above 95
            // gives 100 and full scale.
            float charaALevel = GetPointLevel(playerA.favor_point);
            float charaAScale = charaALevel / 100;

            charaAFavorHeart.sprite =
                PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/heart_{0}", charaALevel.ToString()));
            charaAFavorHeart.transform.localScale = new Vector3(charaAScale, charaAScale, charaAScale);

            charaAName.sprite =
                PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", characterA.image_resource_name));
            charaAName.SetNativeSize();

            charaAFace.sprite =
                PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_0", characterA.image_resource_name));

            // An empty suffix (favor 30 or less) hides the overlay; otherwise the suffix is
            // appended to the resource name, so favor 75 loads {name}_60.
            string aFaceImageName = GetFaceImage(playerA.favor_point);
            if (!string.IsNullOrEmpty(aFaceImageName))
            {
                aFaceImage.sprite =
                    PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}{1}", characterA.image_resource_name,aFaceImageName));
                aFaceImage.gameObject.SetActive(true);
            }
            else
            {
                aFaceImage.gameObject.SetActive(false);
            }

            charaAFavorValue.text = playerA.favor_point + "%";

            float charaBLevel = GetPointLevel(playerB.favor_point);
            float charaBScale = charaBLevel / 100;

            charaBFavorHeart.sprite =
                PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/heart_{0}", charaBLevel.ToString()));
            charaBFavorHeart.transform.localScale = new Vector3(charaBScale, charaBScale, charaBScale);

            charaBName.sprite =
                PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", characterB.image_resource_name));
            charaBName.SetNativeSize();

            charaBFace.sprite =
                PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_0", characterB.image_resource_name));

            string bFaceImageName = GetFaceImage(playerB.favor_point);
            if (!string.IsNullOrEmpty(bFaceImageName))
            {
                bFaceImage.sprite =
                    PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}{1}", characterB.image_resource_name, bFaceImageName));
                bFaceImage.gameObject.SetActive(true);
            }
            else
            {
                bFaceImage.gameObject.SetActive(false);
            }

            charaBFavorValue.text = playerB.favor_point + "%";

            // Runs after both hearts have their bucket scale, so ShowHeartEffect saves that scale
            // rather than the prefab's default.
            if (canShowHeartEffect)
            {
                this.ShowHeartEffect();
            }
            yield return 1;
        }

        /// <summary>
        /// 此参数用于计算哪个爱心要放大显示
        /// </summary>
        public void SetBeforePlayerCharacterGroup(PlayerCharacterGroup characterGroup)
        {
            this.beforePlayerCharacterGroup = characterGroup;
        }

        /// <summary>
        /// Returns the slot in the current list whose favor differs from the snapshot, or -1 when
        /// there is no snapshot or nothing changed. If slot 0 holds the same character in both,
        /// slots are compared directly; otherwise the order is taken as swapped and compared
        /// crosswise. Example: before [X:40, Y:50] and now [Y:50, X:45] compares X's 40 with slot
        /// 1's 45 and returns 1. Only the first difference is reported.
        /// </summary>
        private int FavorChangePlayerIndex()
        {
            if (this.beforePlayerCharacterGroup != null)
            {
                if (this.beforePlayerCharacterGroup.player_character_list[0].m_character_id == this.currentPlayerCharacterGroup.player_character_list[0].m_character_id)
                {
                    if (this.beforePlayerCharacterGroup.player_character_list[0].favor_point != this.currentPlayerCharacterGroup.player_character_list[0].favor_point)
                    {
                        return 0;
                    }
                    else if (this.beforePlayerCharacterGroup.player_character_list[1].favor_point != this.currentPlayerCharacterGroup.player_character_list[1].favor_point)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (this.beforePlayerCharacterGroup.player_character_list[0].favor_point != this.currentPlayerCharacterGroup.player_character_list[1].favor_point)
                    {
                        return 1;
                    }
                    else if (this.beforePlayerCharacterGroup.player_character_list[1].favor_point != this.currentPlayerCharacterGroup.player_character_list[0].favor_point)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Maps the changed slot to a side through leftIndex and tweens that heart to 1.3 on x and
        /// y (z 0) over 0.5 s after a 0.5 s delay, then snaps it back through ComeBackScaleA or
        /// ComeBackScaleB.
        /// </summary>
        public void ShowHeartEffect()
        {
            int playerIndex = this.FavorChangePlayerIndex();
            if (playerIndex != -1)
            {
                if (playerIndex == leftIndex)
                {
                    heartScale = this.charaAFavorHeart.transform.localScale;
                    this.charaAFavorHeart.transform.DOScale(new Vector3(1.3f, 1.3f, 0f), 0.5f).SetDelay(0.5f).SetLoops(1).OnComplete(() => this.ComeBackScaleA());
                }
                else
                {
                    heartScale = this.charaBFavorHeart.transform.localScale;
                    this.charaBFavorHeart.transform.DOScale(new Vector3(1.3f, 1.3f, 0f), 0.5f).SetDelay(0.5f).SetLoops(1).OnComplete(() => this.ComeBackScaleB());
                }
            }
        }

        private void ComeBackScaleA()
        {
            this.charaAFavorHeart.transform.localScale = heartScale;
        }

        private void ComeBackScaleB()
        {
            this.charaBFavorHeart.transform.localScale = heartScale;
        }

        /// <summary>
        /// Bucket bounds are inclusive, and zero or negative points also fall into 20.
        /// </summary>
        private float GetPointLevel(int point)
        {
            if (point <= 20)
            {
                return 20f;
            }
            else if (point <= 40)
            {
                return 40f;
            }
            else if (point <= 60)
            {
                return 60f;
            }
            else if (point <= 80)
            {
                return 80f;
            }
            else if (point <= 95)
            {
                return 95f;
            }
            else
            {
                return 100f;
            }
        }

        /// <summary>
        /// Inclusive thresholds of 30, 60 and 90 give no overlay, _30, _60 and _90; a favor of 31
        /// already gives _30.
        /// </summary>
        private string GetFaceImage(int point)
        {
            if (point <= 30)
            {
                return string.Empty;
            }
            else if (point <= 60)
            {
                return "_30";
            }
            else if (point <= 90)
            {
                return "_60";
            }
            else
            {
                return "_90";
            }
        }

        private void Destroy()
        {
            this.okButton.onClick.RemoveListener(this.ButtonOnClickHandler);
        }
        #endregion

        #region button event
        /// <summary>
        /// Stacks the ticket check page onto the page container; this result page is not closed
        /// here.
        /// </summary>
        private void ButtonOnClickHandler()
        {
            StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck", SceneConstant.sceneContainer.pageContainer, true);
        }
        #endregion

        #region Uer define
        /// <summary>
        /// Hides the shared header while the result is shown; TicketCheck's OnEnable shows it
        /// again.
        /// </summary>
        private void OnEnable()
        {
            SceneConstant.sceneContainer.header.Hide();
        }
        #endregion
    }
}
