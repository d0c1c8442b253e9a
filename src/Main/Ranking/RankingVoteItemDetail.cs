/*
 * Shows another player's voted jacket and name in a closable detail dialog. The caller passes a
 * VoteRanking to SetData, which copies its ids into a BELRankingJacketImage and derives the right
 * character from the group and the left character. ShowJacketImage then turns the material ids
 * into image names, builds the jacket under jacketContainer and sets the front character. The
 * close listener is added in Start and removed in OnDestroy.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.Model;
using Game.Common.MyJacketImage;
using Game.Main.Jacket;
using UnityEngine;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Ranking
{
    public class RankingVoteItemDetail : MonoBehaviour
    {
        public UnityEngine.UI.Button closeBtn;
        public GameObject jacketContainer;
        public UnityEngine.UI.Text playerName;

        /// <summary>
        /// Holds the newest jacket built by ShowJacketImage so that DefaultCharacterFrontIndex can
        /// lay it out.
        /// </summary>
        private GameObject jacketImageGameObject;

        private void Start()
        {
            closeBtn.onClick.AddListener(CloseBtnClickHandler);
        }

        /// <summary>
        /// jacketContainer is not cleared here, so each call adds one more jacket under it and
        /// jacketImageGameObject keeps only the newest.
        /// </summary>
        public void SetData(VoteRanking voteRanking)
        {
            playerName.text = voteRanking.player_name;

            // The ranking entry carries only the left character, so the right one is looked up
            // from the group id and left id. ShowJacketImage pairs character_1 materials with the
            // left id and character_2 materials with the right id.
            BELRankingJacketImage voteJacketImage = new BELRankingJacketImage
            {
                m_character_group_id = voteRanking.m_character_group_id,
                before_m_character_id = voteRanking.before_m_character_id,
                left_m_character_id = voteRanking.left_m_character_id,
                right_m_character_id = JacketCharacterData.GetRightCharacterId(voteRanking.m_character_group_id, voteRanking.left_m_character_id),
                character_1_body_m_jacket_material_id = voteRanking.character_1_body_m_jacket_material_id,
                character_2_body_m_jacket_material_id = voteRanking.character_2_body_m_jacket_material_id,
                character_1_face_m_jacket_material_id = voteRanking.character_1_face_m_jacket_material_id,
                character_2_face_m_jacket_material_id = voteRanking.character_2_face_m_jacket_material_id,
                character_1_making_m_jacket_material_id = voteRanking.character_1_making_m_jacket_material_id,
                character_2_making_m_jacket_material_id = voteRanking.character_2_making_m_jacket_material_id,
                background_m_jacket_material_id = voteRanking.background_m_jacket_material_id,
                effect_m_jacket_material_id = voteRanking.effect_m_jacket_material_id,
                logo_m_jacket_material_id = voteRanking.logo_m_jacket_material_id
            };
            ShowJacketImage(voteJacketImage);
        }

        private void ShowJacketImage(BELRankingJacketImage rankingJacketImage)
        {
            string backgroundName;
            string effectName;
            string logoName;

            // Left parts use the left character's id with character_1 materials, and right parts
            // use the right id with character_2 materials.
            string leftBodyName = JacketCharacterData.GetImageName(rankingJacketImage.left_m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.character_1_body_m_jacket_material_id));
            string leftFaceName = JacketCharacterData.GetImageName(rankingJacketImage.left_m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.character_1_face_m_jacket_material_id));
            string leftMakingName = JacketCharacterData.GetImageName(rankingJacketImage.left_m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.character_1_making_m_jacket_material_id));
            string rightBodyName = JacketCharacterData.GetImageName(rankingJacketImage.right_m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.character_2_body_m_jacket_material_id));
            string rightFaceName = JacketCharacterData.GetImageName(rankingJacketImage.right_m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.character_2_face_m_jacket_material_id));
            string rightMakingName = JacketCharacterData.GetImageName(rankingJacketImage.right_m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.character_2_making_m_jacket_material_id));

            // A material id of 0 leaves the layer name empty. Any other id takes the resource name
            // of the first master image of that material. Effect and logo are handled the same
            // way.
            if (rankingJacketImage.background_m_jacket_material_id == 0)
            {
                backgroundName = string.Empty;
            }
            else
            {
                backgroundName =
                    GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.background_m_jacket_material_id)[0]
                        .image_resource_name;
            }

            if (rankingJacketImage.effect_m_jacket_material_id == 0)
            {
                effectName = string.Empty;
            }
            else
            {
                effectName =
                    GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.effect_m_jacket_material_id)[0]
                        .image_resource_name;
            }

            if (rankingJacketImage.logo_m_jacket_material_id == 0)
            {
                logoName = string.Empty;
            }
            else
            {
                logoName = GlobalData.MasterData.GetMJacketMaterialImage(rankingJacketImage.logo_m_jacket_material_id)[0]
                    .image_resource_name;
            }

            JacketData jacketData = new JacketData(leftBodyName, leftFaceName, leftMakingName, rightBodyName, rightFaceName,
                rightMakingName, backgroundName, effectName, logoName);

            jacketImageGameObject = JacketImage.Create(jacketData, jacketContainer.transform);
            // Scaled to 90%, slightly smaller than the 95% used in the entry dialog.
            jacketImageGameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            JacketPhoto jacketPhoto = jacketImageGameObject.GetComponent<JacketPhoto>();
            jacketPhoto.ShowJacketBg(true);
            DefaultCharacterFrontIndex(rankingJacketImage);
        }

        //默认前端显示角色
        private void DefaultCharacterFrontIndex(BELRankingJacketImage jacketImage)
        {
            // True when the entry's before character is the left character, false otherwise.
            if (jacketImage.before_m_character_id == jacketImage.left_m_character_id)
            {
                JacketImage.IndexLayout(true, jacketImageGameObject);
            }
            else
            {
                JacketImage.IndexLayout(false, jacketImageGameObject);
            }
        }

        private void CloseBtnClickHandler()
        {
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            // Removes the listener added in Start.
            closeBtn.onClick.RemoveListener(CloseBtnClickHandler);
        }
    }
}
