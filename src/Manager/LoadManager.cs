/*
 * Fills the static master tables in MasterData from CSV data. GetCsvDataHb maps one table name to
 * the MasterData field it replaces and passes the name and an optional cached reader to
 * MasterCSVProcessor. LoadMasterCSVData calls it once for each of the 44 table names in a fixed
 * sequence. Two more methods read JSON text assets from Resources with LitJson: one initialises
 * PlayerData from a sign-in response, and the other returns an event scenario response.
 */
using Csv;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Sound;
using Game.Util;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
namespace Game.Manager
{
	public class LoadManager
	{
		private static Dictionary<string, int> jo;
		/// <summary>
		/// The string passed to MasterCSVProcessor always equals the case label, so a table loads
		/// only when the caller's name matches that label character for character. cachedCsvReader
		/// is handed to the processor unchanged.
		/// </summary>
		public static void GetCsvDataHb(string csvFileName, CachedCsvReader cachedCsvReader = null)
		{
			string text = csvFileName;
			// Case order here has no effect; the load sequence is set by LoadMasterCSVData.
			switch (text)
			{
			case "m_character":
				// Each case assigns a new value to its MasterData field, replacing whatever an
				// earlier load of the same table stored there.
				MasterData.characterHb = MasterCSVProcessor.GetMasterDataHb("m_character", cachedCsvReader);
				return;
			case "m_character_group":
				MasterData.characterGroupHb = MasterCSVProcessor.GetMasterDataHb("m_character_group", cachedCsvReader);
				return;
			case "m_item_shop":
				MasterData.itemShopHb = MasterCSVProcessor.GetMasterDataHb("m_item_shop", cachedCsvReader);
				return;
			// The key m_error_messgae is spelled the same way in the case label, the processor
			// call and LoadMasterCSVData. Changing one spelling without the others leaves
			// errorMessageHb unloaded.
			case "m_error_messgae":
				MasterData.errorMessageHb = MasterCSVProcessor.GetMasterDataHb("m_error_messgae", cachedCsvReader);
				return;
			case "m_item":
				MasterData.itemHb = MasterCSVProcessor.GetMasterDataHb("m_item", cachedCsvReader);
				return;
			case "m_jacket_material_image":
				MasterData.jacketMaterialImageHb = MasterCSVProcessor.GetMasterDataHb("m_jacket_material_image", cachedCsvReader);
				return;
			case "m_jacket_material_rarity":
				MasterData.jacketMaterialRarityHb = MasterCSVProcessor.GetMasterDataHb("m_jacket_material_rarity", cachedCsvReader);
				return;
			case "m_jacket_material":
				MasterData.jacketMaterialHb = MasterCSVProcessor.GetMasterDataHb("m_jacket_material", cachedCsvReader);
				return;
			case "m_album_music":
				// The table key and the field name differ here: m_album_music is stored in
				// MasterData.musicHb.
				MasterData.musicHb = MasterCSVProcessor.GetMasterDataHb("m_album_music", cachedCsvReader);
				return;
			case "m_parameter":
				MasterData.parameterHb = MasterCSVProcessor.GetMasterDataHb("m_parameter", cachedCsvReader);
				return;
			case "m_player_name":
				MasterData.playerNameHb = MasterCSVProcessor.GetMasterDataHb("m_player_name", cachedCsvReader);
				return;
			case "m_reward":
				MasterData.rewardHb = MasterCSVProcessor.GetMasterDataHb("m_reward", cachedCsvReader);
				return;
			case "m_reward_detail":
				MasterData.rewardDetailHb = MasterCSVProcessor.GetMasterDataHb("m_reward_detail", cachedCsvReader);
				return;
			case "m_reward_deck":
				MasterData.rewardDeckHb = MasterCSVProcessor.GetMasterDataHb("m_reward_deck", cachedCsvReader);
				return;
			case "m_chapter_group":
				MasterData.chapterGroupHb = MasterCSVProcessor.GetMasterDataHb("m_chapter_group", cachedCsvReader);
				return;
			case "m_chapter":
				MasterData.chapterHb = MasterCSVProcessor.GetMasterDataHb("m_chapter", cachedCsvReader);
				return;
			case "m_check_point_key_material":
				MasterData.checkPointKeyMaterialHb = MasterCSVProcessor.GetMasterDataHb("m_check_point_key_material", cachedCsvReader);
				return;
			case "m_check_point":
				MasterData.checkPointHb = MasterCSVProcessor.GetMasterDataHb("m_check_point", cachedCsvReader);
				return;
			case "m_scenario_choice_detail":
				MasterData.scenarioChoiceDetailHb = MasterCSVProcessor.GetMasterDataHb("m_scenario_choice_detail", cachedCsvReader);
				return;
			case "m_scenario_choice":
				MasterData.scenarioChoiceHb = MasterCSVProcessor.GetMasterDataHb("m_scenario_choice", cachedCsvReader);
				return;
			case "m_scenario":
				MasterData.scenarioHb = MasterCSVProcessor.GetMasterDataHb("m_scenario", cachedCsvReader);
				return;
			case "m_album_character":
				MasterData.albumCharacterHb = MasterCSVProcessor.GetMasterDataHb("m_album_character", cachedCsvReader);
				return;
			case "m_album_music_character":
				// This field is named albumMusicCharacter, without the Hb suffix that the other
				// fields carry.
				MasterData.albumMusicCharacter = MasterCSVProcessor.GetMasterDataHb("m_album_music_character", cachedCsvReader);
				return;
			case "m_album_scenario_detail":
				MasterData.albumScenarioDetailHb = MasterCSVProcessor.GetMasterDataHb("m_album_scenario_detail", cachedCsvReader);
				return;
			case "m_album_scenario":
				MasterData.albumScenarioHb = MasterCSVProcessor.GetMasterDataHb("m_album_scenario", cachedCsvReader);
				return;
			case "m_cg_detail":
				MasterData.cgDetailHb = MasterCSVProcessor.GetMasterDataHb("m_cg_detail", cachedCsvReader);
				return;
			case "m_cg":
				MasterData.cgHb = MasterCSVProcessor.GetMasterDataHb("m_cg", cachedCsvReader);
				return;
			case "m_ending":
				MasterData.endingHb = MasterCSVProcessor.GetMasterDataHb("m_ending", cachedCsvReader);
				return;
			case "m_login_bonus":
				MasterData.loginBonusHb = MasterCSVProcessor.GetMasterDataHb("m_login_bonus", cachedCsvReader);
				return;
			case "m_login_bonus_detail":
				MasterData.loginBonusDetailHb = MasterCSVProcessor.GetMasterDataHb("m_login_bonus_detail", cachedCsvReader);
				return;
			case "m_product":
				MasterData.productHb = MasterCSVProcessor.GetMasterDataHb("m_product", cachedCsvReader);
				return;
			case "m_gacha_deck":
				MasterData.gachaDeckHb = MasterCSVProcessor.GetMasterDataHb("m_gacha_deck", cachedCsvReader);
				return;
			case "m_ng_word_client":
				MasterData.ngWordClientHb = MasterCSVProcessor.GetMasterDataHb("m_ng_word_client", cachedCsvReader);
				return;
			case "m_sound":
				// SoundParser.Parse runs right after soundHb is assigned, and again on every
				// reload of m_sound.
				MasterData.soundHb = MasterCSVProcessor.GetMasterDataHb("m_sound", cachedCsvReader);
				SoundParser.Parse();
				return;
			case "m_ending_condition":
				MasterData.endingConditionHb = MasterCSVProcessor.GetMasterDataHb("m_ending_condition", cachedCsvReader);
				return;
			case "m_loading_description":
				MasterData.loadingDescriptionHb = MasterCSVProcessor.GetMasterDataHb("m_loading_description", cachedCsvReader);
				return;
			case "m_live_result_description":
				MasterData.liveResultDescriptionHb = MasterCSVProcessor.GetMasterDataHb("m_live_result_description", cachedCsvReader);
				return;
			case "m_face_favor":
				MasterData.faceFavorHb = MasterCSVProcessor.GetMasterDataHb("m_face_favor", cachedCsvReader);
				return;
			case "m_event":
				// Stored in eventsHb, in the plural, unlike the key m_event.
				MasterData.eventsHb = MasterCSVProcessor.GetMasterDataHb("m_event", cachedCsvReader);
				return;
			case "m_event_chapter":
				MasterData.eventChapterHb = MasterCSVProcessor.GetMasterDataHb("m_event_chapter", cachedCsvReader);
				return;
			case "m_event_character":
				MasterData.eventCharacterHb = MasterCSVProcessor.GetMasterDataHb("m_event_character", cachedCsvReader);
				return;
			case "m_event_character_entry":
				MasterData.eventCharacterEntryHb = MasterCSVProcessor.GetMasterDataHb("m_event_character_entry", cachedCsvReader);
				return;
			case "m_ending_chapter":
				MasterData.endingChapterHb = MasterCSVProcessor.GetMasterDataHb("m_ending_chapter", cachedCsvReader);
				return;
			case "m_event_ending":
				MasterData.eventEndingHb = MasterCSVProcessor.GetMasterDataHb("m_event_ending", cachedCsvReader);
				return;
			// Unknown names return without any error, so a caller passing an unmatched key leaves
			// its table unloaded and gets no report.
			default:
				return;
			}
		}
		public static void LoadMasterCSVData()
		{
			// There is one call per switch case, 44 in all, each with a null cachedCsvReader. A
			// new table needs both a case in GetCsvDataHb and a call here to be loaded by this
			// method.
			LoadManager.GetCsvDataHb("m_character", null);
			LoadManager.GetCsvDataHb("m_character_group", null);
			LoadManager.GetCsvDataHb("m_item_shop", null);
			LoadManager.GetCsvDataHb("m_item", null);
			LoadManager.GetCsvDataHb("m_error_messgae", null);
			LoadManager.GetCsvDataHb("m_jacket_material_image", null);
			LoadManager.GetCsvDataHb("m_jacket_material", null);
			LoadManager.GetCsvDataHb("m_jacket_material_rarity", null);
			LoadManager.GetCsvDataHb("m_album_music", null);
			LoadManager.GetCsvDataHb("m_parameter", null);
			LoadManager.GetCsvDataHb("m_player_name", null);
			LoadManager.GetCsvDataHb("m_reward", null);
			LoadManager.GetCsvDataHb("m_reward_deck", null);
			LoadManager.GetCsvDataHb("m_reward_detail", null);
			LoadManager.GetCsvDataHb("m_chapter_group", null);
			LoadManager.GetCsvDataHb("m_chapter", null);
			LoadManager.GetCsvDataHb("m_check_point_key_material", null);
			LoadManager.GetCsvDataHb("m_check_point", null);
			LoadManager.GetCsvDataHb("m_scenario_choice_detail", null);
			LoadManager.GetCsvDataHb("m_scenario_choice", null);
			LoadManager.GetCsvDataHb("m_scenario", null);
			LoadManager.GetCsvDataHb("m_album_character", null);
			LoadManager.GetCsvDataHb("m_album_music_character", null);
			LoadManager.GetCsvDataHb("m_album_scenario", null);
			LoadManager.GetCsvDataHb("m_album_scenario_detail", null);
			LoadManager.GetCsvDataHb("m_cg", null);
			LoadManager.GetCsvDataHb("m_cg_detail", null);
			LoadManager.GetCsvDataHb("m_ending", null);
			LoadManager.GetCsvDataHb("m_login_bonus", null);
			LoadManager.GetCsvDataHb("m_login_bonus_detail", null);
			LoadManager.GetCsvDataHb("m_product", null);
			LoadManager.GetCsvDataHb("m_gacha_deck", null);
			LoadManager.GetCsvDataHb("m_ng_word_client", null);
			// m_sound comes after the 33 tables above it, so SoundParser.Parse runs at this point,
			// before this method loads the remaining ten tables.
			LoadManager.GetCsvDataHb("m_sound", null);
			LoadManager.GetCsvDataHb("m_ending_condition", null);
			LoadManager.GetCsvDataHb("m_loading_description", null);
			LoadManager.GetCsvDataHb("m_live_result_description", null);
			LoadManager.GetCsvDataHb("m_face_favor", null);
			LoadManager.GetCsvDataHb("m_event", null);
			LoadManager.GetCsvDataHb("m_event_chapter", null);
			LoadManager.GetCsvDataHb("m_event_character", null);
			LoadManager.GetCsvDataHb("m_event_character_entry", null);
			LoadManager.GetCsvDataHb("m_ending_chapter", null);
			LoadManager.GetCsvDataHb("m_event_ending", null);
		}
		public static void LoadSinginPlayerData()
		{
			// Resources.Load returns the text asset stored as player_signin_response, and ToString
			// yields its text. If no such resource exists, Load returns null and this line throws
			// a NullReferenceException.
			string text = Resources.Load("player_signin_response").ToString();
			// LitJson maps JSON keys onto PlayerSignInResponse members by name, and
			// PlayerData.Init then receives the whole response.
			PlayerSignInResponse playerSignInResponse = JsonMapper.ToObject<PlayerSignInResponse>(text);
			PlayerData.Init(playerSignInResponse);
		}
		public static BELResponse LoadLocalJson()
		{
			// Same pattern as LoadSinginPlayerData, but it reads
			// Json/event_scenario_start_response and returns the parsed BELResponse to the caller
			// instead of storing it.
			string text = Resources.Load("Json/event_scenario_start_response").ToString();
			return JsonMapper.ToObject<BELResponse>(text);
		}
	}
}
