/*
 * Shows the player's own ranking entry: name, vote count, rank and the submitted jacket. Start
 * reads the player's own vote ranking info, formats the numbers and hides the rank when it is 0.
 * It then builds a BELRankingJacketImage whose right character is derived from the group and the
 * left character. ShowJacketImage removes any existing children of jacketContainer before building
 * the new jacket. Awake separately resolves the current character group and its left and right
 * list slots.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.MyJacketImage;
using Game.Main.Jacket;
using Game.Util;
using UnityEngine;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Ranking
{
    public class RankingVoteOwnDetail : MonoBehaviour
    {
        public UnityEngine.UI.Button closeBtn;
        public GameObject jacketContainer;
        public UnityEngine.UI.Text playerName;
        public UnityEngine.UI.Text voteRankingNumValue;
        public UnityEngine.UI.Text voteRankingValue;
        public UnityEngine.UI.Text voteUnit;

        private GameObject jacketImageGameObject;

        private PlayerCharacterGroup currentPlayerCharacterGroup;


        private int leftPersonIndex;

        private int rightPersonIndex;

        private void Awake()
        {
            // The current group is picked from the player's group dictionary through
            // BELLocalPlayerData.
            currentPlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(PlayerDataGetter.GetPlayerCharacterGroupDictionary());
            // As in the entry dialog, the left id picks the slot. List ids [7, 12] with left id 7
            // give leftPersonIndex 0 and rightPersonIndex 1. The list must hold at least two
            // characters.
            if (currentPlayerCharacterGroup.left_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id)
            {
                leftPersonIndex = 0;
                rightPersonIndex = 1;
            }
            else
            {
                leftPersonIndex = 1;
                rightPersonIndex = 0;
            }
        }

        void Start()
        {
            closeBtn.onClick.AddListener(CloseBtnClickHandler);

            OneselfVoteRankingInfo oneselfVoteRankingInfo = PlayerDataGetter.GetOneSelfVoteRankingInfo();
            Player player = PlayerDataGetter.GetPlayer();
            // First and last name are joined by one space, taken from the local player rather than
            // from the ranking data.
            playerName.text = player.first_name + " " + player.last_name;
            // The vote count is formatted with NumberFormat.NumberThreeSprite, and the rank below
            // uses the same formatter.
            voteRankingNumValue.text = NumberFormat.NumberThreeSprite(oneselfVoteRankingInfo.vote_num);
            // Rank 0 means the entry holds no place. The rank number is hidden and the unit label
            // is replaced with the not-ranked text.
            if (oneselfVoteRankingInfo.rank == 0)
            {
                voteRankingValue.gameObject.SetActive(false);
                voteUnit.text = LanguageJP.RANKING_NOTRANKING;
            }
            else
            {
                voteRankingValue.text = NumberFormat.NumberThreeSprite(oneselfVoteRankingInfo.rank);
            }

            // The jacket comes from the submitted entry, not from the player's current group, so
            // it shows what was entered. The right character is looked up from the group id and
            // left id.
            BELRankingJacketImage voteJacketImage = new BELRankingJacketImage()
            {
                m_character_group_id = oneselfVoteRankingInfo.m_character_group_id,
                before_m_character_id = oneselfVoteRankingInfo.before_m_character_id,
                left_m_character_id = oneselfVoteRankingInfo.left_m_character_id,
                right_m_character_id = JacketCharacterData.GetRightCharacterId(oneselfVoteRankingInfo.m_character_group_id, oneselfVoteRankingInfo.left_m_character_id),
                character_1_body_m_jacket_material_id = oneselfVoteRankingInfo.character_1_body_m_jacket_material_id,
                character_2_body_m_jacket_material_id = oneselfVoteRankingInfo.character_2_body_m_jacket_material_id,
                character_1_face_m_jacket_material_id = oneselfVoteRankingInfo.character_1_face_m_jacket_material_id,
                character_2_face_m_jacket_material_id = oneselfVoteRankingInfo.character_2_face_m_jacket_material_id,
                character_1_making_m_jacket_material_id = oneselfVoteRankingInfo.character_1_making_m_jacket_material_id,
                character_2_making_m_jacket_material_id = oneselfVoteRankingInfo.character_2_making_m_jacket_material_id,
                background_m_jacket_material_id = oneselfVoteRankingInfo.background_m_jacket_material_id,
                effect_m_jacket_material_id = oneselfVoteRankingInfo.effect_m_jacket_material_id,
                logo_m_jacket_material_id = oneselfVoteRankingInfo.logo_m_jacket_material_id
            };
            ShowJacketImage(voteJacketImage);
        }

        private void ShowJacketImage(BELRankingJacketImage rankingJacketImage)
        {
            string backgroundName;
            string effectName;
            string logoName;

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

            // Material id 0 gives an empty layer name. Otherwise the first master image's resource
            // name is used, and the same holds for effect and logo.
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

            // Existing children are destroyed from the last one down to the first, so with 3
            // children it destroys index 2, then 1, then 0. Destroy is deferred to the end of the
            // frame, so the old objects still exist when the new jacket is added.
            for (int i = jacketContainer.transform.childCount; i > 0; i--)
            {
                Destroy(jacketContainer.transform.GetChild(i - 1).gameObject);
            }

            JacketData jacketData = new JacketData(leftBodyName, leftFaceName, leftMakingName, rightBodyName, rightFaceName,
                rightMakingName, backgroundName, effectName, logoName);

            jacketImageGameObject = JacketImage.Create(jacketData, jacketContainer.transform);
            // Unlike the other two jacket views, ShowJacketBg is not called on this jacket.
            jacketImageGameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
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
