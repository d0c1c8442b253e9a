/*
 * Shows the player's current two-character jacket in a dialog and submits it as an entry to the
 * vote ranking. Awake finds the current character group and works out which list slot holds the
 * left character and which the right. Start turns their material ids into image names, builds the
 * jacket under jacketContainer and sets which character is in front. Confirming sends the group's
 * materials with the ranking id read in Awake. The result callback opens the finish dialog and
 * notifies voteEntryFinish on success. The dialog destroys itself after any result, on close, or
 * when leaving for jacket making.
 */
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.MasterEntities;
using Game.Common.MyJacketImage;
using Game.Common.Scene;
using Game.Common.Sound;
using Game.Main.Jacket;
using UnityEngine;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Ranking
{
    public class RankingVoteEntryDlg : MonoBehaviour
    {
        public GameObject jacketContainer;
        public UnityEngine.UI.Button closeBtn;
        public UnityEngine.UI.Button entryConfirmBtn;
        public UnityEngine.UI.Button gotoJaketMakingBtn;

        /// <summary>
        /// Jacket instance built in Start and then laid out by DefaultCharacterFrontIndex, so it
        /// must be created before that call.
        /// </summary>
        private GameObject jacketImageGameObject;
        /// <summary>
        /// Read once in Awake; in this dialog only its m_ranking_id is used, for the entry request.
        /// </summary>
        private VoteRankingInfo voteRankingInfo;
        /// <summary>
        /// Set in Awake to the group whose id equals the player's
        /// current_player_character_group_id; if several matched, the last one enumerated would be
        /// kept.
        /// </summary>
        private PlayerCharacterGroup currentPlayerCharacterGroup;

        private MCharacter characterA;

        private MCharacter characterB;

        /// <summary>
        /// Slot in currentPlayerCharacterGroup.player_character_list that holds the left character;
        /// rightPersonIndex is the other of slots 0 and 1.
        /// </summary>
        private int leftPersonIndex;

        private int rightPersonIndex;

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
        /// Optional listener, called only after a successful entry, with vote ranking info read
        /// again after the request rather than the copy cached in Awake.
        /// </summary>
        public VoteEntryFinishDelegate voteEntryFinish;

        public delegate void VoteEntryFinishDelegate(VoteRankingInfo voteRankingInfo);

        private void Awake()
        {
            // The loop does not stop at a match. The player's current group must be in the
            // dictionary, or the code below has no group to read.
            foreach (KeyValuePair<int, PlayerCharacterGroup> playerCharacterGroup in PlayerDataGetter.GetPlayerCharacterGroupDictionary())
            {
                if (playerCharacterGroup.Value.id == PlayerDataGetter.GetPlayer().current_player_character_group_id)
                {
                    currentPlayerCharacterGroup = playerCharacterGroup.Value;
                }
            }

            // List order does not say which side a character stands on, so the left id decides.
            // With list character ids [7, 12] and left_m_character_id 12, leftPersonIndex is 1 and
            // rightPersonIndex 0. Only slots 0 and 1 are read, so the list needs at least two
            // entries.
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

            voteRankingInfo = PlayerDataGetter.GetVoteRankingInfo();
        }

        private void Start()
        {
            closeBtn.onClick.AddListener(CloseBtnClickHandler);
            entryConfirmBtn.onClick.AddListener(EntryConfirmBtnClickHandler);
            gotoJaketMakingBtn.onClick.AddListener(GotoJacketMakingBtnClickHandler);

            PlayerCharacter leftPlayerCharacter = currentPlayerCharacterGroup.player_character_list[leftPersonIndex];
            PlayerCharacter rightPlayerCharacter = currentPlayerCharacterGroup.player_character_list[rightPersonIndex];

            characterA = GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[leftPersonIndex].m_character_id);
            characterB = GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[rightPersonIndex].m_character_id);

            // Each part name comes from a character id combined with the master images of the
            // chosen material. Left parts use the left character's id and right parts use the
            // right character's id.
            leftBodyName = JacketCharacterData.GetImageName(leftPlayerCharacter.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(leftPlayerCharacter.body_m_jacket_material_id));
            leftFaceName = JacketCharacterData.GetImageName(leftPlayerCharacter.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(leftPlayerCharacter.face_m_jacket_material_id));
            leftMakingName = JacketCharacterData.GetImageName(leftPlayerCharacter.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(leftPlayerCharacter.making_m_jacket_material_id));
            rightBodyName = JacketCharacterData.GetImageName(rightPlayerCharacter.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rightPlayerCharacter.body_m_jacket_material_id));
            rightFaceName = JacketCharacterData.GetImageName(rightPlayerCharacter.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rightPlayerCharacter.face_m_jacket_material_id));
            rightMakingName = JacketCharacterData.GetImageName(rightPlayerCharacter.m_character_id,
                GlobalData.MasterData.GetMJacketMaterialImage(rightPlayerCharacter.making_m_jacket_material_id));

            // Material id 0 means no background and gives an empty name. Otherwise the first
            // master image of that material supplies the resource name. Effect and logo below
            // follow the same rule.
            if (currentPlayerCharacterGroup.background_m_jacket_material_id == 0)
            {
                backgroundName = string.Empty;
            }
            else
            {
                backgroundName =
                    GlobalData.MasterData.GetMJacketMaterialImage(currentPlayerCharacterGroup.background_m_jacket_material_id)[0]
                        .image_resource_name;
            }

            if (currentPlayerCharacterGroup.effect_m_jacket_material_id == 0)
            {
                effectName = string.Empty;
            }
            else
            {
                effectName =
                    GlobalData.MasterData.GetMJacketMaterialImage(currentPlayerCharacterGroup.effect_m_jacket_material_id)[0]
                        .image_resource_name;
            }

            if (currentPlayerCharacterGroup.logo_m_jacket_material_id == 0)
            {
                logoName = string.Empty;
            }
            else
            {
                logoName = GlobalData.MasterData.GetMJacketMaterialImage(currentPlayerCharacterGroup.logo_m_jacket_material_id)[0]
                    .image_resource_name;
            }

            // Argument order is left body, face, making, then right body, face, making, then
            // background, effect, logo.
            JacketData jacketData = new JacketData(leftBodyName, leftFaceName, leftMakingName, rightBodyName, rightFaceName,
                rightMakingName, backgroundName, effectName, logoName);

            jacketImageGameObject = JacketImage.Create(jacketData, jacketContainer.transform);
            // Shrinks the jacket to 95% of its prefab size here, while the ranking detail views
            // use 90%.
            jacketImageGameObject.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            JacketPhoto jacketPhoto = jacketImageGameObject.GetComponent<JacketPhoto>();
            jacketPhoto.ShowJacketBg(true);
            DefaultCharacterFrontIndex(currentPlayerCharacterGroup);
        }

        //默认前端显示角色
        private void DefaultCharacterFrontIndex(PlayerCharacterGroup currentPlayerCG)
        {
            // Passes true when the group's before_m_character_id is the left character and false
            // otherwise.
            if (currentPlayerCG.before_m_character_id == currentPlayerCG.left_m_character_id)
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

        private void EntryConfirmBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");

            // character_1 fields carry the left character's materials and character_2 fields the
            // right character's. They are picked by the indices from Awake, not by list order,
            // which matches how the detail views pair character_1 with left_m_character_id.
            BELVoteRankingEntryBody voteRankingEntryBody = new BELVoteRankingEntryBody
            {
                m_ranking_id = voteRankingInfo.m_ranking_id,
                m_character_group_id = currentPlayerCharacterGroup.m_character_group_id,
                left_m_character_id = currentPlayerCharacterGroup.left_m_character_id,
                before_m_character_id = currentPlayerCharacterGroup.before_m_character_id,
                character_1_body_m_jacket_material_id = currentPlayerCharacterGroup.player_character_list[leftPersonIndex].body_m_jacket_material_id,
                character_2_body_m_jacket_material_id = currentPlayerCharacterGroup.player_character_list[rightPersonIndex].body_m_jacket_material_id,
                character_1_face_m_jacket_material_id = currentPlayerCharacterGroup.player_character_list[leftPersonIndex].face_m_jacket_material_id,
                character_2_face_m_jacket_material_id = currentPlayerCharacterGroup.player_character_list[rightPersonIndex].face_m_jacket_material_id,
                character_1_making_m_jacket_material_id = currentPlayerCharacterGroup.player_character_list[leftPersonIndex].making_m_jacket_material_id,
                character_2_making_m_jacket_material_id = currentPlayerCharacterGroup.player_character_list[rightPersonIndex].making_m_jacket_material_id,
                background_m_jacket_material_id = currentPlayerCharacterGroup.background_m_jacket_material_id,
                logo_m_jacket_material_id = currentPlayerCharacterGroup.logo_m_jacket_material_id,
                effect_m_jacket_material_id = currentPlayerCharacterGroup.effect_m_jacket_material_id
            };

            // Each tap adds another logic component to this object. Its result comes back through
            // VoteRankingEntryFinish, which destroys the dialog.
            BELRankingVoteEntryLogic _voteEntryLogic = gameObject.AddComponent<BELRankingVoteEntryLogic>();
            _voteEntryLogic.rankingEntryBody = voteRankingEntryBody;
            _voteEntryLogic.functionDel = VoteRankingEntryFinish;
            _voteEntryLogic.launch = true;
        }

        private void VoteRankingEntryFinish(bool succeed, object obj)
        {
            // On failure no finish dialog is shown and voteEntryFinish is not called, but the
            // dialog still closes below.
            if (succeed)
            {
                GameObject voteJionFinishDlgObject =
                    GameObjectFactory.Create("Game/Main/Ranking/Prefab/VoteJionFinishDlg", SceneConstant.UIContainer.transform);
                VoteJionFinishDlg voteJionFinishDlg = voteJionFinishDlgObject.GetComponent<VoteJionFinishDlg>();
                // Info is read again from PlayerDataGetter here instead of using the field cached
                // in Awake.
                voteJionFinishDlg.SetData(PlayerDataGetter.GetVoteRankingInfo());
                if (voteEntryFinish != null)
                {
                    voteEntryFinish(PlayerDataGetter.GetVoteRankingInfo());
                }
            }

            Destroy(gameObject);
        }

        private void GotoJacketMakingBtnClickHandler()
        {
            SoundControll.getInstance().CreateSound("tap", "sound");
            // Unity's Destroy takes effect at the end of the frame, so the next line still runs
            // and opens the jacket page.
            Destroy(gameObject);
            StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer, true);
        }
    }
}
