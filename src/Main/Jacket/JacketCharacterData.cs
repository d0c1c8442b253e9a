/*
 * Static helpers for jacket screens working on a two-character group. They map left or right to
 * entries of playerCharacterList by checking whether entry 0 matches left_m_character_id. They
 * compare edited data with the original to toggle the save and reset buttons, and they look up
 * image resource names in master data. Only IsChange changes anything, namely the buttons passed
 * to it.
 */
using UnityEngine.UI;
using Game.Common.Api.Model;
using System.Collections.Generic;
using Game.Util;
using Game.Common.MasterEntities;
using Game.Common;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Jacket
{
	public class JacketCharacterData
	{
		public JacketCharacterData()
		{
		}

		/// <summary>
		/// Needs at least two entries in playerCharacterList. If entry 0 is the left character,
		/// isLeft true returns entry 0 and false returns entry 1; otherwise the mapping is
		/// reversed. For example, with left id 7 and entry 0 id 9, isLeft true returns entry 1.
		/// </summary>
		public static BELPlayerCharacter GetPlayerCharacter(BELPlayerCharacterGroup currentCharacterGroup, bool isLeft = true)
		{
			BELPlayerCharacter playerCharacter = null;
			BELPlayerCharacter firstPlayerCharacter = currentCharacterGroup.playerCharacterList[0];
			if(firstPlayerCharacter.character.id == currentCharacterGroup.left_m_character_id)
			{
				if(!isLeft)
				{
					playerCharacter = currentCharacterGroup.playerCharacterList[1];
				}
				else if(isLeft)
				{
					playerCharacter = currentCharacterGroup.playerCharacterList[0];
				}
			}
			else
			{
				if(!isLeft)
				{
					playerCharacter = currentCharacterGroup.playerCharacterList[0];
				}
				else
				{
					playerCharacter = currentCharacterGroup.playerCharacterList[1];
				}
			}
			return playerCharacter;
		}


		public static bool FirstCharacterIsLeft(BELPlayerCharacterGroup currentCharacterGroup)
		{
			BELPlayerCharacter playerCharacter = currentCharacterGroup.playerCharacterList[0];
			if(playerCharacter.character.id == currentCharacterGroup.left_m_character_id)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// If ReflectUtils.isEqual finds both groups equal, both buttons are disabled and their
		/// disable children shown; otherwise both are enabled and their normal children shown.
		/// Returns true when something changed. Each button needs children with exactly the names
		/// searched here.
		/// </summary>
		public static bool IsChange(BELPlayerCharacterGroup originCurrentCharacterGroup, BELPlayerCharacterGroup currentCharacterGroup, Button saveBtn, Button resetBtn)
		{
			if(ReflectUtils.isEqual(originCurrentCharacterGroup, currentCharacterGroup))
			{
				saveBtn.GetComponent<Button>().enabled = false;
				saveBtn.transform.Find("save").gameObject.SetActive(false);
				saveBtn.transform.Find("Savedisable").gameObject.SetActive(true);
				resetBtn.GetComponent<Button>().enabled = false;
				resetBtn.transform.Find("Reset").gameObject.SetActive(false);
				resetBtn.transform.Find("Resetdisable").gameObject.SetActive(true);
				return false;
			}
			else
			{
				saveBtn.GetComponent<Button>().enabled = true;
				saveBtn.transform.Find("save").gameObject.SetActive(true);
				saveBtn.transform.Find("Savedisable").gameObject.SetActive(false);
				resetBtn.GetComponent<Button>().enabled = true;
				resetBtn.transform.Find("Reset").gameObject.SetActive(true);
				resetBtn.transform.Find("Resetdisable").gameObject.SetActive(false);
				return true;
			}
		}


		/// <summary>
		/// Same button handling, comparing a single event character instead of a group.
		/// </summary>
		public static bool IsChange(BELEventPlayerCharacter originPlayerCharacter, BELEventPlayerCharacter currentPlayerCharacter, Button saveBtn, Button resetBtn)
		{
			if(ReflectUtils.isEqual(originPlayerCharacter, currentPlayerCharacter))
			{
				saveBtn.GetComponent<Button>().enabled = false;
				saveBtn.transform.Find("save").gameObject.SetActive(false);
				saveBtn.transform.Find("Savedisable").gameObject.SetActive(true);
				resetBtn.GetComponent<Button>().enabled = false;
				resetBtn.transform.Find("Reset").gameObject.SetActive(false);
				resetBtn.transform.Find("Resetdisable").gameObject.SetActive(true);
				return false;
			}
			else
			{
				saveBtn.GetComponent<Button>().enabled = true;
				saveBtn.transform.Find("save").gameObject.SetActive(true);
				saveBtn.transform.Find("Savedisable").gameObject.SetActive(false);
				resetBtn.GetComponent<Button>().enabled = true;
				resetBtn.transform.Find("Reset").gameObject.SetActive(true);
				resetBtn.transform.Find("Resetdisable").gameObject.SetActive(false);
				return true;
			}
		}


		public static int PackageSpace()
		{
			return BELLocalPlayerData.GetPackageSpace();
		}


		/// <summary>
		/// The right id is derived by subtraction; for example, group 30 with left 12 gives 18.
		/// </summary>
		public static int GetRightCharacterId(int m_character_group_id, int left_character_id)
		{
			return m_character_group_id - left_character_id;
		}


		/// <summary>
		/// Compares the left character, from GetPlayerCharacter's default, with
		/// before_m_character_id.
		/// </summary>
		public static bool IsLeftTop(BELPlayerCharacterGroup currentCharacterGroup)
		{
			BELPlayerCharacter firstCharacter = JacketCharacterData.GetPlayerCharacter(currentCharacterGroup);
			return firstCharacter.character.id == currentCharacterGroup.before_m_character_id;
		}


		/// <summary>
		/// With a group, returns the master image name of the first character whose body, face or
		/// make serial equals serialNum, or null if none matches. Without a group it ignores
		/// serialNum and uses eventCharacter.
		/// </summary>
		public static string GetEquipmentResourceName(int serialNum, BELPlayerCharacterGroup currentCharacterGroup = null, BELEventPlayerCharacter eventCharacter = null)
		{
			if(currentCharacterGroup != null)
			{
				foreach(var item in currentCharacterGroup.playerCharacterList)
				{
					if(item.bodySerialNum == serialNum || item.faceSerialNum == serialNum || item.makeSerialNum == serialNum)
					{
						return GlobalData.MasterData.GetMcharacter(item.character.id).image_resource_name;
					}
				}
			}
			else
			{
				return GlobalData.MasterData.GetMEventCharacter(eventCharacter.eventCharacter.id).image_resource_name;
			}
			return null;
		}


		/// <summary>
		/// Only the first image's material decides. If it is restricted to this character, the
		/// first image is used; if unrestricted with one image, that image; if unrestricted with
		/// several, the one whose m_character_id matches. A restriction to another character, no
		/// match, or an empty list yields string.Empty.
		/// </summary>
		public static string GetImageName(int character, List<MJacketMaterialImage> jacketImages)
		{
			string imageName = string.Empty;
			MJacketMaterial jacketMaterial = null;
			if(jacketImages.Count > 0)
			{
				jacketMaterial = GlobalData.MasterData.GetMJacketMaterial(jacketImages[0].m_jacket_material_id);
				if(jacketMaterial.only_m_character_id != 0 && character == jacketMaterial.only_m_character_id)
				{
					imageName = jacketImages[0].image_resource_name;
				}
				else if(jacketMaterial.only_m_character_id == 0 && jacketImages.Count == 1)
				{
					imageName = jacketImages[0].image_resource_name;
				}
				else if(jacketMaterial.only_m_character_id == 0)
				{
					foreach(var item in jacketImages)
					{
						if(item.m_character_id == character)
						{
							imageName = item.image_resource_name;
							break;
						}
					}
				}
			}
			return imageName;
		}
	}
}
