/*
 * Holds the jacket being edited as static fields and provides helpers that pick image resources
 * and reconcile jacket materials against the player's owned item counts. GetImageResource resolves
 * a material id to an image name for one character and caches the result in a static field. It
 * returns that cached field for id 0 or when nothing matches, so its result depends on earlier
 * calls. The other two helpers read BELLocalPlayerData item counts and fall back to MasterData
 * defaults or to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;

namespace Game.Common.Data
{

    public class PlayerJacketData
    {
		public static int player_character_group_id;

		public static int m_character_group_id;

		public static int character_1_body_m_jacket_material_id;

		public static int character_2_body_m_jacket_material_id;

		public static int character_1_face_m_jacket_material_id;

		public static int character_2_face_m_jacket_material_id;

		public static int character_1_making_m_jacket_material_id;

		public static int character_2_making_m_jacket_material_id;
		
		public static int left_m_character_id;

		public static int right_m_character_id;

		public static int before_m_character_id;

		public static int background_m_jacket_material_id;

		public static int logo_m_jacket_material_id;

		public static int effect_m_jacket_material_id;

		public static int player_album_jacket_save_id;

		/// <summary>
		/// Last resolved image name, shared by every GetImageResource call. It starts null, so an
		/// id 0 call before any successful lookup returns null.
		/// </summary>
		private static string imageResource;

		public static string GetImageResource(int character, int id)
		{
			// Both lookups run before the id 0 check, so MasterData is queried even for id 0.
			var im = MasterData.GetMJacketMaterialImage(id);
			var material = MasterData.GetMJacketMaterial(id);
			if (id == 0)
			{
				// 元の画像
				return imageResource;
			}
			// A material restricted to one character yields its first image only for that
			// character. For any other character no branch runs and the cached name is returned.
			if (material.only_m_character_id != 0 
			    && material.only_m_character_id == character)
			{
				imageResource = im.Count > 0 ? im[0].image_resource_name : string.Empty;
			}
			// リストが１つ＆1枚絵
			else if (material.only_m_character_id == 0 
			         && im.Count == 1)
			{
				imageResource = im[0].image_resource_name;
			}
			// キャラクター毎にチェックする
			else if (material.only_m_character_id == 0)
			{ 
				// With several images, the last entry matching both id and character wins; with no
				// match the cached name stays.
				foreach (var i in im)
				{
					if (i.m_jacket_material_id == id && i.m_character_id == character) 
					{
						imageResource = i.image_resource_name;
					}
				}
			}
			// 無いときは元の画像のまま返す
			return imageResource;
		}

		#region アイテムの個数チェック

		// ジャケットIDを取得
		public static void GetPlayerCharacterJacketID(List<PlayerCharacter> characters)
		{
			// Needs at least two entries and edits them in place, so the objects the caller passed
			// are changed.
			var cA = characters[0];
			var cB = characters[1];

			// 衣装ID
			if (cA.body_m_jacket_material_id != 0
				&& cA.body_m_jacket_material_id == cB.body_m_jacket_material_id
			   )
			{ 
				// If both wear the same material but exactly one copy is owned, the character with
				// the larger m_character_id reverts to its master default. For example, ids 7 and
				// 3 sharing material 40 with a count of 1 reset character 7. On equal ids, cB is
				// reset.
				var num = BELLocalPlayerData.GetPlayerItemNum (cA.body_m_jacket_material_id);
				// 1個しかないときはデフォを表示
				if (num == 1)
				{
					// キャラクター1
					if (cA.m_character_id > cB.m_character_id)
					{
						cA.body_m_jacket_material_id = MasterData.GetMcharacter(cA.m_character_id).body_m_jacket_material_id;
					}
					// キャラクター2
					else 
					{
						cB.body_m_jacket_material_id = MasterData.GetMcharacter(cB.m_character_id).body_m_jacket_material_id;
					}
				}
			}
			// 顔ID
			if (cA.face_m_jacket_material_id != 0
				&& cA.face_m_jacket_material_id == cB.face_m_jacket_material_id
			)
			{ 
				var num = BELLocalPlayerData.GetPlayerItemNum (cA.face_m_jacket_material_id);
				// 1個しかないときはデフォを表示
				if (num == 1)
				{
					// キャラクター1
					if (cA.m_character_id > cB.m_character_id)
					{
						cA.face_m_jacket_material_id = MasterData.GetMcharacter(cA.m_character_id).face_m_jacket_material_id;
					}
					// キャラクター2
					else 
					{
						cB.face_m_jacket_material_id = MasterData.GetMcharacter(cB.m_character_id).face_m_jacket_material_id;
					}
				}
			}
			// メイクID
			if (cA.making_m_jacket_material_id != 0
				&& cA.making_m_jacket_material_id == cB.making_m_jacket_material_id
			)
			{ 
				var num = BELLocalPlayerData.GetPlayerItemNum (cA.making_m_jacket_material_id);
				// 1個しかないときはデフォを表示
				if (num == 1)
				{
					// キャラクター1
					if (cA.m_character_id > cB.m_character_id)
					{
						cA.making_m_jacket_material_id = MasterData.GetMcharacter(cA.m_character_id).making_m_jacket_material_id;
					}
					// キャラクター2
					else 
					{
						cB.making_m_jacket_material_id = MasterData.GetMcharacter(cB.m_character_id).making_m_jacket_material_id;
					}
				}
			}
		}

		// ジャケットグループのIDをチェック
		public static int GetCharacterGroupJacketID(int jacketID)
		{
			if (jacketID == 0)
			{
				return jacketID;
			}
			// The variable holds an owned count, not an id: a count of 0 turns the jacket id into
			// 0, and any other count keeps it.
			var id = BELLocalPlayerData.GetPlayerItemNum (jacketID);
			if (id == 0) {
				return 0;
			}
			return jacketID;
		}
		#endregion
    }

}
