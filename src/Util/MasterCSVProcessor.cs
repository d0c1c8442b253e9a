/*
 * Turns master-data CSV tables into Hashtables of typed entity objects, with one parser per table.
 * GetMasterDataHb is the entry point. It takes a table name and an optional reader, and when no
 * reader is given it builds one over a text asset loaded with Resources. It then dispatches on the
 * name to a parser, disposes the reader and unloads any asset it loaded. Each parser reads records
 * forward with ReadNextRecord, fills a new entity per row from columns looked up by header name
 * (or, in a few parsers, by position), and adds it under its id, or under its error code for error
 * messages. No state is kept between calls, and the reader is disposed after one pass, so it
 * cannot be reused.
 */
using Game.Common.MasterEntities;
using Game.Util;

using System.Collections;
using System.IO;
using UnityEngine;

namespace Game.Util
{
    // マスターCSVデータを処理するクラス
    public class MasterCSVProcessor
    {
        /// <summary>
        /// Holds nothing to set up: every method of the class is static, so callers use them
        /// directly and never need an instance.
        /// </summary>
        public MasterCSVProcessor()
        {
        }

        /// <summary>
        /// Returns the parsed table for tableName, or the empty Hashtable created below when the
        /// name matches no case. The reader passed in and a reader built here are both disposed
        /// before the normal return, so a caller must not touch csv afterwards. An exception from a
        /// parser, such as a bad number or a duplicate key, propagates out of the switch and skips
        /// both the Dispose and the UnloadAsset calls.
        /// </summary>
        public static Hashtable GetMasterDataHb(string tableName, Csv.CachedCsvReader csv)
        {
            // This starting value is also the result for an unknown table name, because the switch
            // below has no default branch that would replace it.
            Hashtable masterHb = new Hashtable();
            // 一番上はカラム名
            // ファイルがないfileのオブジェクトはnullぽ
            Object resourceObject = null;
            // Only when no reader is supplied is the table read from a text asset. Otherwise
            // resourceObject stays null, and that later decides whether UnloadAsset runs.
            if (null == csv)
            {
                //精錬用にResorcesフォルダにマスターデータCSVを保持しておく
                resourceObject = Resources.Load("masterCsv/" + tableName);
                // Starts empty so that, if loading fails, the reader below still receives a string
                // rather than null.
                string text = string.Empty;
                try
                {
                    // For a text asset, ToString yields its full CSV text. A missing asset leaves
                    // resourceObject null, so this call throws and control jumps to the catch.
                    text = resourceObject.ToString();
                }
                catch (System.NullReferenceException exception)
                {
                    // The missing file is only logged. Execution goes on with the empty text, so
                    // the caller gets whatever the parser makes of an empty input instead of an
                    // exception.
                    UnityEngine.Debug.LogError("file " + tableName + " not found!" + exception.Message);
                }
                // The second argument is the header flag, matching the rule above that the top row
                // holds column names. The by-name lookups in the parsers depend on the first row
                // being read as names rather than as data.
                csv = new Csv.CachedCsvReader(new StringReader(text), true);
            }
		    // Dispatch compares the whole table-name string with ordinary case-sensitive equality,
		    // so a name must match a case label character for character to reach its parser.
		    switch (tableName)
		    {
			    // Both reward tables come back keyed by their own row ids. A detail's link to its
			    // reward lives in a field, not in the key.
			    case "m_reward":
				    masterHb = GetRewardHb(csv);
				    break;
			    case "m_reward_detail":
				    masterHb = GetRewardDetailHb(csv);
				    break;
			    case "m_character":
				    masterHb = GetCharacter(csv);
				    break;
			    case "m_character_group":
				    masterHb = GetCharacterGroup(csv);
				    break;
                // This table is the only one returned keyed by error_code strings instead of
                // integer ids, so lookups into it use the code text.
                case "m_error_messgae":
                    masterHb = GetErrorMessage(csv);
                    break;
			    case "m_item_shop":
				    masterHb = GetItemShop(csv);
				    break;
			    case "m_item":
				    masterHb = GetItem(csv);
				    break;
			    case "m_jacket_material_image":
				    masterHb = GetJacketMaterialImage(csv);
				    break;
			    case "m_jacket_material":
				    masterHb = GetJacketMaterial(csv);
				    break;
			    case "m_jacket_material_rarity":
				    masterHb = GetJacketMaterialRarity(csv);
				    break;
			    // m_album_music is parsed by GetMusic, whose name leaves out the album part of the
			    // table name.
			    case "m_album_music":
				    masterHb = GetMusic(csv);
				    break;
			    case "m_parameter":
				    masterHb = GetParameter(csv);
				    break;
			    case "m_player_name":
				    masterHb = GetPlayerName(csv);
				    break;
			    case "m_album_character":
				    masterHb = GetAlbumCharacter(csv);
				    break;
			    case "m_album_scenario":
				    masterHb = GetAlbumScenario(csv);
				    break;
			    case "m_album_scenario_detail":
				    masterHb = GetAlbumScenarioDetail(csv);
				    break;
			    case "m_album_music_character":
				    masterHb = GetAlbumMusicCharacter(csv);
				    break;
			    case "m_scenario":
				    masterHb = GetScenario(csv);
				    break;
			    case "m_cg":
				    masterHb = GetCG(csv);
				    break;
			    case "m_cg_detail":
				    masterHb = GetCGDetail(csv);
				    break;
			    case "m_ending":
				    masterHb = GetEnding(csv);
				    break;
			    case "m_login_bonus":
				    masterHb = GetLoginBonus(csv);
				    break;
			    case "m_login_bonus_detail":
				    masterHb = GetLoginBonusDetail(csv);
				    break;
			    case "m_product":
				    masterHb = GetProduct(csv);
				    break;
			    case "m_chapter_group":
				    masterHb = GetChapterGroupHb(csv);
				    break;
			    case "m_chapter":
				    masterHb = GetChapterHb(csv);
				    break;
			    case "m_gacha_deck":
				    masterHb = GetGachaDeck(csv);
				    break;
			    case "m_ng_word_client":
				    masterHb = GetNgWordClient(csv);
				    break;
			    case "m_sound":
                    masterHb = GetSound(csv);
                    break;
			    // m_ending_condition goes to GetCondition, a private parser that can only be
			    // reached through this switch.
			    case "m_ending_condition":
				    masterHb = GetCondition(csv);
				    break;
			    case "m_loading_description":
				    masterHb = GetLoadingDescription(csv);
				    break;
			    case "m_live_result_description":
				    masterHb = GetLiveResultDescription(csv);
				    break;
			    case "m_face_favor":
				    masterHb = GetFaceFavor(csv);
				    break;
			    case "m_event":
				    masterHb = GetEvents(csv);
				    break;
			    case "m_event_chapter":
				    masterHb = GetEventChapter(csv);
				    break;
			    case "m_event_character":
				    masterHb = GetEventCharacter(csv);
				    break;
			    case "m_event_character_entry":
				    masterHb = GetEventCharacterEntry(csv);
				    break;
			    case "m_event_check_point":
				    masterHb = GetEventCheckPoint(csv);
				    break;
			    case "m_event_check_point_material":
				    masterHb = GetEventCheckPointMaterial(csv);
				    break;
			    case "m_ending_chapter":
				    masterHb = GetEndingChapter(csv);
				    break;
			    // GetEventEnding is private as well, so this case is its only path in the class.
			    case "m_event_ending":
				    masterHb = GetEventEnding(csv);
				    break;
		    };
            // Disposal happens here for supplied and self-built readers alike, so ownership of csv
            // passes to this method on every call that gets this far.
            csv.Dispose();
            // Only an asset loaded above is released. With a supplied reader, resourceObject is
            // still null and the unload is skipped.
            if (null != resourceObject)
            {
                Resources.UnloadAsset(resourceObject);
            }
		    return masterHb;
        }

        /// <summary>
        /// Builds reward entities keyed by id. The Enum_Reward member names, turned to text by
        /// ToString, serve as the header names. A column renamed in the CSV must therefore be
        /// renamed in the enum too, or the lookup no longer finds it. id and num_for_show go
        /// through int.Parse, which throws FormatException on a blank or non-numeric cell and
        /// aborts the whole table.
        /// </summary>
        public static Hashtable GetRewardHb(Csv.CachedCsvReader csv)
		{
			Hashtable hb = new Hashtable();
			while (csv.ReadNextRecord())
			{
				MReward reward = new MReward();
				reward.id = int.Parse(csv[Enum_Reward.id.ToString()]);
				reward.name = csv[Enum_Reward.name.ToString()];
                reward.description = csv[Enum_Reward.description.ToString()];
				reward.image_resource_name = csv[Enum_Reward.image_resource_name.ToString()];
				reward.num_for_show = int.Parse(csv[Enum_Reward.num_for_show.ToString()]);
				// The (object) cast just boxes the int, as the other parsers do implicitly.
				// Lookups must use an int key, such as hb[3]; a boxed long 3 or the string "3" is
				// not equal to it. Hashtable.Add throws ArgumentException if an id repeats.
				hb.Add((object) reward.id, reward);
			}
			return hb;
		}

		/// <summary>
		/// Each detail row names its reward in m_reward_id, but the table is keyed by the detail's
		/// own id. Collecting all details of one reward therefore means scanning the values. Every
		/// numeric column is required, because int.Parse has no fallback for a blank cell.
		/// </summary>
		public static Hashtable GetRewardDetailHb(Csv.CachedCsvReader csv)
		{
			Hashtable hb = new Hashtable();
			while (csv.ReadNextRecord())
			{
				MRewardDetail rewardDetail = new MRewardDetail();
				rewardDetail.id = int.Parse(csv[Enum_RewardDetail.id.ToString()]);
				rewardDetail.m_item_id = int.Parse(csv[Enum_RewardDetail.m_item_id.ToString()]);
				rewardDetail.m_jacket_material_id = int.Parse(csv[Enum_RewardDetail.m_jacket_material_id.ToString()]);
				rewardDetail.m_reward_id = int.Parse(csv[Enum_RewardDetail.m_reward_id.ToString()]);
                rewardDetail.num = int.Parse(csv[Enum_RewardDetail.num.ToString()]);
                rewardDetail.reward_index = int.Parse(csv[Enum_RewardDetail.reward_index.ToString()]);
				hb.Add((object) rewardDetail.id, rewardDetail);
			}
			return hb;
		}

        /// <summary>
        /// Character entities keyed by id. The three jacket-material ids and y_offset must be
        /// integers in every row; y_offset may be negative, since int.Parse accepts a leading
        /// minus, as in "-12". name, profile, voice and image_resource_name are stored exactly as
        /// read.
        /// </summary>
        public static Hashtable GetCharacter(Csv.CachedCsvReader csv)
        {
            Hashtable character = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MCharacter data = new MCharacter();
                data.id = int.Parse(csv[Enum_Character.id.ToString()]);
                data.face_m_jacket_material_id = int.Parse(csv[Enum_Character.face_m_jacket_material_id.ToString()]);
                data.image_resource_name = csv[Enum_Character.image_resource_name.ToString()];
                data.body_m_jacket_material_id = int.Parse(csv[Enum_Character.body_m_jacket_material_id.ToString()]);
                data.making_m_jacket_material_id = int.Parse(csv[Enum_Character.making_m_jacket_material_id.ToString()]);
                data.name = csv[Enum_Character.name.ToString()];
                data.profile = csv[Enum_Character.profile.ToString()];
                data.voice = csv[Enum_Character.voice.ToString()];
                data.y_offset = int.Parse(csv[Enum_Character.y_offset.ToString()]);
                character.Add(data.id, data);
            }
            return character;
        }

        /// <summary>
        /// Keyed by error_code rather than id, so lookups use the exact code text, compared with
        /// case-sensitive string equality. Two rows with the same code make Add throw even if their
        /// ids differ. id is still parsed, so it must be numeric as well.
        /// </summary>
        public static Hashtable GetErrorMessage(Csv.CachedCsvReader csv)
        {
            Hashtable m_errorMessage = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MErrorMessage data = new MErrorMessage();
                data.id = int.Parse(csv[Enum_ErrorMessage.id.ToString()]);
                data.error_code = csv[Enum_ErrorMessage.error_code.ToString()];
                data.error_message = csv[Enum_ErrorMessage.error_message.ToString()];
                data.error_title = csv[Enum_ErrorMessage.error_title.ToString()];
                m_errorMessage.Add(data.error_code, data);
            }
            return m_errorMessage;
        }

        /// <summary>
        /// Shop entries keyed by id. start_at and end_at are kept as raw strings and not parsed
        /// here, so a malformed date does not stop the table from loading. Every other numeric
        /// column, including add_num and price, must hold an integer.
        /// </summary>
        public static Hashtable GetItemShop(Csv.CachedCsvReader csv)
        {
            Hashtable itemShop = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MItemShop data = new MItemShop();
                data.id = int.Parse(csv[Enum_ItemShop.id.ToString()]);
                data.category= int.Parse(csv[Enum_ItemShop.category.ToString()]);
                data.description= csv[Enum_ItemShop.description.ToString()];
                data.m_item_id= int.Parse(csv[Enum_ItemShop.m_item_id.ToString()]);
                data.m_jacket_material_id= int.Parse(csv[Enum_ItemShop.m_jacket_material_id.ToString()]);
                data.name= csv[Enum_ItemShop.name.ToString()];
                data.price= int.Parse(csv[Enum_ItemShop.price.ToString()]);
                data.add_num = int.Parse(csv[Enum_ItemShop.add_num.ToString()]);
                data.spend_code= csv[Enum_ItemShop.spend_code.ToString()];
                data.start_at = csv[Enum_ItemShop.start_at.ToString()];
                data.end_at= csv[Enum_ItemShop.end_at.ToString()];
                // Only the integer 1 counts as shown: "1" gives true, while "0" or "2" gives
                // false. A blank cell throws in int.Parse.
                data.is_show_shop = int.Parse(csv[Enum_ItemShop.is_show_shop.ToString()]) == 1 ? true : false;
                itemShop.Add(data.id, data);
            }
            return itemShop;
        }

        /// <summary>
        /// Item entities keyed by id. type stays text, and value is the only floating-point column.
        /// </summary>
        public static Hashtable GetItem(Csv.CachedCsvReader csv)
        {
            Hashtable item = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MItem data = new MItem();
                data.id= int.Parse(csv[Enum_Item.id.ToString()]);
                data.image_resource_name= csv[Enum_Item.image_resource_name.ToString()];
                data.name= csv[Enum_Item.name.ToString()];
                data.description= csv[Enum_Item.description.ToString()];
                data.type= csv[Enum_Item.type.ToString()];
                // float.Parse follows the current culture. "1.5" reads as 1.5 where the dot is the
                // decimal separator, but it fails or misreads where the comma is.
                data.value= float.Parse(csv[Enum_Item.value.ToString()]);
                item.Add(data.id, data);
            }
            return item;
        }

        /// <summary>
        /// Links a character and a jacket material to an image name. The key is the row's own id,
        /// so finding the image for a given character and material pair requires scanning the
        /// values.
        /// </summary>
        public static Hashtable GetJacketMaterialImage(Csv.CachedCsvReader csv)
        {
            Hashtable jacketMaterialImage = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MJacketMaterialImage data = new MJacketMaterialImage();
                data.id = int.Parse(csv[Enum_JacketMaterialImage.id.ToString()]);
                data.image_resource_name = csv[Enum_JacketMaterialImage.image_resource_name.ToString()];
                data.m_character_id = int.Parse(csv[Enum_JacketMaterialImage.m_character_id.ToString()]);
                data.m_jacket_material_id = int.Parse(csv[Enum_JacketMaterialImage.m_jacket_material_id.ToString()]);
                jacketMaterialImage.Add(data.id, data);
            }
            return jacketMaterialImage;
        }

        /// <summary>
        /// Rarity rows keyed by id. rarity_num must be an integer in every row.
        /// </summary>
        public static Hashtable GetJacketMaterialRarity(Csv.CachedCsvReader csv)
        {
            Hashtable jacketMaterialRarity = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MJacketMaterialRarity data = new MJacketMaterialRarity();
                data.id= int.Parse(csv[Enum_JacketMaterialRarity.id.ToString()]);
                data.image_resource_name= csv[Enum_JacketMaterialRarity.image_resource_name.ToString()];
                data.rarity_num = int.Parse(csv[Enum_JacketMaterialRarity.rarity_num.ToString()]);
                jacketMaterialRarity.Add(data.id, data);
            }
            return jacketMaterialRarity;
        }

        /// <summary>
        /// Jacket material entities keyed by id, from eleven columns, of which all but title and
        /// image_resource_name are parsed as integers. is_charge_material stays an int instead of
        /// becoming a bool, so readers compare it with a number. only_m_character_id and
        /// m_bonus_scenario_id need a number in every row, because here int.Parse is used rather
        /// than the blank-tolerant GetDefaultIntValue.
        /// </summary>
        public static Hashtable GetJacketMaterial(Csv.CachedCsvReader csv)
        {
            Hashtable jacketMaterial = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MJacketMaterial data = new MJacketMaterial();
                data.id= int.Parse(csv[Enum_JacketMaterial.id.ToString()]);
                data.type= int.Parse(csv[Enum_JacketMaterial.type.ToString()]);
                data.is_charge_material = int.Parse(csv[Enum_JacketMaterial.is_charge_material.ToString()]);
                data.title= csv[Enum_JacketMaterial.title.ToString()];
                data.jacket_point = int.Parse(csv[Enum_JacketMaterial.jacket_point.ToString()]);
                data.m_bonus_scenario_id = int.Parse(csv[Enum_JacketMaterial.m_bonus_scenario_id.ToString()]);
                data.m_jacket_material_rarity_id = int.Parse(csv[Enum_JacketMaterial.m_jacket_material_rarity_id.ToString()]);
                data.sell_price= int.Parse(csv[Enum_JacketMaterial.sell_price.ToString()]);
                data.space= int.Parse(csv[Enum_JacketMaterial.space.ToString()]);
                data.only_m_character_id= int.Parse(csv[Enum_JacketMaterial.only_m_character_id.ToString()]);
                data.image_resource_name= csv[Enum_JacketMaterial.image_resource_name.ToString()];
                jacketMaterial.Add(data.id, data);
            }
            return jacketMaterial;
        }

        /// <summary>
        /// Parses the m_album_music table into album music entities keyed by id.
        /// m_character_group_id is a required integer.
        /// </summary>
        public static Hashtable GetMusic(Csv.CachedCsvReader csv)
        {
            Hashtable albumMusic = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MAlbumMusic data = new MAlbumMusic();
                data.id = int.Parse(csv[Enum_AlbumMusic.id.ToString()]);
                data.image_resource_name = csv[Enum_AlbumMusic.image_resource_name.ToString()];
                data.music_resource_name = csv[Enum_AlbumMusic.music_resource_name.ToString()];
                data.title = csv[Enum_AlbumMusic.title.ToString()];
                data.m_character_group_id = int.Parse(csv[Enum_AlbumMusic.m_character_group_id.ToString()]);
                albumMusic.Add(data.id, data);
            }
            return albumMusic;
        }

        /// <summary>
        /// Parameter entities keyed by id, not by code, so finding a parameter by its code requires
        /// scanning the values. value is stored as text whatever it holds, and no conversion
        /// happens here.
        /// </summary>
        public static Hashtable GetParameter(Csv.CachedCsvReader csv)
        {
            Hashtable parameter = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MParameter data = new MParameter();
                data.id = int.Parse(csv[Enum_Parameter.id.ToString()]);
                data.code = csv[Enum_Parameter.code.ToString()];
                data.description = csv[Enum_Parameter.description.ToString()];
                data.value = csv[Enum_Parameter.value.ToString()];
                parameter.Add(data.id, data);
            }
            return parameter;
        }

        /// <summary>
        /// Player-name rows keyed by id, with type as a required integer.
        /// </summary>
        public static Hashtable GetPlayerName(Csv.CachedCsvReader csv)
        {
            Hashtable playerName = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MPlayerName data = new MPlayerName();
                data.id= int.Parse(csv[Enum_PlayerName.id.ToString()]);
                data.name= csv[Enum_PlayerName.name.ToString()];
                data.type= int.Parse(csv[Enum_PlayerName.type.ToString()]);
                playerName.Add(data.id, data);
            }
            return playerName;
        }

        /// <summary>
        /// Character-group entities keyed by id. Every field but description is found by header
        /// name.
        /// </summary>
        public static Hashtable GetCharacterGroup(Csv.CachedCsvReader csv)
        {
            Hashtable characterGroup = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MCharacterGroup data = new MCharacterGroup();
                data.id= int.Parse(csv[Enum_CharacterGroup.id.ToString()]);
                data.background_m_jacket_material_id= int.Parse(csv[Enum_CharacterGroup.background_m_jacket_material_id.ToString()]);
                // description is read by position 1 rather than by header name, so it depends on
                // column order. Moving the second CSV column changes what lands here even if all
                // header names still match.
                data.description= csv[1];
                data.effect_m_jacket_material_id= int.Parse(csv[Enum_CharacterGroup.effect_m_jacket_material_id.ToString()]);
                data.logo_m_jacket_material_id= int.Parse(csv[Enum_CharacterGroup.logo_m_jacket_material_id.ToString()]);
                characterGroup.Add(data.id, data);
            }
            return characterGroup;
        }

        /// <summary>
        /// Deck rows tying a reward to a chapter with an appearance value. All four columns are
        /// required integers. No case in GetMasterDataHb dispatches here, so it runs only when
        /// called directly.
        /// </summary>
        public static Hashtable GetRewardDeck(Csv.CachedCsvReader csv)
        {
            Hashtable rewardDeck = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MRewardDeck data = new MRewardDeck();
                data.id = int.Parse(csv[Enum_RewardDeck.id.ToString()]);
                data.appearance = int.Parse(csv[Enum_RewardDeck.appearance.ToString()]);
                data.m_chapter_id = int.Parse(csv[Enum_RewardDeck.m_chapter_id.ToString()]);
                data.m_reward_id = int.Parse(csv[Enum_RewardDeck.m_reward_id.ToString()]);
                rewardDeck.Add(data.id, data);
            }
            return rewardDeck;
        }

        /// <summary>
        /// Chapter-group entities keyed by id. No case in this file looks up chapter_group_index,
        /// so it orders nothing here.
        /// </summary>
        public static Hashtable GetChapterGroupHb(Csv.CachedCsvReader csv)
        {
            Hashtable chapterGroup = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MChapterGroup data = new MChapterGroup();
                data.id= int.Parse(csv[Enum_ChapterGroup.id.ToString()]);
                data.chapter_group_index= int.Parse(csv[Enum_ChapterGroup.chapter_group_index.ToString()]);
                data.description= csv[Enum_ChapterGroup.description.ToString()];
                // Only the exact text "0" gives false. Any other text, even "00" or "2", gives
                // true, because the cell is compared as a string and never parsed.
                data.is_last_chapter_group= csv[Enum_ChapterGroup.is_last_chapter_group.ToString()] == "0" ? false : true;
                data.m_character_group_id= int.Parse(csv[Enum_ChapterGroup.m_character_group_id.ToString()]);
                data.title= csv[Enum_ChapterGroup.title.ToString()];
                chapterGroup.Add(data.id, data);
            }
            return chapterGroup;
        }

        /// <summary>
        /// Chapter entities keyed by id, with the same string-compare flag rule as the chapter
        /// groups. The check point is optional, unlike the other numeric columns.
        /// </summary>
        public static Hashtable GetChapterHb(Csv.CachedCsvReader csv)
        {
            Hashtable chapter = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MChapter data = new MChapter();
                data.id = int.Parse(csv[Enum_Chapter.id.ToString()]);
                data.image_resource_name = csv[Enum_Chapter.image_resource_name.ToString()];
                data.chapter_index = int.Parse(csv[Enum_Chapter.chapter_index.ToString()]);
                data.description = csv[Enum_Chapter.description.ToString()];
                // As with is_last_chapter_group, only the text "0" counts as false.
                data.is_last_chapter = csv[Enum_Chapter.is_last_chapter.ToString()] == "0" ? false : true;
                data.m_chapter_group_id = int.Parse(csv[Enum_Chapter.m_chapter_group_id.ToString()]);
                data.m_character_group_id = int.Parse(csv[Enum_Chapter.m_character_group_id.ToString()]);
                data.title = csv[Enum_Chapter.title.ToString()];
                // A blank m_check_point_id is skipped instead of parsed, so the field keeps the
                // value MChapter starts with. A non-blank cell must be an integer.
                if (!string.IsNullOrEmpty(csv[Enum_Chapter.m_check_point_id.ToString()]))
                {
                    data.m_check_point_id = int.Parse(csv[Enum_Chapter.m_check_point_id.ToString()]);
                }
                chapter.Add(data.id, data);
            }
            return chapter;
        }

        /// <summary>
        /// Rows linking a check point to a jacket material with an up_favor_point amount; all four
        /// are required integers. GetMasterDataHb has no case for this parser.
        /// </summary>
        public static Hashtable GetCheckPointKeyMaterialHb(Csv.CachedCsvReader csv)
        {
            Hashtable checkPointMaterial = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MCheckPointKeyMaterial data = new MCheckPointKeyMaterial();
                data.id = int.Parse(csv[Enum_CheckPointKeyMaterial.id.ToString()]);
                data.m_check_point_id = int.Parse(csv[Enum_CheckPointKeyMaterial.m_check_point_id.ToString()]);
                data.m_jacket_material_id = int.Parse(csv[Enum_CheckPointKeyMaterial.m_jacket_material_id.ToString()]);
                data.up_favor_point = int.Parse(csv[Enum_CheckPointKeyMaterial.up_favor_point.ToString()]);
                checkPointMaterial.Add(data.id, data);
            }
            return checkPointMaterial;
        }

        /// <summary>
        /// Check-point entities keyed by id. fan_num must be an integer, and the success and fail
        /// texts are stored as read. No case in the switch reaches this parser.
        /// </summary>
        public static Hashtable GetCheckPointHb(Csv.CachedCsvReader csv)
        {
            Hashtable checkPoint = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MCheckPoint data = new MCheckPoint();
                data.id = int.Parse(csv[Enum_CheckPoint.id.ToString()]);
                data.fan_num = int.Parse(csv[Enum_CheckPoint.fan_num.ToString()]);
                data.description_fail = csv[Enum_CheckPoint.description_fail.ToString()];
                data.description_success = csv[Enum_CheckPoint.description_success.ToString()];
                checkPoint.Add(data.id, data);

            }
            return checkPoint;
        }

        /// <summary>
        /// Choice-detail entities keyed by id. next_m_scenario_id is read with int.Parse here, so a
        /// blank cell throws, whereas the column of the same name in GetScenario becomes 0.
        /// </summary>
        public static Hashtable GetScenarioChoiceDetailHb(Csv.CachedCsvReader csv)
        {
            Hashtable scenarioChoiceDetail = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MScenarioChoiceDetail data = new MScenarioChoiceDetail();
                data.id = int.Parse(csv[Enum_ScenarioChoiceDetail.id.ToString()]);
                data.favor_point = int.Parse(csv[Enum_ScenarioChoiceDetail.favor_point.ToString()]);
                data.m_scenario_choice_id = int.Parse(csv[Enum_ScenarioChoiceDetail.m_scenario_choice_id.ToString()]);
                data.message = csv[Enum_ScenarioChoiceDetail.message.ToString()];
                data.next_m_scenario_id = int.Parse(csv[Enum_ScenarioChoiceDetail.next_m_scenario_id.ToString()]);
                data.m_character_id_favor_up = int.Parse(csv[Enum_ScenarioChoiceDetail.m_character_id_favor_up.ToString()]);
                scenarioChoiceDetail.Add(data.id, data);
            }
            return scenarioChoiceDetail;
        }

        /// <summary>
        /// Scenario-choice entities holding just an id and a description text.
        /// </summary>
        public static Hashtable GetScenarioChoiceHb(Csv.CachedCsvReader csv)
        {
            Hashtable scenarioChoice = new Hashtable();

            while (csv.ReadNextRecord())
            {

                MScenarioChoice data = new MScenarioChoice();
                data.id = int.Parse(csv[Enum_ScenarioChoice.id.ToString()]);
                data.description = csv[Enum_ScenarioChoice.description.ToString()];
                scenarioChoice.Add(data.id, data);
            }
            return scenarioChoice;
        }

		/// <summary>
		/// Most columns go through GetDefaultIntValue, so blank reference cells become 0 instead of
		/// throwing. Only id uses plain int.Parse and must be present. For example, a row with id
		/// "10" and an empty m_cg_id yields m_cg_id 0, and an empty or "0" is_last_scenario yields
		/// false.
		/// </summary>
		public static Hashtable GetScenario(Csv.CachedCsvReader csv)
		{
			Hashtable scenario = new Hashtable();
			while (csv.ReadNextRecord())
			{
				MScenario data = new MScenario();
				data.id = int.Parse(csv[Enum_Scenario.id.ToString()]);
				data.m_album_scenario_detail_id = GetDefaultIntValue(csv[Enum_Scenario.m_album_scenario_detail_id.ToString()]);
				data.m_cg_id = GetDefaultIntValue(csv[Enum_Scenario.m_cg_id.ToString()]);
				data.m_chapter_group_id = GetDefaultIntValue(csv[Enum_Scenario.m_chapter_group_id.ToString()]);
				data.m_chapter_id = GetDefaultIntValue(csv[Enum_Scenario.m_chapter_id.ToString()]);
				data.m_album_music_id = GetDefaultIntValue(csv[Enum_Scenario.m_album_music_id.ToString()]);
				data.m_scenario_choice_id = GetDefaultIntValue(csv[Enum_Scenario.m_scenario_choice_id.ToString()]);
				data.next_m_scenario_id = GetDefaultIntValue(csv[Enum_Scenario.next_m_scenario_id.ToString()]);
				data.scenario_index = GetDefaultIntValue(csv[Enum_Scenario.scenario_index.ToString()]);
				data.scenario_type = GetDefaultIntValue(csv[Enum_Scenario.scenario_type.ToString()]);
				// The two Utage file columns are kept as text, without checks.
				data.utage_file_path = csv[Enum_Scenario.utage_file_path.ToString()];
				data.utage_file_name = csv[Enum_Scenario.utage_file_name.ToString()];
				data.is_last_scenario = GetDefaultBoolValue(csv[Enum_Scenario.is_last_scenario.ToString()]);
				scenario.Add(data.id, data);
			}
			return scenario;
		}

		/// <summary>
		/// Album-character rows linking an album scenario to a character, with all three columns as
		/// required integers.
		/// </summary>
		public static Hashtable GetAlbumCharacter(Csv.CachedCsvReader csv)
        {
            Hashtable albumCharacter = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MAlbumCharacter data = new MAlbumCharacter();
                data.id = int.Parse(csv[Enum_AlbumCharacter.id.ToString()]);                
                data.m_album_scenario_id = int.Parse(csv[Enum_AlbumCharacter.m_album_scenario_id.ToString()]);
                data.m_character_id = int.Parse(csv[Enum_AlbumCharacter.m_character_id.ToString()]);
                albumCharacter.Add(data.id, data);
            }
            return albumCharacter;
        }

        /// <summary>
        /// Album-scenario entities keyed by id; type must be an integer.
        /// </summary>
        public static Hashtable GetAlbumScenario(Csv.CachedCsvReader csv)
        {
            Hashtable albumScenario = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MAlbumScenario data = new MAlbumScenario();
                data.id = int.Parse(csv[Enum_AlbumScenario.id.ToString()]);
                data.image_resource_name = csv[Enum_AlbumScenario.image_resource_name.ToString()];
                data.title = csv[Enum_AlbumScenario.title.ToString()];
                data.type = int.Parse(csv[Enum_AlbumScenario.type.ToString()]);
                albumScenario.Add(data.id, data);
            }
            return albumScenario;
        }

        /// <summary>
        /// Detail rows placing a scenario inside an album scenario. album_order is stored as read,
        /// and the table is not sorted by it.
        /// </summary>
        public static Hashtable GetAlbumScenarioDetail(Csv.CachedCsvReader csv)
        {
            Hashtable albumScenarioDetail = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MAlbumScenarioDetail data = new MAlbumScenarioDetail();
                data.id= int.Parse(csv[Enum_AlbumScenarioDetail.id.ToString()]);
                data.album_order = int.Parse(csv[Enum_AlbumScenarioDetail.album_order.ToString()]);
                data.m_album_scenario_id= int.Parse(csv[Enum_AlbumScenarioDetail.m_album_scenario_id.ToString()]);
                data.m_scenario_id= int.Parse(csv[Enum_AlbumScenarioDetail.m_scenario_id.ToString()]);
                albumScenarioDetail.Add(data.id, data);
            }
            return albumScenarioDetail;
        }

        /// <summary>
        /// CG entities keyed by id. m_character_id and type are required integers, and the image
        /// and voice names are text.
        /// </summary>
        public static Hashtable GetCG(Csv.CachedCsvReader csv)
        {
            Hashtable cg = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MCG data = new MCG();
                data.id = int.Parse(csv[Enum_CG.id.ToString()]);
                data.image_resource_name = csv[Enum_CG.image_resource_name.ToString()];
                data.m_character_id = int.Parse(csv[Enum_CG.m_character_id.ToString()]);
                data.title = csv[Enum_CG.title.ToString()];
                data.type = int.Parse(csv[Enum_CG.type.ToString()]);
                data.voice_resource_name = csv[Enum_CG.voice_resource_name.ToString()];
                cg.Add(data.id, data);
            }
            return cg;
        }

        /// <summary>
        /// Reads every column by position, not by header name. The CSV column order is therefore
        /// part of the contract here: reordering columns breaks this parser even if the headers are
        /// right.
        /// </summary>
        public static Hashtable GetCGDetail(Csv.CachedCsvReader csv)
        {
            Hashtable cgList = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MCGDetail data = new MCGDetail();
                // Positions used below: 0 is id, 1 is m_cg_id, 2 is order_num, 3 is
                // image_resource_name and 4 is lines. Columns 0 to 2 must be integers.
                data.id = int.Parse(csv[0]);
                data.image_resource_name = csv[3];
                data.lines = csv[4];
                data.m_cg_id = int.Parse(csv[1]);
                data.order_num = int.Parse(csv[2]);
                cgList.Add(data.id, data);
            }
            return cgList;
        }

        /// <summary>
        /// Ending entities keyed by id. m_character_id and result_type are required integers.
        /// </summary>
        public static Hashtable GetEnding(Csv.CachedCsvReader csv)
        {
            Hashtable ending = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MEnding data = new MEnding();
                data.id = int.Parse(csv[Enum_Ending.id.ToString()]);
                data.m_character_id = int.Parse(csv[Enum_Ending.m_character_id.ToString()]);
                data.result_type = int.Parse(csv[Enum_Ending.result_type.ToString()]);
                data.title = csv[Enum_Ending.title.ToString()];
                ending.Add(data.id, data);
            }
            return ending;
        }

        /// <summary>
        /// Login-bonus entities keyed by id, with start_at turned into a DateTime here, unlike the
        /// string dates of the shop and event tables.
        /// </summary>
        public static Hashtable GetLoginBonus(Csv.CachedCsvReader csv)
        {
            Hashtable loginBonus = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MLoginBonus data = new MLoginBonus();
                data.id = int.Parse(csv[Enum_LoginBonus.id.ToString()]);
                data.title = csv[Enum_LoginBonus.title.ToString()];
                // DateTime.Parse follows the current culture. A blank or unrecognised start_at
                // throws FormatException and stops the whole table.
                data.start_at = System.DateTime.Parse(csv[Enum_LoginBonus.start_at.ToString()]);
                loginBonus.Add(data.id, data);
            }
            return loginBonus;
        }

        /// <summary>
        /// Login-bonus detail entities keyed by id. Every numeric column is required, and
        /// reward_message and reward_title are text.
        /// </summary>
        public static Hashtable GetLoginBonusDetail(Csv.CachedCsvReader csv)
        {
            Hashtable loginBonusDetail = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MLoginBonusDetail data = new MLoginBonusDetail();
                // Parsed before the other fields, so a bad is_hidden cell throws first. Zero gives
                // false and any other integer gives true, so "2" is hidden here, whereas
                // is_show_shop treats 2 as false.
                bool is_hidden = int.Parse(csv[Enum_LoginBonusDetail.is_hidden.ToString()]) == 0 ? false : true;
                data.id = int.Parse(csv[Enum_LoginBonusDetail.id.ToString()]);
                data.login_num = int.Parse(csv[Enum_LoginBonusDetail.login_num.ToString()]);
                data.m_login_bonus_id = int.Parse(csv[Enum_LoginBonusDetail.m_login_bonus_id.ToString()]);
                data.m_reward_id = int.Parse(csv[Enum_LoginBonusDetail.m_reward_id.ToString()]);
                data.reward_level = int.Parse(csv[Enum_LoginBonusDetail.reward_level.ToString()]);
                data.reward_message= csv[Enum_LoginBonusDetail.reward_message.ToString()];
                data.reward_num = int.Parse(csv[Enum_LoginBonusDetail.reward_num.ToString()]);
                data.reward_title= csv[Enum_LoginBonusDetail.reward_title.ToString()];
                data.is_hidden = is_hidden;
                loginBonusDetail.Add(data.id, data);
            }
            return loginBonusDetail;
        }

        /// <summary>
        /// Product entities keyed by row id. platform_type is a field, not part of the key, so
        /// selecting one platform's products requires scanning the values. product_id stays a
        /// string, while coin, free_coin and jpy_amount are integers.
        /// </summary>
        public static Hashtable GetProduct(Csv.CachedCsvReader csv)
        {
            Hashtable product = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MProduct data = new MProduct();
                data.id = int.Parse(csv[Enum_Product.id.ToString()]);
                data.platform_type = int.Parse(csv[Enum_Product.platform_type.ToString()]);
                data.coin = int.Parse(csv[Enum_Product.coin.ToString()]);
                data.description = csv[Enum_Product.description.ToString()];
                data.jpy_amount = int.Parse(csv[Enum_Product.jpy_amount.ToString()]);
                data.name = csv[Enum_Product.name.ToString()];
                data.platform_name = csv[Enum_Product.platform_name.ToString()];
                data.product_id = csv[Enum_Product.product_id.ToString()];
                data.py_group_id = int.Parse(csv[Enum_Product.py_group_id.ToString()]);
                data.free_coin = int.Parse(csv[Enum_Product.free_coin.ToString()]);
                product.Add(data.id, data);
            }
            return product;
        }

        /// <summary>
        /// Gacha-deck entities keyed by id. only_for_m_character_id and appearance are required
        /// integers, with no blank fallback.
        /// </summary>
        public static Hashtable GetGachaDeck(Csv.CachedCsvReader csv)
        {
            Hashtable gachaDech = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MGachaDeck data = new MGachaDeck();
                data.id = int.Parse(csv[Enum_GachaDeck.id.ToString()]);
                data.m_gacha_id = int.Parse(csv[Enum_GachaDeck.m_gacha_id.ToString()]);
                data.only_for_m_character_id = int.Parse(csv[Enum_GachaDeck.only_for_m_character_id.ToString()]);
                data.m_reward_id = int.Parse(csv[Enum_GachaDeck.m_reward_id.ToString()]);
                data.appearance = int.Parse(csv[Enum_GachaDeck.appearance.ToString()]);
                gachaDech.Add(data.id, data);
            }
            return gachaDech;
        }

        /// <summary>
        /// Word entries keyed by id. word_text is stored as read, and no matching against input
        /// happens here.
        /// </summary>
        public static Hashtable GetNgWordClient(Csv.CachedCsvReader csv)
        {
            Hashtable ngWord = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MNgWordClient data = new MNgWordClient();
                data.id = int.Parse(csv[Enum_NgWordClient.id.ToString()]);
                data.word_text= csv[Enum_NgWordClient.word_text.ToString()];
                ngWord.Add(data.id, data);
            }
            return ngWord;
        }

        /// <summary>
        /// Sound entities read entirely by position, so the CSV column order must stay fixed.
        /// Positions: 0 id, 1 Name, 2 SoundName, 3 PlayModeSingle, 4 PlayModeMulti, 5
        /// DefaultVolume, 6 Layer, 7 TargetLayer, 8 VolumeReductionRate, 9 Loop. All but 1 and 2
        /// must be integers.
        /// </summary>
        public static Hashtable GetSound(Csv.CachedCsvReader csv)
        {
            Hashtable m_sound = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MSound data = new MSound();
                data.id = int.Parse(csv[0]);
                data.DefaultVolume = int.Parse(csv[5]);
                data.Layer = int.Parse(csv[6]);
                data.Name = csv[1];
                data.Loop = int.Parse(csv[9]);
                data.PlayModeMulti = int.Parse(csv[4]);
                data.PlayModeSingle = int.Parse(csv[3]);
                data.SoundName = csv[2];
                data.TargetLayer = int.Parse(csv[7]);
                data.VolumeReductionRate = int.Parse(csv[8]);
                m_sound.Add(data.id, data);
            }
            return m_sound;
        }

        /// <summary>
        /// Ending-condition thresholds keyed by id. Private, and reached only through the
        /// m_ending_condition case. All four columns are required integers.
        /// </summary>
        private static Hashtable GetCondition(Csv.CachedCsvReader csv)
        {
            Hashtable m_condition = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MEndingCondition data = new MEndingCondition();
                data.id = int.Parse(csv[Enum_EndingConditon.id.ToString()]);
                data.special_favor_point = int.Parse(csv[Enum_EndingConditon.special_favor_point.ToString()]);
                data.special_fan_num = int.Parse(csv[Enum_EndingConditon.special_fan_num.ToString()]);
                data.good_favor_point = int.Parse(csv[Enum_EndingConditon.good_favor_point.ToString()]);
                m_condition.Add(data.id, data);
            }
            return m_condition;
        }

        /// <summary>
        /// Loading descriptions keyed by id, each tied to a character by a required integer
        /// m_character_id.
        /// </summary>
        public static Hashtable GetLoadingDescription(Csv.CachedCsvReader csv)
        {
            Hashtable m_LoadingDescription = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MLoadingDescription data = new MLoadingDescription();
                data.id = int.Parse(csv[Enum_LoadingDescription.id.ToString()]);
                data.m_character_id = int.Parse(csv[Enum_LoadingDescription.m_character_id.ToString()]);
                data.description = csv[Enum_LoadingDescription.description.ToString()];
                data.image_resource_name = csv[Enum_LoadingDescription.image_resource_name.ToString()];
                m_LoadingDescription.Add(data.id, data);
            }
            return m_LoadingDescription;
        }

        /// <summary>
        /// Live-result descriptions keyed by id. The win flag follows the same equals-1 rule as
        /// is_show_shop.
        /// </summary>
        public static Hashtable GetLiveResultDescription(Csv.CachedCsvReader csv)
        {
            Hashtable m_LiveResultDescription = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MLiveResultDescription data = new MLiveResultDescription();
                data.id = int.Parse(csv[Enum_LiveResultDescription.id.ToString()]);
                // "1" is a win; "0", "2" or any other integer is not, and a blank cell throws.
                data.is_win = int.Parse(csv[Enum_LiveResultDescription.is_win.ToString()]) == 1 ? true : false;
                data.m_character_id = int.Parse(csv[Enum_LiveResultDescription.m_character_id.ToString()]);
                data.image_resource_name = csv[Enum_LiveResultDescription.image_resource_name.ToString()];
                data.description = csv[Enum_LiveResultDescription.description.ToString()];
                m_LiveResultDescription.Add(data.id, data);
            }
            return m_LiveResultDescription;
        }

        /// <summary>
        /// Face-favor rows keyed by id, linking a character and a favor_point to a jacket material.
        /// All three links are required integers.
        /// </summary>
        public static Hashtable GetFaceFavor(Csv.CachedCsvReader csv)
        {
            Hashtable m_FaceFavor = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MFaceFavor data = new MFaceFavor();
                data.id = int.Parse(csv[Enum_FaceFavor.id.ToString()]);
                data.m_character_id = int.Parse(csv[Enum_FaceFavor.m_character_id.ToString()]);
                data.favor_point = int.Parse(csv[Enum_FaceFavor.favor_point.ToString()]);
                data.m_jacket_material_id = int.Parse(csv[Enum_FaceFavor.m_jacket_material_id.ToString()]);
                data.description = csv[Enum_FaceFavor.description.ToString()];
                m_FaceFavor.Add(data.id, data);
            }
            return m_FaceFavor;
        }

        /// <summary>
        /// Event entities keyed by id. Apart from id, every column is kept as text, including
        /// start_at, end_at and the URLs, so none of them is validated while loading.
        /// </summary>
        public static Hashtable GetEvents(Csv.CachedCsvReader csv)
        {
            Hashtable eventsHb = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MEvents data = new MEvents();
                data.id = int.Parse(csv[Enum_Events.id.ToString()]);
                data.start_at = csv[Enum_Events.start_at.ToString()];
                data.end_at = csv[Enum_Events.end_at.ToString()];
                data.title = csv[Enum_Events.title.ToString()];
                data.description = csv[Enum_Events.description.ToString()];
                data.image_resource_name = csv[Enum_Events.image_resource_name.ToString()];
                data.unit_name = csv[Enum_Events.unit_name.ToString()];
                data.unit_url= csv[Enum_Events.unit_url.ToString()];
                data.reward_url = csv[Enum_Events.reward_url.ToString()];
                data.start_before_url = csv[Enum_Events.start_before_url.ToString()];
                data.start_after_url = csv[Enum_Events.start_after_url.ToString()];
                data.backgroud_image_resource_name = csv[Enum_Events.backgroud_image_resource_name.ToString()];
                eventsHb.Add(data.id, data);

            }
            return eventsHb;
        }

        /// <summary>
        /// Event check points keyed by id. point must be an integer, and the descriptions are text.
        /// </summary>
        public static Hashtable GetEventCheckPoint(Csv.CachedCsvReader csv)
        {
            Hashtable eventCheckPoint = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MEventCheckPoint data = new MEventCheckPoint();
                data.id = int.Parse(csv[Enum_EventCheckPoint.id.ToString()]);
                data.point = int.Parse(csv[Enum_EventCheckPoint.point.ToString()]);
                data.description_fail = csv[Enum_EventCheckPoint.description_fail.ToString()];
                data.description_success = csv[Enum_EventCheckPoint.description_success.ToString()];
                eventCheckPoint.Add(data.id, data);
            }
            return eventCheckPoint;
        }

        /// <summary>
        /// Rows linking an event check point to a jacket material, with all three columns as
        /// required integers.
        /// </summary>
        public static Hashtable GetEventCheckPointMaterial(Csv.CachedCsvReader csv)
        {
            Hashtable eventCheckPointMaterial = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MEventCheckPointMaterial data = new MEventCheckPointMaterial();
                data.id = int.Parse(csv[Enum_EventCheckPointMaterial.id.ToString()]);
                data.m_event_check_point_id = int.Parse(csv[Enum_EventCheckPointMaterial.m_event_check_point_id.ToString()]);
                data.m_jacket_material_id = int.Parse(csv[Enum_EventCheckPointMaterial.m_jacket_material_id.ToString()]);
                eventCheckPointMaterial.Add(data.id, data);
            }
            return eventCheckPointMaterial;
        }


        /// <summary>
        /// Event-character entities keyed by id. The six jacket-material ids must all be integers,
        /// and the name, sub_name, profile, voice and image fields are text.
        /// </summary>
        public static Hashtable GetEventCharacter(Csv.CachedCsvReader csv)
        {
            Hashtable eventCharacter = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MEventCharacter data = new MEventCharacter();

                data.id = int.Parse(csv[Enum_EventCharacter.id.ToString()]);
                data.name = csv[Enum_EventCharacter.name.ToString()];                
                data.sub_name= csv[Enum_EventCharacter.sub_name.ToString()];
                data.profile= csv[Enum_EventCharacter.profile.ToString()];
                data.voice= csv[Enum_EventCharacter.voice.ToString()];                
                data.image_resource_name= csv[Enum_EventCharacter.image_resource_name.ToString()];
                data.body_m_jacket_material_id= int.Parse(csv[Enum_EventCharacter.body_m_jacket_material_id.ToString()]);
                data.face_m_jacket_material_id= int.Parse(csv[Enum_EventCharacter.face_m_jacket_material_id.ToString()]);
                data.making_m_jacket_material_id= int.Parse(csv[Enum_EventCharacter.making_m_jacket_material_id.ToString()]);
                data.background_m_jacket_material_id = int.Parse(csv[Enum_EventCharacter.background_m_jacket_material_id.ToString()]);
                data.logo_m_jacket_material_id = int.Parse(csv[Enum_EventCharacter.logo_m_jacket_material_id.ToString()]);
                data.effect_m_jacket_material_id = int.Parse(csv[Enum_EventCharacter.effect_m_jacket_material_id.ToString()]);
                eventCharacter.Add(data.id, data);
            }
            return eventCharacter;
        }

        /// <summary>
        /// Entry rows pairing an event with an event character, keyed by the entry's own id.
        /// </summary>
        public static Hashtable GetEventCharacterEntry(Csv.CachedCsvReader csv)
        {
            Hashtable eventCharacterEntry = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MEventCharacterEntry data = new MEventCharacterEntry();
                data.id = int.Parse(csv[Enum_EventCharacterEntry.id.ToString()]);
                data.m_event_id = int.Parse(csv[Enum_EventCharacterEntry.m_event_id.ToString()]);
                data.m_event_character_id = int.Parse(csv[Enum_EventCharacterEntry.m_event_character_id.ToString()]);
                eventCharacterEntry.Add(data.id, data);
            }

            return eventCharacterEntry;
        }

        /// <summary>
        /// Event chapters keyed by id. index, m_scenario_id and the event links are required
        /// integers.
        /// </summary>
        public static Hashtable GetEventChapter(Csv.CachedCsvReader csv)
        {
            Hashtable eventChapter = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MEventChapter data = new MEventChapter();
                data.id = int.Parse(csv[Enum_EventChapter.id.ToString()]);
                data.m_event_id = int.Parse(csv[Enum_EventChapter.m_event_id.ToString()]);
                data.m_event_character_id = int.Parse(csv[Enum_EventChapter.m_event_character_id.ToString()]);
                data.m_scenario_id = int.Parse(csv[Enum_EventChapter.m_scenario_id.ToString()]);
                // The check-point id is stored as raw text and not parsed, so a blank or
                // non-numeric cell loads without error.
                data.m_event_check_point_id = csv[Enum_EventChapter.m_event_check_point_id.ToString()];
                data.title = csv[Enum_EventChapter.title.ToString()];
                data.index = int.Parse(csv[Enum_EventChapter.index.ToString()]);
                eventChapter.Add(data.id, data);
            }
            return eventChapter;
        }

        /// <summary>
        /// Ending-chapter rows placing a scenario at an index within an ending. All four columns
        /// are required integers.
        /// </summary>
        public static Hashtable GetEndingChapter(Csv.CachedCsvReader csv)
        {
            Hashtable endingChapter = new Hashtable();

            while (csv.ReadNextRecord())
            {
                MEndingChapter data = new MEndingChapter();
                data.id = int.Parse(csv[Enum_EndingChapter.id.ToString()]);
                data.m_ending_id = int.Parse(csv[Enum_EndingChapter.m_ending_id.ToString()]);
                data.m_scenario_id = int.Parse(csv[Enum_EndingChapter.m_scenario_id.ToString()]);
                data.index = int.Parse(csv[Enum_EndingChapter.index.ToString()]);
                endingChapter.Add(data.id, data);
            }
            return endingChapter;
        }

        /// <summary>
        /// Event endings keyed by id. Private, and reached only through the m_event_ending case. As
        /// in GetEventChapter, m_event_check_point_id stays unparsed text while the other ids are
        /// integers.
        /// </summary>
        private static Hashtable GetEventEnding(Csv.CachedCsvReader csv)
        {
            Hashtable m_eventEnding = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MEventEnding data = new MEventEnding();
                data.id = int.Parse(csv[Enum_EventEnding.id.ToString()]);
                data.m_event_id = int.Parse(csv[Enum_EventEnding.m_event_id.ToString()]);
                data.m_event_character_id = int.Parse(csv[Enum_EventEnding.m_event_character_id.ToString()]);
                data.m_event_ending_type = int.Parse(csv[Enum_EventEnding.m_event_ending_type.ToString()]);
                data.m_scenario_id = int.Parse(csv[Enum_EventEnding.m_scenario_id.ToString()]);
                data.m_event_check_point_id = csv[Enum_EventEnding.m_event_check_point_id.ToString()];
                data.title = csv[Enum_EventEnding.title.ToString()];
                data.index = int.Parse(csv[Enum_EventEnding.index.ToString()]);
                m_eventEnding.Add(data.id, data);
            }
            return m_eventEnding;
        }

        /// <summary>
        /// Rows pairing album music with a character, keyed by the row's own id.
        /// </summary>
        public static Hashtable GetAlbumMusicCharacter(Csv.CachedCsvReader csv)
        {
            Hashtable albumMusicCharacter = new Hashtable();
            while (csv.ReadNextRecord())
            {
                MAlbumMusicCharacter data = new MAlbumMusicCharacter();
                data.id= int.Parse(csv[Enum_AlbumMusicCharacter.id.ToString()]);
                data.m_album_music_id= int.Parse(csv[Enum_AlbumMusicCharacter.m_album_music_id.ToString()]);
                data.m_character_id= int.Parse(csv[Enum_AlbumMusicCharacter.m_character_id.ToString()]);
                albumMusicCharacter.Add(data.id, data);
            }
            return albumMusicCharacter;
        }

		/// <summary>
		/// Blank-tolerant integer read: null or "" returns 0, otherwise int.Parse applies, so "12"
		/// gives 12 and "abc" still throws FormatException.
		/// </summary>
		public static int GetDefaultIntValue(string i)
		{
			if (string.IsNullOrEmpty(i))
			{
				return 0;
			}
			return int.Parse(i);
			
		}
		/// <summary>
		/// Blank-tolerant flag read: null, "" or any text parsing to 0 gives false, and any other
		/// integer gives true, so "1" and "2" both give true. The || short-circuits, so int.Parse
		/// never sees a blank. Non-numeric text such as "yes" still throws.
		/// </summary>
		public static bool GetDefaultBoolValue(string i)
        {
            if (string.IsNullOrEmpty(i) || int.Parse(i) == 0)
            {
                return false;
            }
            return true;
		}

	}
}
