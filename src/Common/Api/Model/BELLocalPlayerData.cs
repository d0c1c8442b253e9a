/*
 * Turns the player's raw records from PlayerDataGetter and the master tables in MasterData into
 * BEL view objects for items, character groups, the current event character, album CGs, scenarios
 * and music, login bonuses and endings. GetBELPlayerItemWrapperList expands owned items into one
 * entry per unit with consecutive serial numbers and caches that list in serialBELPlayerItemList.
 * The by-type and store filters read that cache, so it must be built before them. The serial
 * methods then walk these units and bind each equipped material slot of a group, character or
 * event character to a distinct serial, putting an unbound body, face or making slot back on its
 * master default. Their results are also left in the static fields allPlayerCharacterGroup and
 * currentBELPlayerCharacter, and the jacket point methods sum the jacket_point of whatever
 * materials the slots then hold.
 */
using System;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Events.Jacket;
using Game.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Common.Api.Model
{
	/// <summary>
	/// Holds only static helpers and static state; the instance constructor does nothing, so
	/// creating an instance gives no extra behaviour.
	/// </summary>
	public class BELLocalPlayerData
	{
		public BELLocalPlayerData ()
		{
		}

		/// <summary>
		/// Written only by GetBELPlayerItemWrapperList and null until that runs;
		/// GetBELPlayerItemWrapperListByType and GetBELPlayerItemStore enumerate it directly, so
		/// one of the wrapper-building methods must be called first.
		/// </summary>
		public static  List<BELPlayerItem> serialBELPlayerItemList = null;

		/// <summary>
		/// Set by GetBELPlayerCharacterSerialList to a deep copy of every group, carrying the
		/// serials it assigned and with unmatched body, face and making slots reset to master
		/// defaults.
		/// </summary>
		public static List<BELPlayerCharacterGroup> allPlayerCharacterGroup;
		/// <summary>
		/// Set by GetBELPlayerItemSerialInUsing to the current group after its serials were
		/// assigned and its unmatched slots reset.
		/// </summary>
		public static BELPlayerCharacterGroup currentBELPlayerCharacter;

		/// <summary>
		/// Copies the shared fields and then takes one of two paths: a record with m_item_id 0 is
		/// treated as a jacket material and resolved through the material, rarity and image master
		/// tables, while any other record is resolved to a BELItem. The favor_point and description
		/// defaults are overridden only by the face-favor entries built in GetBELPlayerItemAll.
		/// </summary>
		public static BELPlayerItem GetBELPlayerItem (PlayerItem playerItem, int favor_point = 0, string description = "")
		{
			BELPlayerItem belPlayerItem = new BELPlayerItem ();

			belPlayerItem.id = playerItem.id;
			belPlayerItem.created_at = playerItem.created_at;
			belPlayerItem.item_type = playerItem.item_type;
			belPlayerItem.num = playerItem.num;
			belPlayerItem.favor_point = favor_point;
			belPlayerItem.description = description;
		
			// On the material path item stays unset, and on the item path jacketMaterial, its
			// rarity, image and character stay unset.
			if (playerItem.m_item_id == 0) {

				belPlayerItem.jacketMaterial = MasterData.GetMJacketMaterial (playerItem.m_jacket_material_id);
				belPlayerItem.jacketMaterialRarity = MasterData.GetMJacketMaterialRarity (belPlayerItem.jacketMaterial.m_jacket_material_rarity_id);
				belPlayerItem.jacketMaterialImage = MasterData.GetMJacketMaterialImage (belPlayerItem.jacketMaterial.id);

				// A nonzero only_m_character_id ties the material to that one character; 0 leaves
				// character null, and the filters below read that 0 as usable by any character.
				if (belPlayerItem.jacketMaterial.only_m_character_id != 0) {
					belPlayerItem.character = MasterData.GetMcharacter (belPlayerItem.jacketMaterial.only_m_character_id);
				} else {
					belPlayerItem.character = null;
				}
			
			} else {
				belPlayerItem.item = GetBELItem (playerItem.m_item_id);

			}

			
			
			return belPlayerItem;
		}

		/// <summary>
		/// Returns only the records whose item_type is 7 to 13, exactly the set that
		/// GetBELPlayerItemAll and GetPackageSpace skip. The order follows the dictionary's
		/// enumeration.
		/// </summary>
		public static List<BELPlayerItem> GetBELPlayerItemFromMItem ()
		{
			List<BELPlayerItem> playerItemList = new List<BELPlayerItem> ();

			foreach (KeyValuePair<int,PlayerItem> belPlayerItems in PlayerDataGetter.GetPlayerItemDictionary()) {

				PlayerItem playerItem = belPlayerItems.Value;

				// The same seven values appear in GetBELPlayerItemAll and GetPackageSpace;
				// changing the set in one place without the others would let an item be counted
				// twice or dropped.
				if (playerItem.item_type == 7 || playerItem.item_type == 8
					|| playerItem.item_type == 9 || playerItem.item_type == 10
					|| playerItem.item_type == 11 || playerItem.item_type == 12
					|| playerItem.item_type == 13) {
					BELPlayerItem belPlayerItem = GetBELPlayerItem (playerItem);
					playerItemList.Add (belPlayerItem);
				}
			}

			return playerItemList;
		}

		/*
		 * 获取所有材料物品，包括存在数据库 和 非存在数据库中的
		 */
		public static List<BELPlayerItem> GetBELPlayerItemAll ()
		{
			// Built from two sources in turn: the player's own records outside item types 7 to 13,
			// then one entry per face-favor master row.
			List<BELPlayerItem> belPlayerItemAll = new List<BELPlayerItem> ();

			foreach (KeyValuePair<int,PlayerItem> belPlayerItems in PlayerDataGetter.GetPlayerItemDictionary()) {
				
				PlayerItem playerItem = belPlayerItems.Value;
				
				if (playerItem.item_type == 7 || playerItem.item_type == 8
					|| playerItem.item_type == 9 || playerItem.item_type == 10
					|| playerItem.item_type == 11 || playerItem.item_type == 12
					|| playerItem.item_type == 13) {
					continue;
				}
				
				BELPlayerItem belPlayerItem = GetBELPlayerItem (playerItem);
				belPlayerItemAll.Add (belPlayerItem);
				
			}

			// Each face-favor row becomes a PlayerItem with id 0, created_at 0, item_type 4 and
			// num 1, so it adds exactly one unit to the expanded list whether or not the player
			// holds it in the dictionary. The Hashtable gives no fixed order.
			foreach (DictionaryEntry de in MasterData.faceFavorHb) {
				
				MFaceFavor mFaceFavor = de.Value as MFaceFavor;

			
					PlayerItem playerItem = new PlayerItem ();
					playerItem.created_at = 0;
					playerItem.id = 0;
					playerItem.item_type = 4;
					// Forcing m_item_id to 0 sends the record down the material path of
					// GetBELPlayerItem, so jacketMaterial is filled from m_jacket_material_id.
					playerItem.m_item_id = 0;
					playerItem.m_jacket_material_id = mFaceFavor.m_jacket_material_id;
					playerItem.num = 1;

					BELPlayerItem belPlayerItem = GetBELPlayerItem (playerItem, mFaceFavor.favor_point, mFaceFavor.description);

					belPlayerItemAll.Add (belPlayerItem);
				

			}

			return belPlayerItemAll;
		}


		/*
		 * 根据materialJacketid 从数据库结果中查询该材料个数
		 */
		public static int GetPlayerItemNum (int jacketID)
		{

			// Returns the num of the first record, in enumeration order, whose material id
			// matches, or 0 if none matches. Further records with the same material id are not
			// added to it.
			int num = 0;

			foreach (KeyValuePair<int,PlayerItem> belPlayerItems in PlayerDataGetter.GetPlayerItemDictionary()) {
				PlayerItem playerItem = belPlayerItems.Value;
				if (playerItem.m_jacket_material_id == jacketID) {
					num = playerItem.num;
					break;
				}
			}

			return num;
		}

		/// <summary>
		/// Every call rebuilds the list from scratch and makes num copies of each entry, numbering
		/// them 1, 2, 3 and so on across the whole list. Example: entries A with num 2 and B with
		/// num 1 give A serial 1, A serial 2, B serial 3. An entry with num 0 or less gives no
		/// copies. Each copy keeps the original num, not 1. Serials are positions in this list, so
		/// they match earlier ones only while the source data and its enumeration order stay the
		/// same.
		/// </summary>
		public static List<BELPlayerItem> GetBELPlayerItemWrapperList ()
		{
			List<BELPlayerItem> belPlayerItemList = GetBELPlayerItemAll ();

			List<BELPlayerItem> trueBELPlayerItemList = new List<BELPlayerItem> ();

			int serialIndex = 1;
			foreach (BELPlayerItem belPlayerItem in belPlayerItemList) {
				for (int i = 0; i < belPlayerItem.num; i++) {
		
					BELPlayerItem item = new BELPlayerItem ();
					item.character = belPlayerItem.character;
					item.created_at = belPlayerItem.created_at;
					item.id = belPlayerItem.id;
					item.item = belPlayerItem.item;
					item.item_type = belPlayerItem.item_type;
					item.jacketMaterial = belPlayerItem.jacketMaterial;
					item.jacketMaterialImage = belPlayerItem.jacketMaterialImage;
					item.jacketMaterialRarity = belPlayerItem.jacketMaterialRarity;
					item.num = belPlayerItem.num;
					item.serialNum = serialIndex;
					item.description = belPlayerItem.description;
					item.favor_point = belPlayerItem.favor_point;
					trueBELPlayerItemList.Add (item);
					serialIndex++;
				}

			}
		
		
			// Caches the result for the two filter methods below, replacing any earlier list.
			serialBELPlayerItemList = trueBELPlayerItemList;
					
			
			return trueBELPlayerItemList;
		}



		/// <summary>
		/// Filters the cached list. With characterId 0 only item_type must equal type; otherwise
		/// the entry's material must also belong to that character or to none (only_m_character_id
		/// 0). Example: characterId 3 keeps a material for character 3 or an unrestricted one, but
		/// drops a material for character 5.
		/// </summary>
		public static List<BELPlayerItem> GetBELPlayerItemWrapperListByType (int type, int characterId = 0)
		{

			List<BELPlayerItem> belPlayerItemList = new List<BELPlayerItem> ();

			foreach (BELPlayerItem belPlayerItem in serialBELPlayerItemList) {

				if (characterId == 0) {

					if (type == belPlayerItem.item_type) {
						belPlayerItemList.Add (belPlayerItem);
					}
				} else {
					if (characterId == belPlayerItem.jacketMaterial.only_m_character_id || belPlayerItem.jacketMaterial.only_m_character_id == 0) {
						if (belPlayerItem.item_type == type) {
							belPlayerItemList.Add (belPlayerItem);
						}
					}
				}
			}
			return belPlayerItemList;
		}

		/// <summary>
		/// Keeps cached entries whose material belongs to one of the characters in characterList.
		/// Unrestricted materials are skipped, and so are all item_type 4 entries, which include
		/// every face-favor entry.
		/// </summary>
		public static List<BELPlayerItem> GetBELPlayerItemStore (List<int> characterList)
		{
			List<BELPlayerItem> belPlayerItemList = new List<BELPlayerItem> ();

			foreach (BELPlayerItem belPlayerItem in serialBELPlayerItemList) {

				if (belPlayerItem.jacketMaterial.only_m_character_id == 0 || belPlayerItem.item_type == 4) {
					continue;
				}

				if (characterList.Contains (belPlayerItem.jacketMaterial.only_m_character_id)) {
					belPlayerItemList.Add (belPlayerItem);
				}
			}
			return belPlayerItemList;
		}


		/*
		 * 获取当前正在使用的角色组装的序号
		 */
		public static List<int> GetBELPlayerCharacterSerialList ()
		{

			// First rebuilds the expanded item list, which refreshes the serials and the cache,
			// and builds fresh group objects. Then, for every character of every group, it walks
			// all units and lets each equipped slot claim one unit whose material id matches.
			// Claimed serials go into one list shared by all groups, so a physical unit is bound
			// to at most one slot.
			List<int> characterSerialList = new List<int> ();

			List<BELPlayerItem> belPlayerItemList = GetBELPlayerItemWrapperList ();
			
			List<BELPlayerCharacterGroup> belPlayerCharacterGroupList = GetBELCharacterPlayerGroup ();
			
			foreach (BELPlayerCharacterGroup belPlayerCharacterGroup in belPlayerCharacterGroupList) {
				
				foreach (BELPlayerCharacter belPlayerCharacter in belPlayerCharacterGroup.playerCharacterList) {
					foreach (BELPlayerItem belPlayerItem in belPlayerItemList) {

						// A unit already bound to another slot is passed over, so two slots
						// wearing the same material need two owned units.
						if (characterSerialList.Contains (belPlayerItem.serialNum)) {
							continue;
						}
						

						// Group slots are matched only against units of item_type 6, 2 and 1
						// respectively, and only when the group has that material;
						// GetCharacterGroupJacketMaterial leaves it null when the player owns
						// none. Because this check repeats for each character of the group, the
						// nonzero serial stops later characters from binding a second unit.
						if (belPlayerItem.item_type == 6 && belPlayerCharacterGroup.backgroundJacketMaterial != null
							&& belPlayerCharacterGroup.backgroundJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
							if (belPlayerCharacterGroup.bgSerialNum != 0) {
								continue;
							}

							belPlayerCharacterGroup.bgSerialNum = belPlayerItem.serialNum;
							characterSerialList.Add (belPlayerItem.serialNum);
		
						} else if (belPlayerItem.item_type == 2 && belPlayerCharacterGroup.effectJacketMaterial != null
							&& belPlayerCharacterGroup.effectJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
							if (belPlayerCharacterGroup.effectSerialNum != 0) {
								continue;
							}

							belPlayerCharacterGroup.effectSerialNum = belPlayerItem.serialNum;
							characterSerialList.Add (belPlayerItem.serialNum);
						
						} else if (belPlayerItem.item_type == 1 && belPlayerCharacterGroup.logoJacketMaterial != null
							&& belPlayerCharacterGroup.logoJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
							
							if (belPlayerCharacterGroup.logoSerailNum != 0) {
								continue;
							}

							belPlayerCharacterGroup.logoSerailNum = belPlayerItem.serialNum;
							characterSerialList.Add (belPlayerItem.serialNum);
						}



						// Character slots are tested by material id alone, with no item_type
						// check. Example: two characters both wear body material M and the player
						// owns units with serials 5 and 6. The first character binds 5; the second
						// skips 5 as claimed and binds 6.
						if (belPlayerItem.jacketMaterial.id == belPlayerCharacter.bodyJacketMaterial.id) {
							if (belPlayerCharacter.bodySerialNum != 0) {
								continue;
							}
							characterSerialList.Add (belPlayerItem.serialNum);
							belPlayerCharacter.bodySerialNum = belPlayerItem.serialNum;
						
						} else if (belPlayerItem.jacketMaterial.id == belPlayerCharacter.faceJacketMaterial.id) {
							if (belPlayerCharacter.faceSerialNum != 0) {
								continue;
							}
							characterSerialList.Add (belPlayerItem.serialNum);
							belPlayerCharacter.faceSerialNum = belPlayerItem.serialNum;
						} else if (belPlayerItem.jacketMaterial.id == belPlayerCharacter.makingJacketMaterial.id) {
							if (belPlayerCharacter.makeSerialNum != 0) {
								continue;
							}
							characterSerialList.Add (belPlayerItem.serialNum);
							belPlayerCharacter.makeSerialNum = belPlayerItem.serialNum;
						}

					}
				}
			}

			// The reset below is done on a deep copy, which still holds the serials assigned
			// above, and that copy is what allPlayerCharacterGroup keeps. The returned list is the
			// set of claimed serials.
			allPlayerCharacterGroup = ReflectUtils.DeepCopyWithReflection<List<BELPlayerCharacterGroup>> (belPlayerCharacterGroupList);

			foreach (BELPlayerCharacterGroup copyGroup in allPlayerCharacterGroup) {
				foreach (BELPlayerCharacter belPlayerCharacter in copyGroup.playerCharacterList) {
					// A serial of 0 means no owned unit matched this slot, so the slot falls back
					// to the character's master default material. This also happens when the slot
					// already holds a material the player has no unit of.
					if (belPlayerCharacter.bodySerialNum == 0) {
						belPlayerCharacter.bodyJacketMaterial = MasterData.GetMJacketMaterial (MasterData.GetMcharacter (belPlayerCharacter.character.id).body_m_jacket_material_id);
					}
					if (belPlayerCharacter.faceSerialNum == 0) {
						belPlayerCharacter.faceJacketMaterial = MasterData.GetMJacketMaterial (MasterData.GetMcharacter (belPlayerCharacter.character.id).face_m_jacket_material_id);
					}
					if (belPlayerCharacter.makeSerialNum == 0) {
						belPlayerCharacter.makingJacketMaterial = MasterData.GetMJacketMaterial (MasterData.GetMcharacter (belPlayerCharacter.character.id).making_m_jacket_material_id);
					}
				}
			}

			return characterSerialList;
		}

		/// <summary>
		/// Does the same binding for the current group only, but with no item_type checks and with
		/// one else-if chain. On each pass a unit can satisfy at most one slot, tried in the order
		/// background, effect, logo, body, face, making. It requires a current group;
		/// GetCurrentBELPlayerCharacterGroup returns null when none matches the player's current
		/// group id.
		/// </summary>
		public static List<int> GetBELPlayerItemSerialInUsing ()
		{
			
			List<int> characterSerialList = new List<int> ();
			
			List<BELPlayerItem> belPlayerItemList = GetBELPlayerItemWrapperList ();
			
			BELPlayerCharacterGroup belPlayerCharacterGroup = GetCurrentBELPlayerCharacterGroup ();
			
				
			foreach (BELPlayerCharacter belPlayerCharacter in belPlayerCharacterGroup.playerCharacterList) {
				foreach (BELPlayerItem belPlayerItem in belPlayerItemList) {
				
					if (characterSerialList.Contains (belPlayerItem.serialNum)) {
						continue;
					}
				
				
					if (belPlayerCharacterGroup.backgroundJacketMaterial != null && belPlayerCharacterGroup.backgroundJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
						if (belPlayerCharacterGroup.bgSerialNum != 0) {
							continue;
						}
					
						belPlayerCharacterGroup.bgSerialNum = belPlayerItem.serialNum;
						characterSerialList.Add (belPlayerItem.serialNum);
					
					} else if (belPlayerCharacterGroup.effectJacketMaterial != null && belPlayerCharacterGroup.effectJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
						if (belPlayerCharacterGroup.effectSerialNum != 0) {
							continue;
						}
					
						belPlayerCharacterGroup.effectSerialNum = belPlayerItem.serialNum;
						characterSerialList.Add (belPlayerItem.serialNum);
					
					} else if (belPlayerCharacterGroup.logoJacketMaterial != null && belPlayerCharacterGroup.logoJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
					
						if (belPlayerCharacterGroup.logoSerailNum != 0) {
							continue;
						}
					
						belPlayerCharacterGroup.logoSerailNum = belPlayerItem.serialNum;
						characterSerialList.Add (belPlayerItem.serialNum);
					} else if (belPlayerCharacter.bodyJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
						if (belPlayerCharacter.bodySerialNum != 0) {
							continue;
						}
						belPlayerCharacter.bodySerialNum = belPlayerItem.serialNum;
						characterSerialList.Add (belPlayerItem.serialNum);
						
					} else if (belPlayerCharacter.faceJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
						if (belPlayerCharacter.faceSerialNum != 0) {
							continue;
						}
						belPlayerCharacter.faceSerialNum = belPlayerItem.serialNum;
						characterSerialList.Add (belPlayerItem.serialNum);
					} else if (belPlayerCharacter.makingJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
						if (belPlayerCharacter.makeSerialNum != 0) {
							continue;
						}
						belPlayerCharacter.makeSerialNum = belPlayerItem.serialNum;
						characterSerialList.Add (belPlayerItem.serialNum);
					}
				}
			
			}
			
			// Unlike the all-groups version, unmatched slots are reset on the current group
			// itself, which is then stored in currentBELPlayerCharacter.
			foreach (BELPlayerCharacter belPlayerCharacter in belPlayerCharacterGroup.playerCharacterList) {
				if (belPlayerCharacter.bodySerialNum == 0) {
					belPlayerCharacter.bodyJacketMaterial = MasterData.GetMJacketMaterial (MasterData.GetMcharacter (belPlayerCharacter.character.id).body_m_jacket_material_id);
				}
				if (belPlayerCharacter.faceSerialNum == 0) {
					belPlayerCharacter.faceJacketMaterial = MasterData.GetMJacketMaterial (MasterData.GetMcharacter (belPlayerCharacter.character.id).face_m_jacket_material_id);
				}
				if (belPlayerCharacter.makeSerialNum == 0) {
					belPlayerCharacter.makingJacketMaterial = MasterData.GetMJacketMaterial (MasterData.GetMcharacter (belPlayerCharacter.character.id).making_m_jacket_material_id);
				}				
			}

			currentBELPlayerCharacter = belPlayerCharacterGroup;
			
			return characterSerialList;
		}

		/// <summary>
		/// Builds the view of the event character returned by EventInstance. A background, effect
		/// or logo id of 0 gives null. A body, face or making id of 0 falls back to the event
		/// master's default for that slot, so those three are filled whenever the master has them.
		/// </summary>
		public static BELEventPlayerCharacter GetEventPlayerCharacter ()
		{

			BELEventPlayerCharacter belEventPlayerCharacter = new BELEventPlayerCharacter ();

			EventCharacter eventPlayerCharacter = EventInstance.GetInstance ().GetCurrentEventCharacter ();

			MEventCharacter mEventCharacter = MasterData.GetMEventCharacter (eventPlayerCharacter.m_event_character_id);

			belEventPlayerCharacter.backgroundJacketMaterial = eventPlayerCharacter.background_m_jacket_material_id == 0 ? null : MasterData.GetMJacketMaterial (eventPlayerCharacter.background_m_jacket_material_id);
			belEventPlayerCharacter.bodyJacketMaterial = eventPlayerCharacter.body_m_jacket_material_id == 0 ? MasterData.GetMJacketMaterial (mEventCharacter.body_m_jacket_material_id)
				: MasterData.GetMJacketMaterial (eventPlayerCharacter.body_m_jacket_material_id);
			belEventPlayerCharacter.effectJacketMaterial = eventPlayerCharacter.effect_m_jacket_material_id == 0 ? null : MasterData.GetMJacketMaterial (eventPlayerCharacter.effect_m_jacket_material_id);
			belEventPlayerCharacter.faceJacketMaterial = eventPlayerCharacter.face_m_jacket_material_id == 0 ? MasterData.GetMJacketMaterial (mEventCharacter.face_m_jacket_material_id)
				: MasterData.GetMJacketMaterial (eventPlayerCharacter.face_m_jacket_material_id);
			belEventPlayerCharacter.logoJacketMaterial = eventPlayerCharacter.logo_m_jacket_material_id == 0 ? null : MasterData.GetMJacketMaterial (eventPlayerCharacter.logo_m_jacket_material_id);
			belEventPlayerCharacter.makingJacketMaterial = eventPlayerCharacter.making_m_jacket_material_id == 0 ? MasterData.GetMJacketMaterial (mEventCharacter.making_m_jacket_material_id)
				: MasterData.GetMJacketMaterial (eventPlayerCharacter.making_m_jacket_material_id);



			belEventPlayerCharacter.eventCharacter = mEventCharacter;
			belEventPlayerCharacter.fever_end_at = eventPlayerCharacter.fever_end_at;
			// Any nonzero flag becomes true, so both 1 and 2 read as true.
			belEventPlayerCharacter.has_finished = eventPlayerCharacter.has_finished == 0 ? false : true;
			belEventPlayerCharacter.id = eventPlayerCharacter.id;
			belEventPlayerCharacter.is_current = eventPlayerCharacter.is_current == 0 ? false : true;
			belEventPlayerCharacter.jacket_point = eventPlayerCharacter.jacket_point;
			belEventPlayerCharacter.liveNum = eventPlayerCharacter.live_num;
			belEventPlayerCharacter.successed_live_num = eventPlayerCharacter.successed_live_num;
			belEventPlayerCharacter.successive_live_num = eventPlayerCharacter.successive_live_num;

			return belEventPlayerCharacter;
		}

		/// <summary>
		/// Binds the event character's six slots to distinct owned units in one pass over the
		/// freshly rebuilt expanded list and writes the serials onto the passed object. A unit
		/// satisfies at most one slot, tried in the order background, effect, logo, body, face,
		/// making. It needs eventCharacter.eventCharacter set, as GetEventPlayerCharacter does, for
		/// the default reset below.
		/// </summary>
		public static List<int> GetEventJacketSerialInUsing (ref BELEventPlayerCharacter eventCharacter)
		{
			List<int> characterSerialList = new List<int> ();
		
			List<BELPlayerItem> belPlayerItemList = GetBELPlayerItemWrapperList ();
		
			foreach (BELPlayerItem belPlayerItem in belPlayerItemList) {
			
				if (characterSerialList.Contains (belPlayerItem.serialNum)) {
					continue;
				}
			
			
				if (eventCharacter.backgroundJacketMaterial != null && eventCharacter.backgroundJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
					if (eventCharacter.bgSerialNum != 0) {
						continue;
					}
				
					eventCharacter.bgSerialNum = belPlayerItem.serialNum;
					characterSerialList.Add (belPlayerItem.serialNum);
				
				} else if (eventCharacter.effectJacketMaterial != null && eventCharacter.effectJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
					if (eventCharacter.effectSerialNum != 0) {
						continue;
					}
				
					eventCharacter.effectSerialNum = belPlayerItem.serialNum;
					characterSerialList.Add (belPlayerItem.serialNum);
				
				} else if (eventCharacter.logoJacketMaterial != null && eventCharacter.logoJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
				
					if (eventCharacter.logoSerialNum != 0) {
						continue;
					}
				
					eventCharacter.logoSerialNum = belPlayerItem.serialNum;
					characterSerialList.Add (belPlayerItem.serialNum);
				} else if (eventCharacter.bodyJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
					if (eventCharacter.bodySerialNum != 0) {
						continue;
					}
					eventCharacter.bodySerialNum = belPlayerItem.serialNum;
					characterSerialList.Add (belPlayerItem.serialNum);
					
				} else if (eventCharacter.faceJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
					if (eventCharacter.faceSerialNum != 0) {
						continue;
					}
					eventCharacter.faceSerialNum = belPlayerItem.serialNum;
					characterSerialList.Add (belPlayerItem.serialNum);
				} else if (eventCharacter.makingJacketMaterial.id == belPlayerItem.jacketMaterial.id) {
					if (eventCharacter.makeSerialNum != 0) {
						continue;
					}
					eventCharacter.makeSerialNum = belPlayerItem.serialNum;
					characterSerialList.Add (belPlayerItem.serialNum);
				}
			
			}

			// A part with no matching owned copy is reset to the event master default. As in the
			// group versions, each of the three parts is checked on its own here.
			if (eventCharacter.bodySerialNum == 0) {
				eventCharacter.bodyJacketMaterial = MasterData.GetMJacketMaterial (eventCharacter.eventCharacter.body_m_jacket_material_id);
			}
			if (eventCharacter.faceSerialNum == 0) {
				eventCharacter.faceJacketMaterial = MasterData.GetMJacketMaterial (eventCharacter.eventCharacter.face_m_jacket_material_id);
			}
			if (eventCharacter.makeSerialNum == 0) {
				eventCharacter.makingJacketMaterial = MasterData.GetMJacketMaterial (eventCharacter.eventCharacter.making_m_jacket_material_id);
			}
		
			return characterSerialList;
		}
		
		/// <summary>
		/// Builds every group afresh, so the returned object starts with all serials 0. It returns
		/// the group whose id equals the player's current_player_character_group_id, or null if
		/// none does.
		/// </summary>
		public static BELPlayerCharacterGroup GetCurrentBELPlayerCharacterGroup ()
		{
			List<BELPlayerCharacterGroup> playerCharacterGroups = GetBELCharacterPlayerGroup ();
			
			
			foreach (BELPlayerCharacterGroup belCharacterGroup in playerCharacterGroups) {
				
				if (belCharacterGroup.id == PlayerDataGetter.GetPlayer().current_player_character_group_id) {
					return belCharacterGroup;
				}
			}	
			
			return null;
			
		}
		
		/// <summary>
		/// Converts each stored group. The background, effect and logo slots go through
		/// GetCharacterGroupJacketMaterial, so a material the player no longer holds becomes null.
		/// The member characters go through GetPlayerCharacterList, which settles slots that both
		/// members share.
		/// </summary>
		public static List<BELPlayerCharacterGroup> GetBELCharacterPlayerGroup ()
		{

			List<BELPlayerCharacterGroup> playerCharacterGroups = new List<BELPlayerCharacterGroup> ();

			Dictionary<int,PlayerCharacterGroup>  playerCharacterGroupList = PlayerDataGetter.GetPlayerCharacterGroupDictionary ();
			
			
			foreach (KeyValuePair<int,PlayerCharacterGroup> groupEntry in playerCharacterGroupList) {
				BELPlayerCharacterGroup belCharacterGroup = new BELPlayerCharacterGroup ();
				
				PlayerCharacterGroup tempPlayerCharacterGroup = groupEntry.Value;
				
				belCharacterGroup.id = tempPlayerCharacterGroup.id;
				belCharacterGroup.jacket_point = tempPlayerCharacterGroup.jacket_point;
				belCharacterGroup.leftMCharacter = MasterData.GetMcharacter (tempPlayerCharacterGroup.left_m_character_id);
				belCharacterGroup.left_m_character_id = tempPlayerCharacterGroup.left_m_character_id;
				belCharacterGroup.live_num = tempPlayerCharacterGroup.live_num;
				belCharacterGroup.before_m_character_id = tempPlayerCharacterGroup.before_m_character_id;
				belCharacterGroup.logoJacketMaterial = GetCharacterGroupJacketMaterial (tempPlayerCharacterGroup.logo_m_jacket_material_id);
				belCharacterGroup.successed_live_num = tempPlayerCharacterGroup.successed_live_num;
				belCharacterGroup.successive_live_num = tempPlayerCharacterGroup.successive_live_num;
				belCharacterGroup.backgroundJacketMaterial = GetCharacterGroupJacketMaterial (tempPlayerCharacterGroup.background_m_jacket_material_id);
				
				belCharacterGroup.characterGroup = MasterData.GetMCharacterGroup (tempPlayerCharacterGroup.m_character_group_id);
				belCharacterGroup.effectJacketMaterial = GetCharacterGroupJacketMaterial (tempPlayerCharacterGroup.effect_m_jacket_material_id);
				
				belCharacterGroup.playerCharacterList = GetPlayerCharacterList (tempPlayerCharacterGroup.player_character_list);
				
				
				playerCharacterGroups.Add (belCharacterGroup);
			
			}

			return playerCharacterGroups;
		}

		/// <summary>
		/// Returns null for id 0 or when the player's first matching record has a count of 0 or
		/// less; otherwise returns the master material. The count is looked up before the id-0
		/// test, and for id 0 it is not used.
		/// </summary>
		static MJacketMaterial GetCharacterGroupJacketMaterial (int jacketID)
		{

			int num = GetPlayerItemNum (jacketID);

			MJacketMaterial jacketMaterial = null;

			if (jacketID == 0) {
				return jacketMaterial;
			}

			if (num > 0) {
				jacketMaterial = MasterData.GetMJacketMaterial (jacketID);
			}		
			
			return jacketMaterial;
		}
	
	
		/// <summary>
		/// Reads indexes 0 and 1 directly, so the list must hold at least two characters. When both
		/// wear the same nonzero material in one slot and the player owns exactly one unit, the
		/// character with the higher m_character_id is switched to its master default. Example:
		/// characters 3 and 7 both wear face material 50 with one unit owned, so character 7 gets
		/// its own master face id. With equal ids the second character is switched. Owning 0 or 2
		/// or more units leaves both as they are.
		/// </summary>
		public static List<BELPlayerCharacter> GetPlayerCharacterList (List<PlayerCharacter> playerCharacters)
		{

			List<BELPlayerCharacter> characters = new List<BELPlayerCharacter> ();

			PlayerCharacter playerCharacter1 = playerCharacters [0];
			PlayerCharacter playerCharacter2 = playerCharacters [1];

			if (playerCharacter1.body_m_jacket_material_id != 0 && playerCharacter1.body_m_jacket_material_id == playerCharacter2.body_m_jacket_material_id) {
				int num = GetPlayerItemNum (playerCharacter1.body_m_jacket_material_id);

				if (num == 1) {
					if (playerCharacter1.m_character_id > playerCharacter2.m_character_id) {
						playerCharacter1.body_m_jacket_material_id = MasterData.GetMcharacter (playerCharacter1.m_character_id).body_m_jacket_material_id;
					} else {
						playerCharacter2.body_m_jacket_material_id = MasterData.GetMcharacter (playerCharacter2.m_character_id).body_m_jacket_material_id;
					}
				}
			}
		
			if (playerCharacter1.face_m_jacket_material_id != 0 && playerCharacter1.face_m_jacket_material_id == playerCharacter2.face_m_jacket_material_id) {
				int num = GetPlayerItemNum (playerCharacter1.face_m_jacket_material_id);
				
				if (num == 1) {
					if (playerCharacter1.m_character_id > playerCharacter2.m_character_id) {
						playerCharacter1.face_m_jacket_material_id = MasterData.GetMcharacter (playerCharacter1.m_character_id).face_m_jacket_material_id;
					} else {
						playerCharacter2.face_m_jacket_material_id = MasterData.GetMcharacter (playerCharacter2.m_character_id).face_m_jacket_material_id;
					}
				}
			}
		
			if (playerCharacter1.making_m_jacket_material_id != 0 && playerCharacter1.making_m_jacket_material_id == playerCharacter2.making_m_jacket_material_id) {
				int num = GetPlayerItemNum (playerCharacter1.making_m_jacket_material_id);
				
				if (num == 1) {
					if (playerCharacter1.m_character_id > playerCharacter2.m_character_id) {
						playerCharacter1.making_m_jacket_material_id = MasterData.GetMcharacter (playerCharacter1.m_character_id).making_m_jacket_material_id;
					} else {
						playerCharacter2.making_m_jacket_material_id = MasterData.GetMcharacter (playerCharacter2.m_character_id).making_m_jacket_material_id;
					}
				}
			}
		
		


			// Builds a BEL character for every entry, not just the first two. A slot id of 0
			// resolves to the character's master default, so after this all three slots hold a
			// material whenever the master defines one.
			foreach (PlayerCharacter playerCharacter in playerCharacters) {

				MCharacter mCharacter = MasterData.GetMcharacter (playerCharacter.m_character_id);
				BELPlayerCharacter belPlayerCharacter = new BELPlayerCharacter ();
	
				belPlayerCharacter.id = playerCharacter.id;
				belPlayerCharacter.bodyJacketMaterial = playerCharacter.body_m_jacket_material_id == 0 ? MasterData.GetMJacketMaterial (mCharacter.body_m_jacket_material_id) : MasterData.GetMJacketMaterial (playerCharacter.body_m_jacket_material_id);
				belPlayerCharacter.character = mCharacter;
				belPlayerCharacter.character_jacket_point = playerCharacter.character_jacket_point;
				belPlayerCharacter.faceJacketMaterial = playerCharacter.face_m_jacket_material_id == 0 ? MasterData.GetMJacketMaterial (mCharacter.face_m_jacket_material_id) : MasterData.GetMJacketMaterial (playerCharacter.face_m_jacket_material_id);
				belPlayerCharacter.fan_num = playerCharacter.fan_num;
				belPlayerCharacter.favor_point = playerCharacter.favor_point;
			
				belPlayerCharacter.get_fan_from_live = playerCharacter.get_fan_from_live;
				belPlayerCharacter.got_favor_point = playerCharacter.got_favor_point;
				belPlayerCharacter.makingJacketMaterial = playerCharacter.making_m_jacket_material_id == 0 ? MasterData.GetMJacketMaterial (mCharacter.making_m_jacket_material_id) : MasterData.GetMJacketMaterial (playerCharacter.making_m_jacket_material_id);

				characters.Add (belPlayerCharacter);
			}		
		
		
			return characters;
		}
	
		/*
		 * 计算单个角色的值
		 */
		public static int GetCharacterJacketPoint (BELPlayerCharacterGroup currentPlayerGroup, int characterId)
		{

			// Sums the body, face and making jacket_point of every member whose character id
			// matches; null slots add 0. An id that matches nobody gives 0, and group background,
			// effect and logo are not included.
			int jacketPoint = 0;
			foreach (BELPlayerCharacter belPlayerCharacter in currentPlayerGroup.playerCharacterList) {
				if (belPlayerCharacter.character.id == characterId) {

					jacketPoint += belPlayerCharacter.bodyJacketMaterial == null ? 0 : belPlayerCharacter.bodyJacketMaterial.jacket_point;
					jacketPoint += belPlayerCharacter.faceJacketMaterial == null ? 0 : belPlayerCharacter.faceJacketMaterial.jacket_point;
					jacketPoint += belPlayerCharacter.makingJacketMaterial == null ? 0 : belPlayerCharacter.makingJacketMaterial.jacket_point;
				}
			}


			return jacketPoint;
		}
		/*
		 * 计算整个角色组的jacket值
		 */

		public static int GetCharacterGroupJacketPoint (BELPlayerCharacterGroup currentPlayerGroup)
		{
		
			// Adds the three slots of every member and then the group's three slots, counting null
			// as 0. Example: members scoring 10+5+5 and 8+0+2, a background of 20 and no effect or
			// logo give 20+10+20 = 50.
			int jacketPoint = 0;
			foreach (BELPlayerCharacter belPlayerCharacter in currentPlayerGroup.playerCharacterList) {
			
				jacketPoint += belPlayerCharacter.bodyJacketMaterial == null ? 0 : belPlayerCharacter.bodyJacketMaterial.jacket_point;
				jacketPoint += belPlayerCharacter.faceJacketMaterial == null ? 0 : belPlayerCharacter.faceJacketMaterial.jacket_point;
				jacketPoint += belPlayerCharacter.makingJacketMaterial == null ? 0 : belPlayerCharacter.makingJacketMaterial.jacket_point;
				
				
			}

			jacketPoint += currentPlayerGroup.backgroundJacketMaterial == null ? 0 : currentPlayerGroup.backgroundJacketMaterial.jacket_point;
			jacketPoint += currentPlayerGroup.effectJacketMaterial == null ? 0 : currentPlayerGroup.effectJacketMaterial.jacket_point;
			jacketPoint += currentPlayerGroup.logoJacketMaterial == null ? 0 : currentPlayerGroup.logoJacketMaterial.jacket_point;
			return jacketPoint;
		
		}
		/*
		 * 计算整个角色组的jacket值 活动期间
		 */

		public static int GetEventCharacterJacketPoint (BELEventPlayerCharacter eventCharacter)
		{
			
			// The event character carries all six slots itself, so the total is their sum, with
			// null slots counting 0.
			int jacketPoint = 0;
			
			jacketPoint += eventCharacter.bodyJacketMaterial == null ? 0 : eventCharacter.bodyJacketMaterial.jacket_point;
			jacketPoint += eventCharacter.faceJacketMaterial == null ? 0 : eventCharacter.faceJacketMaterial.jacket_point;
			jacketPoint += eventCharacter.makingJacketMaterial == null ? 0 : eventCharacter.makingJacketMaterial.jacket_point;
			jacketPoint += eventCharacter.backgroundJacketMaterial == null ? 0 : eventCharacter.backgroundJacketMaterial.jacket_point;
			jacketPoint += eventCharacter.logoJacketMaterial == null ? 0 : eventCharacter.logoJacketMaterial.jacket_point;
			jacketPoint += eventCharacter.effectJacketMaterial == null ? 0 : eventCharacter.effectJacketMaterial.jacket_point;
			return jacketPoint;
			
		}

		/// <summary>
		/// Sums space times num over records with a nonzero material id, leaving out item types 7
		/// to 13 through the empty branch. Example: a material with space 2 held 3 times adds 6.
		/// Face-favor entries are not counted, since only the player's dictionary is read.
		/// </summary>
		public static int GetPackageSpace ()
		{

			int surplusPackageSpace = 0;
			foreach (KeyValuePair<int,PlayerItem> belPlayerItems in PlayerDataGetter.GetPlayerItemDictionary()) {
				
				PlayerItem playerItem = belPlayerItems.Value;
				
				if (playerItem.item_type == 7 || playerItem.item_type == 8
					|| playerItem.item_type == 9 || playerItem.item_type == 10
					|| playerItem.item_type == 11 || playerItem.item_type == 12
					|| playerItem.item_type == 13) {
					
				} else if (playerItem.m_jacket_material_id != 0) {
					surplusPackageSpace += MasterData.GetMJacketMaterial (playerItem.m_jacket_material_id).space * playerItem.num;
					continue;
				}
				
	
			}

			return surplusPackageSpace;
		}

		/// <summary>
		/// With includeLock, lists every master CG of the character and marks one opened when a
		/// player record has the same CG id and character, copying its get_at. Locked entries keep
		/// default get_at, m_character_id and characterName. Without includeLock, lists only the
		/// player's records for that character, all marked opened.
		/// </summary>
		public static List<BELAlbumCgInfo> GetAlbumCg (int character, bool includeLock = true)
		{

			List<BELAlbumCgInfo> belAlbumCgInfoList = new List<BELAlbumCgInfo> ();
			
			if (includeLock) {
				foreach (DictionaryEntry de in MasterData.cgHb) {
					
					MCG mCG = de.Value as MCG;
					
					if (mCG.m_character_id != character) {
						continue;	
					}
					
					BELAlbumCgInfo albumCgInfo = new BELAlbumCgInfo ();
					albumCgInfo.id = mCG.id;
					albumCgInfo.image_resource_name = mCG.image_resource_name;
					albumCgInfo.title = mCG.title;
					albumCgInfo.type = mCG.type;
					albumCgInfo.voice_resource_name = mCG.voice_resource_name;
					
					albumCgInfo.isOpened = false;
					
					foreach (KeyValuePair<int,PlayerAlbumCGInfo> playerCGEntry in PlayerDataGetter.GetPlayerCGInfoDictionary()) {
						
						PlayerAlbumCGInfo playerAlbumCGInfo = playerCGEntry.Value;
						// The first matching record wins; later duplicates are not looked at.
						if (playerAlbumCGInfo.m_cg_id == mCG.id
							&& playerAlbumCGInfo.m_character_id == character) {
							albumCgInfo.isOpened = true;
							albumCgInfo.get_at = playerAlbumCGInfo.get_at;
							albumCgInfo.m_character_id = playerAlbumCGInfo.m_character_id;
							albumCgInfo.characterName = MasterData.GetMcharacter (playerAlbumCGInfo.m_character_id).name;
							break;
						}
					}
					
					belAlbumCgInfoList.Add (albumCgInfo);
					
				}
			} else {
				// This path builds one entry per player record, so two records for the same CG
				// give two entries.
				foreach (KeyValuePair<int,PlayerAlbumCGInfo> playerCGEntry in PlayerDataGetter.GetPlayerCGInfoDictionary()) {
				
					PlayerAlbumCGInfo playerAlbumCGInfo = playerCGEntry.Value;
					
					if (playerAlbumCGInfo.m_character_id != character) {
						continue;
					}
					

					BELAlbumCgInfo belAlbumCgInfo = new BELAlbumCgInfo ();
					
					MCG mCG = MasterData.GetMAlbumCG (playerAlbumCGInfo.m_cg_id);
					
					belAlbumCgInfo.id = mCG.id;
					belAlbumCgInfo.image_resource_name = mCG.image_resource_name;
					belAlbumCgInfo.title = mCG.title;
					belAlbumCgInfo.type = mCG.type;
					belAlbumCgInfo.voice_resource_name = mCG.voice_resource_name;
					belAlbumCgInfo.isOpened = true;
					belAlbumCgInfo.get_at = playerAlbumCGInfo.get_at;
					belAlbumCgInfo.m_character_id = playerAlbumCGInfo.m_character_id;
					belAlbumCgInfo.characterName = MasterData.GetMcharacter (playerAlbumCGInfo.m_character_id).name;
					
					
					belAlbumCgInfoList.Add (belAlbumCgInfo);
				}
			}

		
			return belAlbumCgInfoList;	
		}
	
		/// <summary>
		/// Same two modes as GetAlbumCg with no character filter; opened state is matched on CG id
		/// alone, and the character fields come from the first matching record.
		/// </summary>
		public static List<BELAlbumCgInfo> GetAlbumCgAll (bool includeLock = true)
		{


			List<BELAlbumCgInfo> belAlbumCgInfoList = new List<BELAlbumCgInfo> ();
			if (includeLock) {
				foreach (DictionaryEntry de in MasterData.cgHb) {

					MCG mCG = de.Value as MCG;

					BELAlbumCgInfo albumCgInfo = new BELAlbumCgInfo ();
					albumCgInfo.id = mCG.id;
					albumCgInfo.image_resource_name = mCG.image_resource_name;
					albumCgInfo.title = mCG.title;
					albumCgInfo.type = mCG.type;
					albumCgInfo.voice_resource_name = mCG.voice_resource_name;
					albumCgInfo.isOpened = false;
				
					foreach (KeyValuePair<int,PlayerAlbumCGInfo> playerCGEntry in PlayerDataGetter.GetPlayerCGInfoDictionary()) {
					
						PlayerAlbumCGInfo playerAlbumCGInfo = playerCGEntry.Value;
						if (playerAlbumCGInfo.m_cg_id == mCG.id) {
							albumCgInfo.isOpened = true;
							albumCgInfo.get_at = playerAlbumCGInfo.get_at;
							albumCgInfo.m_character_id = playerAlbumCGInfo.m_character_id;
							albumCgInfo.characterName = MasterData.GetMcharacter (playerAlbumCGInfo.m_character_id).name;
							break;
						}
					}

					belAlbumCgInfoList.Add (albumCgInfo);
				
				}
			} else {
				foreach (KeyValuePair<int,PlayerAlbumCGInfo> playerCGEntry in PlayerDataGetter.GetPlayerCGInfoDictionary()) {
				
					PlayerAlbumCGInfo playerAlbumCGInfo = playerCGEntry.Value;
				
					BELAlbumCgInfo belAlbumCgInfo = new BELAlbumCgInfo ();
				
					MCG mCG = MasterData.GetMAlbumCG (playerAlbumCGInfo.m_cg_id);
				
					belAlbumCgInfo.id = mCG.id;
					belAlbumCgInfo.image_resource_name = mCG.image_resource_name;
					belAlbumCgInfo.title = mCG.title;
					belAlbumCgInfo.type = mCG.type;
					belAlbumCgInfo.voice_resource_name = mCG.voice_resource_name;
					belAlbumCgInfo.isOpened = true;
					belAlbumCgInfo.get_at = playerAlbumCGInfo.get_at;
					belAlbumCgInfo.m_character_id = playerAlbumCGInfo.m_character_id;
					belAlbumCgInfo.characterName = MasterData.GetMcharacter (playerAlbumCGInfo.m_character_id).name;
				
				
					belAlbumCgInfoList.Add (belAlbumCgInfo);
				}
			}


			return belAlbumCgInfoList;
		}
	
		/// <summary>
		/// A character of 0 means all characters. The result is then filtered by comparing the CG
		/// type with the enum's integer value.
		/// </summary>
		public static List<BELAlbumCgInfo> GetAlbumCgByType (AlbumType type, int character, bool includeLock = true)
		{
			List<BELAlbumCgInfo> belAlbumCgInfoList = new List<BELAlbumCgInfo> ();
			List<BELAlbumCgInfo> belAlbumCgInfoAllList = null;

			if (character == 0) {
				belAlbumCgInfoAllList = GetAlbumCgAll (includeLock);
			} else {
				belAlbumCgInfoAllList = GetAlbumCg (character, includeLock);
			}
		
			foreach (BELAlbumCgInfo belAlbumCgInfo in belAlbumCgInfoAllList) {
		
				if (belAlbumCgInfo.type == (int)type) {
					belAlbumCgInfoList.Add (belAlbumCgInfo);
				}
			}
		
		
			return belAlbumCgInfoList;	
		}
	
		/*
		 * 根据任务查询所有相关的脚本故事
		 */
		public static List<BELAlbumScenarioInfo> GetAlbumScenario (AlbumType albumType, int character, bool includeLock = true)
		{

			// Entries are keyed by scenario id, so a scenario appears once. Further player records
			// for it with new detail ids are meant to collect in hasReadAlbumDetailIdList instead
			// of making new entries.
			Dictionary<int,BELAlbumScenarioInfo> belAlbumScenarioInfoListByCharac = new Dictionary<int, BELAlbumScenarioInfo> ();

			// These are the master scenarios linked to the character through the album-character
			// table.
			Dictionary<int,MAlbumScenario> albumScenarioByCharacter = GetAlbumScenarioByCharacter (character);

			// In this mode every linked scenario of the requested type gets an entry, opened and
			// filled from a player record when one matches, and otherwise left locked.
			if (includeLock) {
				foreach (KeyValuePair<int,MAlbumScenario> albumCharcterEntry in albumScenarioByCharacter) {
				
					MAlbumScenario mAblumScenario = albumCharcterEntry.Value;
				
					if ((int)albumType != mAblumScenario.type) {
						continue;
					}
				
					BELAlbumScenarioInfo belAlbumScenarioInfo = new BELAlbumScenarioInfo ();
				
					belAlbumScenarioInfo.id = mAblumScenario.id;
					belAlbumScenarioInfo.image_resource_name = mAblumScenario.image_resource_name;
					belAlbumScenarioInfo.title = mAblumScenario.title;
					belAlbumScenarioInfo.type = mAblumScenario.type;
				
				
					foreach (KeyValuePair<int,PlayerAlbumScenarioInfo> playerScenarioEntry in PlayerDataGetter.GetPlayerScenarioInfoDictionary()) {
					
						PlayerAlbumScenarioInfo playerAlbumScenarioInfo = playerScenarioEntry.Value;
					
						if (playerAlbumScenarioInfo.m_album_scenario_id == mAblumScenario.id) {	
						
							BELAlbumScenarioInfo tempBelAlbumScenarioInfo = belAlbumScenarioInfoListByCharac.ContainsKey (mAblumScenario.id) ? belAlbumScenarioInfoListByCharac [mAblumScenario.id] : null;
						
							//插入不同的欢迎任务细节关系表id -- 即hasRead的可以不同
							if (tempBelAlbumScenarioInfo != null && !tempBelAlbumScenarioInfo.hasReadAlbumDetailIdList.Contains (playerAlbumScenarioInfo.m_album_scenario_detail_id)) {
								belAlbumScenarioInfoListByCharac [mAblumScenario.id].hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);
							} else if (tempBelAlbumScenarioInfo == null) {
							
								belAlbumScenarioInfo.isOpened = true;
								belAlbumScenarioInfo.get_at = playerAlbumScenarioInfo.get_at;
								belAlbumScenarioInfo.m_character_id = playerAlbumScenarioInfo.m_character_id;
								belAlbumScenarioInfo.m_album_scenario_detail_id = playerAlbumScenarioInfo.m_album_scenario_detail_id;
								belAlbumScenarioInfo.m_album_scenario_id = playerAlbumScenarioInfo.m_album_scenario_id;
							
								belAlbumScenarioInfo.characterName = GetAlbumCharacterName (playerAlbumScenarioInfo.m_album_scenario_id);
							
								belAlbumScenarioInfo.hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);
							}


						}
					
					}
				
					// The key is the master scenario id from a dictionary already keyed by it, so
					// Add meets no duplicate here.
					belAlbumScenarioInfoListByCharac.Add (belAlbumScenarioInfo.id, belAlbumScenarioInfo);
				}
			} else {
				// In this mode only scenarios the player has records for are listed. They must
				// match the type and be linked to the character according to
				// MasterData.IsExistAlbum.
				foreach (KeyValuePair<int,PlayerAlbumScenarioInfo> playerScenarioEntry in PlayerDataGetter.GetPlayerScenarioInfoDictionary()) {

					BELAlbumScenarioInfo belAlbumScenarioInfo = new BELAlbumScenarioInfo ();
					
					PlayerAlbumScenarioInfo playerAlbumScenarioInfo = playerScenarioEntry.Value;

					MAlbumScenario mAlbumScenario = MasterData.GetMAlbumScenariol (playerAlbumScenarioInfo.m_album_scenario_id);

					if (mAlbumScenario.type != (int)albumType) {
						continue;
					}

					if(!MasterData.IsExistAlbum(character, playerAlbumScenarioInfo.m_album_scenario_id)){
						continue;
					}

					// The first record of a scenario creates its entry; a later one with a new
					// detail id only appends that id, and one with a known detail id changes
					// nothing.
					BELAlbumScenarioInfo tempBelAlbumScenarioInfo = belAlbumScenarioInfoListByCharac.ContainsKey (playerAlbumScenarioInfo.m_album_scenario_id) ? belAlbumScenarioInfoListByCharac [playerAlbumScenarioInfo.m_album_scenario_id] : null;

					if (tempBelAlbumScenarioInfo != null && !tempBelAlbumScenarioInfo.hasReadAlbumDetailIdList.Contains (playerAlbumScenarioInfo.m_album_scenario_detail_id)) {
						belAlbumScenarioInfoListByCharac [playerAlbumScenarioInfo.m_album_scenario_id].hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);
						continue;
					} else if (tempBelAlbumScenarioInfo == null) {

					belAlbumScenarioInfo.id = mAlbumScenario.id;
					belAlbumScenarioInfo.image_resource_name = mAlbumScenario.image_resource_name;
					belAlbumScenarioInfo.title = mAlbumScenario.title;
					belAlbumScenarioInfo.type = mAlbumScenario.type;
					
					belAlbumScenarioInfo.isOpened = true;
					belAlbumScenarioInfo.get_at = playerAlbumScenarioInfo.get_at;
					belAlbumScenarioInfo.m_character_id = playerAlbumScenarioInfo.m_character_id;
					belAlbumScenarioInfo.m_album_scenario_detail_id = playerAlbumScenarioInfo.m_album_scenario_detail_id;
					belAlbumScenarioInfo.m_album_scenario_id = playerAlbumScenarioInfo.m_album_scenario_id;
					
					belAlbumScenarioInfo.hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);
					belAlbumScenarioInfo.characterName = GetAlbumCharacterName (playerAlbumScenarioInfo.m_album_scenario_id);


					belAlbumScenarioInfoListByCharac.Add (belAlbumScenarioInfo.id, belAlbumScenarioInfo);
					
			
				}
			}
			}

			// Returns the dictionary's values in its enumeration order.
			return ConvertToList (belAlbumScenarioInfoListByCharac);
		}

		/// <summary>
		/// Maps scenario id to master scenario for every album-character row of the character.
		/// Dictionary.Add throws if two rows link the same character to the same scenario.
		/// </summary>
		static Dictionary<int,MAlbumScenario> GetAlbumScenarioByCharacter (int character)
		{

			Dictionary<int,MAlbumScenario> albumScenarioByCharacter = new Dictionary<int, MAlbumScenario> ();
			//根据角色查询所有该角色下的故事
			Hashtable albumCharacterHashtable = MasterData.albumCharacterHb;
			foreach (DictionaryEntry albumCharcterEntry in albumCharacterHashtable) {
				MAlbumCharacter mAlbumCharacter = albumCharcterEntry.Value as MAlbumCharacter;
			
				if (mAlbumCharacter.m_character_id != character) {
					continue;
				}

				albumScenarioByCharacter.Add (mAlbumCharacter.m_album_scenario_id, MasterData.GetMAlbumScenariol (mAlbumCharacter.m_album_scenario_id));

			}			

			return albumScenarioByCharacter;

		}

		/// <summary>
		/// Each name is added with a leading space, so the result starts with a space when any
		/// character is linked; for characters A and B it is " A B". With no linked characters it
		/// is the empty string.
		/// </summary>
		static string GetAlbumCharacterName (int m_album_scenario_id)
		{
			
			string characterName = string.Empty;
			
			List<MAlbumCharacter> mAlbumCharacters = MasterData.GetAlbumCharacter (m_album_scenario_id);
			
			foreach (MAlbumCharacter m in mAlbumCharacters) {
				
				characterName += (" " + MasterData.GetMcharacter (m.m_character_id).name);
			}

			return characterName;

		}

		/// <summary>
		/// Walks scenarios in the order given by GetAlbumScenarioSort and collects entries keyed by
		/// scenario id. With includeLock, scenarios the player has no record for are still listed,
		/// as locked entries.
		/// </summary>
		public static List<BELAlbumScenarioInfo> GetAlbumScenarioAll (AlbumType albumType, bool includeLock = true)
		{
			Dictionary<int,MAlbumScenario> albumScenarioSort = GetAlbumScenarioSort ();
			Dictionary<int,BELAlbumScenarioInfo> belAlbumScenarioInfoListSort = new Dictionary<int, BELAlbumScenarioInfo> ();

			if (includeLock) {
			foreach (KeyValuePair<int,MAlbumScenario> albumCharcterEntry in albumScenarioSort) {

					MAlbumScenario mAblumScenario = albumCharcterEntry.Value;

				// A master lookup that returned null is skipped.
				if (mAblumScenario == null) {
					continue;
				}
				
				if ((int)albumType != mAblumScenario.type) {
					continue;
				}
				
				BELAlbumScenarioInfo belAlbumScenarioInfo = new BELAlbumScenarioInfo ();
		
				belAlbumScenarioInfo.id = mAblumScenario.id;
				belAlbumScenarioInfo.image_resource_name = mAblumScenario.image_resource_name;
				belAlbumScenarioInfo.title = mAblumScenario.title;
				belAlbumScenarioInfo.type = mAblumScenario.type;

				// With no player records at all, every scenario of the type is added locked at
				// once.
				if (PlayerDataGetter.GetPlayerScenarioInfoDictionary().Count != 0) {
									
					foreach (KeyValuePair<int,PlayerAlbumScenarioInfo> playerScenarioEntry in PlayerDataGetter.GetPlayerScenarioInfoDictionary()) {
					
						PlayerAlbumScenarioInfo playerAlbumScenarioInfo = playerScenarioEntry.Value;
					
						//从playerScenarioEntry中查询mAlbumScenarioEntry.id = player
						if (playerAlbumScenarioInfo.m_album_scenario_id == mAblumScenario.id) {	
						
							// When the entry already exists and the detail id is new, it is
							// updated in place from this record and marked opened. When it does
							// not exist yet, the local entry is filled, marked opened and added.
							BELAlbumScenarioInfo tempBelAlbumScenarioInfo = belAlbumScenarioInfoListSort.ContainsKey (mAblumScenario.id) ? belAlbumScenarioInfoListSort [mAblumScenario.id] : null;
						
							//插入不同的欢迎任务细节关系表id -- 即hasRead的可以不同
							if (tempBelAlbumScenarioInfo != null && !tempBelAlbumScenarioInfo.hasReadAlbumDetailIdList.Contains (playerAlbumScenarioInfo.m_album_scenario_detail_id)) {
								
								belAlbumScenarioInfoListSort [mAblumScenario.id].hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);
								belAlbumScenarioInfoListSort [mAblumScenario.id].isOpened = true;
								belAlbumScenarioInfoListSort [mAblumScenario.id].get_at = playerAlbumScenarioInfo.get_at;
								belAlbumScenarioInfoListSort [mAblumScenario.id].m_character_id = playerAlbumScenarioInfo.m_character_id;
								belAlbumScenarioInfoListSort [mAblumScenario.id].m_album_scenario_detail_id = playerAlbumScenarioInfo.m_album_scenario_detail_id;
								belAlbumScenarioInfoListSort [mAblumScenario.id].m_album_scenario_id = playerAlbumScenarioInfo.m_album_scenario_id;
								
								belAlbumScenarioInfoListSort [mAblumScenario.id].hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);
								belAlbumScenarioInfoListSort [mAblumScenario.id].characterName = GetAlbumCharacterName (playerAlbumScenarioInfo.m_album_scenario_id);
							} else if (tempBelAlbumScenarioInfo == null) {
								
								belAlbumScenarioInfo.isOpened = true;
								belAlbumScenarioInfo.get_at = playerAlbumScenarioInfo.get_at;
								belAlbumScenarioInfo.m_character_id = playerAlbumScenarioInfo.m_character_id;
								belAlbumScenarioInfo.m_album_scenario_detail_id = playerAlbumScenarioInfo.m_album_scenario_detail_id;
								belAlbumScenarioInfo.m_album_scenario_id = playerAlbumScenarioInfo.m_album_scenario_id;
								
								belAlbumScenarioInfo.hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);
								
								belAlbumScenarioInfo.characterName = GetAlbumCharacterName (playerAlbumScenarioInfo.m_album_scenario_id);
								
								belAlbumScenarioInfoListSort.Add (belAlbumScenarioInfo.id, belAlbumScenarioInfo);
							}			
							
							
						} else if (!belAlbumScenarioInfoListSort.ContainsKey (belAlbumScenarioInfo.id)) {
							belAlbumScenarioInfoListSort.Add (belAlbumScenarioInfo.id, belAlbumScenarioInfo);
						} 
			
					}
				} else {
					belAlbumScenarioInfoListSort.Add (belAlbumScenarioInfo.id, belAlbumScenarioInfo);
				}
			}
			} else {

				// Without includeLock only scenarios with a player record are listed. A null
				// master or a different type is skipped; the first record builds the entry and
				// later records only append new detail ids.
				foreach (KeyValuePair<int,PlayerAlbumScenarioInfo> playerScenarioEntry in PlayerDataGetter.GetPlayerScenarioInfoDictionary()) {
					
					PlayerAlbumScenarioInfo playerAlbumScenarioInfo = playerScenarioEntry.Value;
					
					MAlbumScenario mAlbumScenario = MasterData.GetMAlbumScenariol (playerAlbumScenarioInfo.m_album_scenario_id);
					
					if (mAlbumScenario == null || mAlbumScenario.type != (int)albumType) {
						continue;
					}
					
					BELAlbumScenarioInfo tempBelAlbumScenarioInfo = belAlbumScenarioInfoListSort.ContainsKey (mAlbumScenario.id) ? belAlbumScenarioInfoListSort [mAlbumScenario.id] : null;
					
					//插入不同的欢迎任务细节关系表id -- 即hasRead的可以不同
					if (tempBelAlbumScenarioInfo != null && !tempBelAlbumScenarioInfo.hasReadAlbumDetailIdList.Contains (playerAlbumScenarioInfo.m_album_scenario_detail_id)) {
						
						belAlbumScenarioInfoListSort [mAlbumScenario.id].hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);
					} else if (tempBelAlbumScenarioInfo == null) {

					BELAlbumScenarioInfo bel = new BELAlbumScenarioInfo();

					bel.id = mAlbumScenario.id;
					bel.image_resource_name = mAlbumScenario.image_resource_name;
					bel.title = mAlbumScenario.title;
					bel.type = mAlbumScenario.type;

					bel.isOpened = true;
						bel.get_at = playerAlbumScenarioInfo.get_at;
						bel.m_character_id = playerAlbumScenarioInfo.m_character_id;
						bel.m_album_scenario_detail_id = playerAlbumScenarioInfo.m_album_scenario_detail_id;
						bel.m_album_scenario_id = playerAlbumScenarioInfo.m_album_scenario_id;
						
						bel.characterName = GetAlbumCharacterName (playerAlbumScenarioInfo.m_album_scenario_id);
						
					bel.hasReadAlbumDetailIdList.Add (playerAlbumScenarioInfo.m_album_scenario_detail_id);

						belAlbumScenarioInfoListSort.Add (bel.id, bel);

					}	
				}
			}



			return ConvertToList (belAlbumScenarioInfoListSort);
		}

		/*
		 * 根据故事获取角色
		 * 进行排序
		 */
		static Dictionary<int,MAlbumScenario> GetAlbumScenarioSort ()
		{
			
			Dictionary<int,MAlbumScenario> albumScenarioList = new Dictionary<int, MAlbumScenario> ();
			
			List<MAlbumCharacter> albumCharacterList = new List<MAlbumCharacter> ();
			
			Hashtable albumCharacterHb = MasterData.albumCharacterHb;
			
			foreach (DictionaryEntry albumCharcterEntry in albumCharacterHb) {
				
				// Copies the Hashtable rows into a list so they can be put in order.
				MAlbumCharacter mAlbumCharacter = albumCharcterEntry.Value as MAlbumCharacter;
				albumCharacterList.Add (mAlbumCharacter);
			}
			//从小到大进行排序
			for (int i = 0; i < albumCharacterList.Count; i++) {
				for (int j = i + 1; j < albumCharacterList.Count; j++) {
					// Exchange sort by m_character_id, then by m_album_scenario_id, ascending;
					// after pass i the smallest remaining row sits at index i. It takes quadratic
					// time in the number of rows.
					if (albumCharacterList [j].m_character_id < albumCharacterList [i].m_character_id) {
						MAlbumCharacter temp = albumCharacterList [j];
						albumCharacterList [j] = albumCharacterList [i];
						albumCharacterList [i] = temp;
					} else if (albumCharacterList [j].m_character_id == albumCharacterList [i].m_character_id && albumCharacterList [j].m_album_scenario_id < albumCharacterList [i].m_album_scenario_id) {
						MAlbumCharacter temp = albumCharacterList [j];
						albumCharacterList [j] = albumCharacterList [i];
						albumCharacterList [i] = temp;
					}
				}
			}
			
			foreach (MAlbumCharacter mAlbumCharacter in albumCharacterList) {
				
				// Only the first occurrence of a scenario is kept, so a scenario linked to several
				// characters is placed by its lowest character id. Example: rows (character 2,
				// scenario 9), (1, 9), (1, 4) sort to (1, 4), (1, 9), (2, 9) and give scenarios 4
				// then 9.
				if (!albumScenarioList.ContainsKey (mAlbumCharacter.m_album_scenario_id)) {
					albumScenarioList.Add (mAlbumCharacter.m_album_scenario_id, MasterData.GetMAlbumScenariol (mAlbumCharacter.m_album_scenario_id));
				}

			}
			
			return albumScenarioList;		
		}
	
		public static List<BELAlbumScenarioInfo> GetAlbumScenarioByType (AlbumType type, int character, bool includeLock = true)
		{
			
			List<BELAlbumScenarioInfo> belAlbumScenarioInfoListByCharac = null;

			// A character of 0 selects the all-characters version; both versions already filter by
			// type.
			if (character == 0) {
				belAlbumScenarioInfoListByCharac = GetAlbumScenarioAll (type, includeLock);
			} else {
				belAlbumScenarioInfoListByCharac = GetAlbumScenario (type, character, includeLock);
			}

			
			return belAlbumScenarioInfoListByCharac;	
		}
	
		static List<BELAlbumScenarioInfo> ConvertToList (Dictionary<int,BELAlbumScenarioInfo> albumScenarioDictionary)
		{
			
			List<BELAlbumScenarioInfo> belAlbumScenarioInfoList = new List<BELAlbumScenarioInfo> ();
			
			// A null dictionary gives an empty list rather than null.
			if (albumScenarioDictionary == null) {
				return belAlbumScenarioInfoList;
			}
			
			foreach (KeyValuePair<int,BELAlbumScenarioInfo> kvp in albumScenarioDictionary) {		
				belAlbumScenarioInfoList.Add (kvp.Value);			
			}
			
			return belAlbumScenarioInfoList;
		}
		
		/*
		 * 获取bgm详细信息
		 */
		public static List<BELAlbumMusicInfo> GetBELAlbumMusicInfo (int character)
		{
			
			List<BELAlbumMusicInfo> belAlbumMusicInfoList = new List<BELAlbumMusicInfo> ();
		
		 
			// Only the music linked to this character is listed.
			Dictionary<int,MAlbumMusic> mMusics = MasterData.GetAlbumMusicByCharacter (character);

			//角色bgm
			foreach (KeyValuePair<int,MAlbumMusic> music in mMusics) {

				MAlbumMusic mm = music.Value;

				BELAlbumMusicInfo belAlbumMusicInfo = new BELAlbumMusicInfo ();
					
				belAlbumMusicInfo.id = mm.id;
				belAlbumMusicInfo.image_resource_name = mm.image_resource_name;
				belAlbumMusicInfo.music_resource_name = mm.music_resource_name;
				belAlbumMusicInfo.title = mm.title;
					
				foreach (KeyValuePair<int,PlayerAlbumMusic> playerMusicEntry in PlayerDataGetter.GetPlayerMusicDictionary()) {
					
					PlayerAlbumMusic playerAlbumMusic = playerMusicEntry.Value;
					
					// isOpened is set only when a player record has this music id, and then it
					// depends on MasterData.ExistAlbumMusic. The loop does not break, so the last
					// matching record decides; with no match, isOpened and characterName keep
					// their defaults.
					if (playerAlbumMusic.m_album_music_id == belAlbumMusicInfo.id) {
						belAlbumMusicInfo.isOpened = MasterData.ExistAlbumMusic (character, playerAlbumMusic.m_album_music_id);

						belAlbumMusicInfo.characterName = MasterData.GetMcharacter (character).name;
					}
						

				}
					
				belAlbumMusicInfoList.Add (belAlbumMusicInfo);
					
			}
			
			return belAlbumMusicInfoList;
		}	
	
		public static List<BELAlbumMusicInfo> GetBELAlbumMusicInfoAll ()
		{
			
			List<BELAlbumMusicInfo> belAlbumMusicInfoList = new List<BELAlbumMusicInfo> ();
			
			//角色bgm
			foreach (DictionaryEntry de in MasterData.musicHb) {
			
				MAlbumMusic mAlbumMusic = de.Value as MAlbumMusic;
			
				BELAlbumMusicInfo belAlbumMusicInfo = new BELAlbumMusicInfo ();
			
				belAlbumMusicInfo.id = mAlbumMusic.id;
				belAlbumMusicInfo.title = mAlbumMusic.title;
			
				belAlbumMusicInfo.image_resource_name = mAlbumMusic.image_resource_name;
				belAlbumMusicInfo.music_resource_name = mAlbumMusic.music_resource_name;

				foreach (KeyValuePair<int,PlayerAlbumMusic> playerMusicEntry in PlayerDataGetter.GetPlayerMusicDictionary()) {
				
					PlayerAlbumMusic playerAlbumMusic = playerMusicEntry.Value;
				
					// A track counts as opened only when the player has a record for it and the
					// name from GetAlbumMusicCharacterName is not blank after trimming.
					if (playerAlbumMusic.m_album_music_id == mAlbumMusic.id) {
						belAlbumMusicInfo.characterName = MasterData.GetAlbumMusicCharacterName (playerAlbumMusic.m_album_music_id);
						if (!string.IsNullOrEmpty (belAlbumMusicInfo.characterName.Trim ())) {
							belAlbumMusicInfo.isOpened = true;
						}
					}
					
				
				}
			
				belAlbumMusicInfoList.Add (belAlbumMusicInfo);
				
			}
		
		
			return belAlbumMusicInfoList;
		}

		/// <summary>
		/// Copies the master item's display fields; the BELItem is a new object built on each call.
		/// </summary>
		public static BELItem GetBELItem (int id)
		{

			BELItem belItem = new BELItem ();

			MItem mItem = MasterData.GetMItem (id);

			belItem.id = mItem.id;
			belItem.image_resource_name = mItem.image_resource_name;
			belItem.name = mItem.name;
			belItem.type = mItem.type;
			belItem.value = mItem.value;
			belItem.description = mItem.description;
			
			return belItem;
		}

		/// <summary>
		/// Builds a material view with the bonus scenario resolved and the rarity nested as its own
		/// BEL object through GetBELJacketMaterialRarity.
		/// </summary>
		public static BELJacketMaterial GetBELJacketMaterial (int id)
		{
	
			BELJacketMaterial belJacketMaterial = new BELJacketMaterial ();
			
			MJacketMaterial mJacketMaterial = MasterData.GetMJacketMaterial (id);
			
			belJacketMaterial.id = mJacketMaterial.id;
			belJacketMaterial.is_charge_material = mJacketMaterial.is_charge_material;
			belJacketMaterial.jacket_point = mJacketMaterial.jacket_point;
			belJacketMaterial.bonusScenario = MasterData.GetMScenario (mJacketMaterial.m_bonus_scenario_id);
			belJacketMaterial.jacketMaterialRarity = GetBELJacketMaterialRarity (mJacketMaterial.m_jacket_material_rarity_id);			
			belJacketMaterial.sell_price = mJacketMaterial.sell_price;
			belJacketMaterial.space = mJacketMaterial.space;
			belJacketMaterial.type = mJacketMaterial.type;
				
			
			return belJacketMaterial;
		}

		public static BELJacketMaterialRarity GetBELJacketMaterialRarity (int id)
		{

			BELJacketMaterialRarity belJacketMaterialRarity = new BELJacketMaterialRarity ();

			MJacketMaterialRarity mJacketMaterialRarity = MasterData.GetMJacketMaterialRarity (id);

			belJacketMaterialRarity.id = mJacketMaterialRarity.id;
			belJacketMaterialRarity.image_resource_name = mJacketMaterialRarity.image_resource_name;
			belJacketMaterialRarity.rarity_num = mJacketMaterialRarity.rarity_num;

			return belJacketMaterialRarity;

		}

		/// <summary>
		/// Builds one entry per detail row of the player's current login bonus, in the order the
		/// master list returns them.
		/// </summary>
		public static List<BELLoginBonusInfo> GetLoginBonusInfo ()
		{

			List<BELLoginBonusInfo> belLoginBonusList = new List<BELLoginBonusInfo> ();

			PlayerLoginBonusInfo playerLoginBonusInfo = PlayerDataGetter.GetPlayerLoginBonusInfo ();

			List<MLoginBonusDetail> mLoginBonusDetailList = MasterData.GetMLoginBonusDetailByID (playerLoginBonusInfo.m_login_bonus_id);

			foreach (MLoginBonusDetail mLoginBonusDetail in mLoginBonusDetailList) {

				BELLoginBonusInfo belLoginBonus = new BELLoginBonusInfo ();

				MReward mReward = MasterData.GetReward (mLoginBonusDetail.m_reward_id);
				
				// The reward and its detail are both looked up by the detail row's m_reward_id.
				MRewardDetail mRewardDetail = MasterData.GetRewardDetai (mLoginBonusDetail.m_reward_id);

				belLoginBonus.id = mLoginBonusDetail.id;
				belLoginBonus.reward_id = mReward.id;
				belLoginBonus.login_num = mLoginBonusDetail.login_num;
				belLoginBonus.rewardDetail = mRewardDetail;
				belLoginBonus.reward_sourcename = mReward.image_resource_name;
				belLoginBonus.reward_message = mLoginBonusDetail.reward_message;
				belLoginBonus.reward_title = mLoginBonusDetail.reward_title;
				belLoginBonus.reward_name = mReward.name;
				belLoginBonus.reward_description = mReward.description;
				belLoginBonusList.Add (belLoginBonus);
			}

			return belLoginBonusList;
		}

		/**
		 * 根据物品类型进行查询；
		 * 
		 **/
		public static PlayerItem GetPlayerItemByType (int type)
		{

			// Returns the first record, in enumeration order, of the given type with a count above
			// 0, or null if there is none.
			Dictionary<int,PlayerItem> playerItemList = PlayerDataGetter.GetPlayerItemDictionary ();

			foreach (KeyValuePair<int,PlayerItem> playerItem in playerItemList) {

				PlayerItem item = playerItem.Value;
				if (item.item_type == type && item.num > 0) {
					return item;	
				}
			}


			return null;

		}
	
		/// <summary>
		/// Same selection as GetCurrentBELPlayerCharacterGroup but on raw groups from the passed
		/// dictionary; returns null when no group has the player's current group id.
		/// </summary>
		public static PlayerCharacterGroup GetCurrentPlayerCharacterGroup (Dictionary<int,PlayerCharacterGroup> playerCharacterGroupList)
		{

			foreach (KeyValuePair<int,PlayerCharacterGroup> playerCharacterGroupEntry in playerCharacterGroupList) {
				if (playerCharacterGroupEntry.Value.id == PlayerDataGetter.GetPlayer().current_player_character_group_id) {
					return playerCharacterGroupEntry.Value;
				}
			}
			
			return null;
			
		}

		public static PlayerEnding GetCharacterGroupEnding (int id)
		{

			// Returns the first ending whose player_character_group_id equals id, or null when the
			// dictionary is null or nothing matches.
			Dictionary<int,PlayerEnding> playerEndingList = PlayerDataGetter.GetPlayerEndingDictionary ();

			if (playerEndingList != null) {
				foreach (KeyValuePair<int,PlayerEnding> playerEndingEntry in playerEndingList) {

					PlayerEnding playerEnding = playerEndingEntry.Value;
				
				
					if (playerEnding.player_character_group_id == id) {
						return playerEnding;
					}
				}
			}


			return null;

			
		}

	}
}
