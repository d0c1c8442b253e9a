/*
 * Builds decorated jacket images from four kinds of source: an event character, a guest player, a
 * saved album jacket and a ranking entry. Each path turns the body, face and making material ids
 * into image names through JacketCharacterData.GetImageName. Background, logo and effect come from
 * the first image record, or are empty when the id is 0. The six names are packed into JacketData
 * and, except in CreateEventJacketTarget, passed to EventJacketImage.Create. The event character
 * and guest paths first replace missing ids with the master character's defaults and write them
 * back into the passed object. The event character path also checks ownership through IsExist.
 */
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.MyJacketImage;
using Game.Events.Jacket;
using UnityEngine;

namespace Game.Main.Jacket
{
    /// <summary>
    /// 创建含装饰的卡片
    /// </summary>
    public class EventCreateJacketManager : MonoBehaviour
    {
        /// <summary>
        /// 创建当前用户对应的卡片
        /// </summary>
        public EventJacketPhoto CreateEventJacket(EventCharacter eventCharacter, bool isHaleSize, Transform parent = null)
        {
            // Creates the jacket under parent, or under this manager's transform when parent is
            // null, and returns its EventJacketPhoto.
            GameObject go = null;
            MEventCharacter mEventCharacter = MasterData.GetMEventCharacter(eventCharacter.m_event_character_id);
            // Body and making ids fall back to the master default when they are 0 or when the
            // player owns no item of that material with a positive count. Face falls back only
            // when it is 0. Example: a body id of 7 with no owned copy becomes mEventCharacter's
            // body id, and that change stays on eventCharacter.
            eventCharacter.body_m_jacket_material_id = (eventCharacter.body_m_jacket_material_id == 0) || (IsExist(eventCharacter.body_m_jacket_material_id) == false) ? mEventCharacter.body_m_jacket_material_id : eventCharacter.body_m_jacket_material_id;
            eventCharacter.face_m_jacket_material_id = (eventCharacter.face_m_jacket_material_id == 0) ? mEventCharacter.face_m_jacket_material_id : eventCharacter.face_m_jacket_material_id;
            eventCharacter.making_m_jacket_material_id = (eventCharacter.making_m_jacket_material_id == 0) || (IsExist(eventCharacter.making_m_jacket_material_id) == false) ? mEventCharacter.making_m_jacket_material_id : eventCharacter.making_m_jacket_material_id;

            // Body, face and making names are built from the event character id and the material's
            // image list.
            string bodyName = JacketCharacterData.GetImageName(eventCharacter.m_event_character_id, MasterData.GetMJacketMaterialImage(eventCharacter.body_m_jacket_material_id));
            string faceName = JacketCharacterData.GetImageName(eventCharacter.m_event_character_id, MasterData.GetMJacketMaterialImage(eventCharacter.face_m_jacket_material_id));
            string makeName = JacketCharacterData.GetImageName(eventCharacter.m_event_character_id, MasterData.GetMJacketMaterialImage(eventCharacter.making_m_jacket_material_id));
            // Only non-zero ids are looked up, and the image list for such an id must then have a
            // first record.
            string backgroundName = eventCharacter.background_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(eventCharacter.background_m_jacket_material_id)[0].image_resource_name;
            string logoName = eventCharacter.logo_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(eventCharacter.logo_m_jacket_material_id)[0].image_resource_name;
            string effectName = eventCharacter.effect_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(eventCharacter.effect_m_jacket_material_id)[0].image_resource_name;
           
            JacketData jacketData = new JacketData(bodyName, faceName, makeName, backgroundName, effectName, logoName);

            if (parent == null)
            {
                go = EventJacketImage.Create(jacketData, transform, isHaleSize);
            }
            else
            {
                go = EventJacketImage.Create(jacketData, parent, isHaleSize);
            }

            // GetComponent returns null if the created object has no EventJacketPhoto.
            return go.GetComponent<EventJacketPhoto>();
        }

        /// <summary>
        /// Scans the player's item dictionary in order. It returns true at the first item with this
        /// material id and a num above 0, and false for an empty dictionary or when every match has
        /// a num of 0 or less.
        /// </summary>
        bool IsExist(int m_jacket_materal_id)
        {
            foreach (KeyValuePair<int, PlayerItem> kvp in PlayerDataGetter.GetPlayerItemDictionary())
            {
                PlayerItem playerItem = kvp.Value;
                if (playerItem.m_jacket_material_id == m_jacket_materal_id && playerItem.num > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public EventJacketPhoto CreateEventJacket(EventGuestPlayer guestPlayer, bool isHaleSize, Transform parent = null)
        {           
            // Unlike the event character path there is no IsExist check here: the body id falls
            // back only when it is 0, and any replaced id is written back into guestPlayer.
            GameObject go = null;
            MEventCharacter mEventCharacter = MasterData.GetMEventCharacter(guestPlayer.m_event_character_id);
            guestPlayer.body_m_jacket_material_id = guestPlayer.body_m_jacket_material_id == 0 ? mEventCharacter.body_m_jacket_material_id : guestPlayer.body_m_jacket_material_id;
            // Face and making fall back to the master default when their own id is 0.
            guestPlayer.face_m_jacket_material_id = guestPlayer.face_m_jacket_material_id == 0 ? mEventCharacter.face_m_jacket_material_id : guestPlayer.face_m_jacket_material_id;
            guestPlayer.making_m_jacket_material_id = guestPlayer.making_m_jacket_material_id == 0 ? mEventCharacter.making_m_jacket_material_id : guestPlayer.making_m_jacket_material_id;
            
            // Image names are resolved the same way as for an event character.
            string bodyName = JacketCharacterData.GetImageName(guestPlayer.m_event_character_id, MasterData.GetMJacketMaterialImage(guestPlayer.body_m_jacket_material_id));
            string faceName = JacketCharacterData.GetImageName(guestPlayer.m_event_character_id, MasterData.GetMJacketMaterialImage(guestPlayer.face_m_jacket_material_id));
            string makeName = JacketCharacterData.GetImageName(guestPlayer.m_event_character_id, MasterData.GetMJacketMaterialImage(guestPlayer.making_m_jacket_material_id));
            string backgroundName = guestPlayer.background_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(guestPlayer.background_m_jacket_material_id)[0].image_resource_name;
            string logoName = guestPlayer.logo_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(guestPlayer.logo_m_jacket_material_id)[0].image_resource_name;
            string effectName = guestPlayer.effect_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(guestPlayer.effect_m_jacket_material_id)[0].image_resource_name;

            JacketData jacketData = new JacketData(bodyName, faceName, makeName, backgroundName, effectName, logoName);

            if (parent == null)
            {
                go = EventJacketImage.Create(jacketData, transform, isHaleSize);
            }
            else
            {
                go = EventJacketImage.Create(jacketData, parent, isHaleSize);
            }

            return go.GetComponent<EventJacketPhoto>();
        }

        /// <summary>
        /// Resolves the same six names as the guest overload and writes fallback ids back into
        /// guestPlayer, but returns the JacketData without creating any object.
        /// </summary>
        public JacketData CreateEventJacketTarget(EventGuestPlayer guestPlayer, bool isHaleSize)
        {
            MEventCharacter mEventCharacter = MasterData.GetMEventCharacter(guestPlayer.m_event_character_id);
            guestPlayer.body_m_jacket_material_id = guestPlayer.body_m_jacket_material_id == 0 ? mEventCharacter.body_m_jacket_material_id : guestPlayer.body_m_jacket_material_id;
            guestPlayer.face_m_jacket_material_id = guestPlayer.face_m_jacket_material_id == 0 ? mEventCharacter.face_m_jacket_material_id : guestPlayer.face_m_jacket_material_id;
            guestPlayer.making_m_jacket_material_id = guestPlayer.making_m_jacket_material_id == 0 ? mEventCharacter.making_m_jacket_material_id : guestPlayer.making_m_jacket_material_id;

            string bodyName = JacketCharacterData.GetImageName(guestPlayer.m_event_character_id, MasterData.GetMJacketMaterialImage(guestPlayer.body_m_jacket_material_id));
            string faceName = JacketCharacterData.GetImageName(guestPlayer.m_event_character_id, MasterData.GetMJacketMaterialImage(guestPlayer.face_m_jacket_material_id));
            string makeName = JacketCharacterData.GetImageName(guestPlayer.m_event_character_id, MasterData.GetMJacketMaterialImage(guestPlayer.making_m_jacket_material_id));
            string backgroundName = guestPlayer.background_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(guestPlayer.background_m_jacket_material_id)[0].image_resource_name;
            string logoName = guestPlayer.logo_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(guestPlayer.logo_m_jacket_material_id)[0].image_resource_name;
            string effectName = guestPlayer.effect_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(guestPlayer.effect_m_jacket_material_id)[0].image_resource_name;

            JacketData jacketData = new JacketData(bodyName, faceName, makeName, backgroundName, effectName, logoName);

            return jacketData;
        }

        /// <summary>
        /// Album saves use left_m_character_id with the character_1 material ids and have no
        /// fallback to master defaults, so an id of 0 goes to the image lookup as it is.
        /// </summary>
        public EventJacketPhoto CreateEventJacket(PlayerAlbumJacketSave playerAlbumJacketSave, bool isHaleSize, Transform parent = null)
        {
            GameObject go = null;

            string bodyName = JacketCharacterData.GetImageName(playerAlbumJacketSave.left_m_character_id, MasterData.GetMJacketMaterialImage(playerAlbumJacketSave.character_1_body_m_jacket_material_id));
            string faceName = JacketCharacterData.GetImageName(playerAlbumJacketSave.left_m_character_id, MasterData.GetMJacketMaterialImage(playerAlbumJacketSave.character_1_face_m_jacket_material_id));
            string makeName = JacketCharacterData.GetImageName(playerAlbumJacketSave.left_m_character_id, MasterData.GetMJacketMaterialImage(playerAlbumJacketSave.character_1_making_m_jacket_material_id));
            string backgroundName = playerAlbumJacketSave.background_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(playerAlbumJacketSave.background_m_jacket_material_id)[0].image_resource_name;
            string logoName = playerAlbumJacketSave.logo_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(playerAlbumJacketSave.logo_m_jacket_material_id)[0].image_resource_name;
            string effectName = playerAlbumJacketSave.effect_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(playerAlbumJacketSave.effect_m_jacket_material_id)[0].image_resource_name;

            JacketData jacketData = new JacketData(bodyName, faceName, makeName, backgroundName, effectName, logoName);

            // Follows the same parent rule as the other overloads.
            if (parent == null)
            {
                go = EventJacketImage.Create(jacketData, transform, isHaleSize);
            }
            else
            {
                go = EventJacketImage.Create(jacketData, parent, isHaleSize);
            }

            return go.GetComponent<EventJacketPhoto>();
        }

        /// <summary>
        /// Ranking entries are used as given, without fallback, and the created GameObject itself
        /// is returned rather than its EventJacketPhoto.
        /// </summary>
        public GameObject CreateEventJacket(EventRankingInfo eventRanking, bool isHaleSize, Transform parent = null)
        {
            GameObject go = null;

            string bodyName = JacketCharacterData.GetImageName(eventRanking.m_event_character_id, MasterData.GetMJacketMaterialImage(eventRanking.body_m_jacket_material_id));
            string faceName = JacketCharacterData.GetImageName(eventRanking.m_event_character_id, MasterData.GetMJacketMaterialImage(eventRanking.face_m_jacket_material_id));
            string makeName = JacketCharacterData.GetImageName(eventRanking.m_event_character_id, MasterData.GetMJacketMaterialImage(eventRanking.making_m_jacket_material_id));
            // Background, logo and effect stay empty when their id is 0.
            string backgroundName = eventRanking.background_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(eventRanking.background_m_jacket_material_id)[0].image_resource_name;
            string logoName = eventRanking.logo_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(eventRanking.logo_m_jacket_material_id)[0].image_resource_name;
            string effectName = eventRanking.effect_m_jacket_material_id == 0 ? string.Empty : MasterData.GetMJacketMaterialImage(eventRanking.effect_m_jacket_material_id)[0].image_resource_name;
            JacketData jacketData = new JacketData(bodyName, faceName, makeName, backgroundName, effectName, logoName);

            if (parent == null)
            {
                go = EventJacketImage.Create(jacketData, transform, isHaleSize);
            }
            else
            {
                go = EventJacketImage.Create(jacketData, parent, isHaleSize);
            }
            return go;
        }
    }
}
