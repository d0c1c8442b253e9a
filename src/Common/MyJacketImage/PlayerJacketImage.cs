/*
 * Builds and shows the player's jacket image. Start finds the player's current character group and
 * then calls Init, which copies that group's ids into the static PlayerJacketData fields. Init
 * then resolves nine image resource names: body, face and making for each of two characters, plus
 * background, effect and logo. It packs them into a JacketData, which JacketImage.Create renders
 * under this transform. DefaultCharacterFrontIndex then tells the created object which character
 * to draw in front. The group's player_character_list is read at indexes 0 and 1, so the group
 * must hold at least two characters.
 */
using Game.Common.Data;
using Game.Api.Model.PlayerSignIn;

using System.Collections.Generic;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Common.MyJacketImage
{
    public class PlayerJacketImage : MonoBehaviour
    {
        /// <summary>
        /// Passed unchanged to JacketImage.Create; its effect is decided there.
        /// </summary>
        public bool isHaleSize = false;
        /// <summary>
        /// Set by Start to the group whose id matches the player's current group id, and stays null
        /// if none matches, which Init does not allow for.
        /// </summary>
        public PlayerCharacterGroup currentPlayerGroup = null;

        /// <summary>
        /// Resource names for the left character's layers, filled by Init from the character_1
        /// material ids.
        /// </summary>
        string leftBodyName;
        string leftFaceName;
        string leftMakingName;

        /// <summary>
        /// Resource names for the right character's layers, filled by Init from the character_2
        /// material ids.
        /// </summary>
        string rightBodyName;
        string rightFaceName;
        string rightMakingName;

        /// <summary>
        /// Group-wide layer names; each is an empty string when its material id is 0.
        /// </summary>
        string backgroundName;
        string effectName;
        string logoName;

        /// <summary>
        /// Object returned by JacketImage.Create, kept so DefaultCharacterFrontIndex can lay it
        /// out.
        /// </summary>
        GameObject jacketImageGameObject;
        /// <summary>
        /// Aliases the current group's player_character_list rather than copying it.
        /// </summary>
        List<PlayerCharacter> playerCharacter = new List<PlayerCharacter>();


        /// <summary>
        /// Every dictionary entry is checked, so if several share the id, the last one visited
        /// wins; Init runs only after the scan, because it reads both fields set here.
        /// </summary>
        void Start()
        {
            var dic = PlayerDataGetter.GetPlayerCharacterGroupDictionary();
            foreach (var item in dic)
            {
                if (item.Value.id == PlayerDataGetter.GetPlayer().current_player_character_group_id)
                {
                    currentPlayerGroup = item.Value;
                    playerCharacter = currentPlayerGroup.player_character_list;
                }
            }
            Init();
        }

        void Init()
        {
            // These are static fields, so any other reader of PlayerJacketData sees the values
            // from the most recent Init.
            PlayerJacketData.player_character_group_id = PlayerDataGetter.GetPlayer().current_player_character_group_id;
            PlayerJacketData.m_character_group_id = currentPlayerGroup.m_character_group_id;
            PlayerJacketData.left_m_character_id = currentPlayerGroup.left_m_character_id;

            PlayerJacketData.background_m_jacket_material_id = currentPlayerGroup.background_m_jacket_material_id;
            PlayerJacketData.effect_m_jacket_material_id = currentPlayerGroup.effect_m_jacket_material_id;
            PlayerJacketData.logo_m_jacket_material_id = currentPlayerGroup.logo_m_jacket_material_id;
            PlayerJacketData.before_m_character_id = currentPlayerGroup.before_m_character_id;

            PlayerJacketData.GetPlayerCharacterJacketID(playerCharacter);

            // Decides which list entry is drawn on the left: with ids [10, 20] and left id 10,
            // entry 0 becomes character_1 (left) and entry 1 becomes character_2 (right); with
            // left id 20, the roles swap.
            if (currentPlayerGroup.left_m_character_id == currentPlayerGroup.player_character_list[0].m_character_id)
            {
                PlayerJacketData.character_2_body_m_jacket_material_id = playerCharacter[1].body_m_jacket_material_id;
                PlayerJacketData.character_2_face_m_jacket_material_id = playerCharacter[1].face_m_jacket_material_id;
                PlayerJacketData.character_2_making_m_jacket_material_id = playerCharacter[1].making_m_jacket_material_id;

                PlayerJacketData.character_1_body_m_jacket_material_id = playerCharacter[0].body_m_jacket_material_id;
                PlayerJacketData.character_1_face_m_jacket_material_id = playerCharacter[0].face_m_jacket_material_id;
                PlayerJacketData.character_1_making_m_jacket_material_id = playerCharacter[0].making_m_jacket_material_id;
                // Overwrites the group's left id copied above with the id taken from the list
                // entry chosen for the left side.
                PlayerJacketData.left_m_character_id = playerCharacter[0].m_character_id;
                PlayerJacketData.right_m_character_id = playerCharacter[1].m_character_id;
            }
            else
            {
                PlayerJacketData.character_2_body_m_jacket_material_id = playerCharacter[0].body_m_jacket_material_id;
                PlayerJacketData.character_2_face_m_jacket_material_id = playerCharacter[0].face_m_jacket_material_id;
                PlayerJacketData.character_2_making_m_jacket_material_id = playerCharacter[0].making_m_jacket_material_id;

                PlayerJacketData.character_1_body_m_jacket_material_id = playerCharacter[1].body_m_jacket_material_id;
                PlayerJacketData.character_1_face_m_jacket_material_id = playerCharacter[1].face_m_jacket_material_id;
                PlayerJacketData.character_1_making_m_jacket_material_id = playerCharacter[1].making_m_jacket_material_id;
                PlayerJacketData.left_m_character_id = playerCharacter[1].m_character_id;
                PlayerJacketData.right_m_character_id = playerCharacter[0].m_character_id;
            }

            // Right-side names pair right_m_character_id with the character_2 ids, and left-side
            // names below pair left_m_character_id with character_1, so the slot assignment above
            // decides every image.
            rightBodyName = PlayerJacketData.GetImageResource(
                PlayerJacketData.right_m_character_id,
                PlayerJacketData.character_2_body_m_jacket_material_id
            );
            rightFaceName = PlayerJacketData.GetImageResource(
                PlayerJacketData.right_m_character_id,
                PlayerJacketData.character_2_face_m_jacket_material_id
            );
            rightMakingName = PlayerJacketData.GetImageResource(
                PlayerJacketData.right_m_character_id,
                PlayerJacketData.character_2_making_m_jacket_material_id
            );

            leftBodyName = PlayerJacketData.GetImageResource(
                PlayerJacketData.left_m_character_id,
                PlayerJacketData.character_1_body_m_jacket_material_id
            );
            leftFaceName = PlayerJacketData.GetImageResource(
                PlayerJacketData.left_m_character_id,
                PlayerJacketData.character_1_face_m_jacket_material_id
            );
            leftMakingName = PlayerJacketData.GetImageResource(
                PlayerJacketData.left_m_character_id,
                PlayerJacketData.character_1_making_m_jacket_material_id
            );
            // A material id of 0 means the layer is absent and leaves its name empty; any other id
            // is first converted by GetCharacterGroupJacketID and the converted id is written back
            // into the static field before being looked up with character id 0.
            if (PlayerJacketData.background_m_jacket_material_id == 0)
            {
                backgroundName = string.Empty;
            }
            else
            {
                PlayerJacketData.background_m_jacket_material_id = PlayerJacketData.GetCharacterGroupJacketID(PlayerJacketData.background_m_jacket_material_id);
                backgroundName = PlayerJacketData.GetImageResource(
                    0,
                    PlayerJacketData.background_m_jacket_material_id);
            }
            // Same rule as the background: 0 gives an empty name, otherwise the converted id
            // replaces the stored one before lookup.
            if (PlayerJacketData.effect_m_jacket_material_id == 0)
            {
                effectName = string.Empty;
            }
            else
            {
                PlayerJacketData.effect_m_jacket_material_id = PlayerJacketData.GetCharacterGroupJacketID(PlayerJacketData.effect_m_jacket_material_id);
                effectName = PlayerJacketData.GetImageResource(
                    0,
                    PlayerJacketData.effect_m_jacket_material_id);
            }
            // Same rule for the logo layer.
            if (PlayerJacketData.logo_m_jacket_material_id == 0)
            {
                logoName = string.Empty;
            }
            else
            {
                PlayerJacketData.logo_m_jacket_material_id = PlayerJacketData.GetCharacterGroupJacketID(PlayerJacketData.logo_m_jacket_material_id);
                logoName = PlayerJacketData.GetImageResource(
                    0,
                    PlayerJacketData.logo_m_jacket_material_id);
            }


            // The argument order is the left three layers, then the right three, then background,
            // effect and logo.
            var jacketData = new JacketData(
                leftBodyName,

                leftFaceName,

                leftMakingName,

                rightBodyName,

                rightFaceName,

                rightMakingName,

                backgroundName,

                effectName,

                logoName
            );

            jacketImageGameObject = (JacketImage.Create(jacketData, transform, isHaleSize));

            // Must follow Create, since it lays out the object stored just above.
            DefaultCharacterFrontIndex();
        }

        /// <summary>
        /// Passes true exactly when before_m_character_id is the character on the left side. With
        /// list ids [10, 20]: left 10 and before 10 gives true; left 20 and before 10 gives false;
        /// left 20 and before 20 gives true.
        /// </summary>
        void DefaultCharacterFrontIndex()
        {
            var isFirstCharacter = currentPlayerGroup.left_m_character_id == playerCharacter[0].m_character_id ? true : false;
            if (isFirstCharacter)
            {
                if (currentPlayerGroup.before_m_character_id == playerCharacter[0].m_character_id)
                {
                    JacketImage.IndexLayout(true, jacketImageGameObject);
                }
                else
                {
                    JacketImage.IndexLayout(false, jacketImageGameObject);
                }
            }
            else
            {
                if (currentPlayerGroup.before_m_character_id == playerCharacter[0].m_character_id)
                {
                    JacketImage.IndexLayout(false, jacketImageGameObject);
                }
                else
                {
                    JacketImage.IndexLayout(true, jacketImageGameObject);
                }
            }
        }
    }
}
