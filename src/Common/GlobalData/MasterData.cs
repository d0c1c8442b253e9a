/*
 * Holds the game's master tables as static Hashtables and answers lookups against them. Nothing in
 * this class assigns the tables; every getter walks its table with foreach. Each getter tests
 * either the key, converted with Convert.ToInt32, or a field of the cast value. Results therefore
 * follow Hashtable enumeration order rather than insertion order, and cost grows with table size.
 * Single-result getters return the first match or null; list getters return a new, possibly empty
 * list. Only GetLoadingDescription guards a null table, so the others throw if their table has not
 * been filled.
 */
using System.Collections;

using Game.Common.MasterEntities;
using Game.Common.Api.Model;
using System.Collections.Generic;
using System;
using Game.Common.Enums;
using Game.Common.ConstDef;

namespace Game.Common.GlobalData
{
	public  class MasterData {
		/// <summary>
		/// Keys may be of any type Convert.ToInt32 accepts: a string "12" and a long 12 both match
		/// id 12 in the key-based getters. A key it cannot convert throws FormatException or
		/// InvalidCastException during the scan.
		/// </summary>
		public static Hashtable characterHb;
		public static Hashtable characterGroupHb;
		public static Hashtable rewardHb;
		public static Hashtable rewardDetailHb;
		public static Hashtable rewardDeckHb;
		public static Hashtable errorMessageHb;
		public static Hashtable playerNameHb;
		public static Hashtable itemShopHb;
		public static Hashtable itemHb;
		public static Hashtable jacketMaterialImageHb;
		public static Hashtable jacketMaterialRarityHb;
		public static Hashtable jacketMaterialHb;
		public static Hashtable musicHb;
		public static Hashtable parameterHb;
		public static Hashtable chapterGroupHb;
		public static Hashtable chapterHb;
		public static Hashtable checkPointKeyMaterialHb;
		public static Hashtable checkPointHb;
		public static Hashtable scenarioChoiceDetailHb;
		public static Hashtable scenarioChoiceHb;
		public static Hashtable scenarioHb;
		public static Hashtable playerItemHb;
		public static Hashtable albumCharacterHb;
		public static Hashtable albumScenarioHb;
		public static Hashtable albumMusicCharacter;
		public static Hashtable albumScenarioDetailHb;
		public static Hashtable cgHb;
		public static Hashtable cgDetailHb;
		public static Hashtable endingHb;
		public static Hashtable loginBonusHb;
		public static Hashtable loginBonusDetailHb;
		public static Hashtable productHb;
		public static Hashtable gachaDeckHb;
		public static Hashtable ngWordClientHb;
		public static Hashtable soundHb;
		public static Hashtable endingConditionHb;
		public static Hashtable loadingDescriptionHb;
		public static Hashtable liveResultDescriptionHb;
		public static Hashtable faceFavorHb;
		public static Hashtable eventsHb;
		public static Hashtable eventCheckPointHb;
		public static Hashtable eventCheckPointMaterialHb;
		public static Hashtable eventCharacterHb;
		public static Hashtable eventCharacterEntryHb;
		public static Hashtable eventChapterHb;
		public static Hashtable endingChapterHb;
		public static Hashtable eventEndingHb;
		public static float totalDownloadSize;

		public MasterData() {
		
		}
		#region Get master value

		public static MCharacter GetMcharacter(int id)
		{
			// Scans every entry instead of indexing and compares the converted key; the value is
			// cast with as, so a matching key whose value is another type returns null.
			foreach(DictionaryEntry de in characterHb)
			{
				int characterId = Convert.ToInt32(de.Key);
				if(characterId == id)
					return de.Value as MCharacter;
			}
			return null;
		}
		public static MEventCharacter GetMEventCharacter(int id)
		{
			// Same key scan as GetMcharacter, over the event character table.
			foreach(DictionaryEntry de in eventCharacterHb)
			{
				int characterId = Convert.ToInt32(de.Key);
				if(characterId == id)
					return de.Value as MEventCharacter;
			}
			return null;
		}

		public static MCharacterGroup GetMCharacterGroup(int id)
		{
			foreach(DictionaryEntry de in characterGroupHb)
			{
				int characterGroupId = Convert.ToInt32(de.Key);
				if(characterGroupId == id)
					return de.Value as MCharacterGroup;
			}
			return null;
		}

		public static MItem GetMItem(int id)
		{
			foreach (DictionaryEntry de in itemHb)
			{
				int mItemId = Convert.ToInt32(de.Key);
				if (mItemId == id)
					return de.Value as MItem;
			}
			return null;
		}

		/// <summary>
		/// Returns the first item whose type converts to the requested int. When several items
		/// share one type, which one comes back depends on enumeration order. A value that is not
		/// an MItem leaves mItem null and throws at the type check.
		/// </summary>
		public static MItem GetMItemByType(int type)
		{
			foreach (DictionaryEntry de in itemHb)
			{
				MItem mItem = de.Value as MItem;
				if (Convert.ToInt32(mItem.type) == type)
				{
					return mItem;
				}
			}
			return null;
		}

		public static List<MItem> GetMItemListByType(int type)
		{
			// Collects every item of the type rather than just the first one, as GetMItemByType
			// does.
			List<MItem> mItemList = new List<MItem>();
			foreach(DictionaryEntry de in itemHb)
			{
				MItem mItem = de.Value as MItem;
				if (Convert.ToInt32(mItem.type) == type)
				{
					mItemList.Add(mItem);
				}
			}
			return mItemList;
		}
		
		public static MJacketMaterial GetMJacketMaterial(int id)
		{
			foreach (DictionaryEntry de in jacketMaterialHb)
			{
				int mJacketMaterialId = Convert.ToInt32(de.Key);
				if (mJacketMaterialId == id)
					return de.Value as MJacketMaterial;
			}
			return null;
		}

		public static MJacketMaterialRarity GetMJacketMaterialRarity(int id)
		{
			foreach (DictionaryEntry de in jacketMaterialRarityHb)
			{
				int mJacketMaterialRarityId = Convert.ToInt32(de.Key);
				if (mJacketMaterialRarityId == id)
					return de.Value as MJacketMaterialRarity;
			}
			return null;
		}

		/// <summary>
		/// An id of 0 returns the empty list before any material lookup. A material with a nonzero
		/// only_m_character_id keeps only images matching both the material id and that character.
		/// Example: material 5 restricted to character 3 keeps image (5,3) but drops (5,4); with
		/// the restriction set to 0, both are kept. A nonzero id missing from the material table
		/// makes mJacketMaterial null, which throws on the first image entry.
		/// </summary>
		public static List<MJacketMaterialImage> GetMJacketMaterialImage(int id){
			List<MJacketMaterialImage> mJockImageLis = new List<MJacketMaterialImage>();
			if (id == 0) {
				return mJockImageLis;
			}
			MJacketMaterial mJacketMaterial = GetMJacketMaterial(id);
			foreach (DictionaryEntry de in jacketMaterialImageHb){
				MJacketMaterialImage mJacketMaterialImage = de.Value as MJacketMaterialImage;
				if (mJacketMaterial.only_m_character_id != 0) {//可对应多角色的id
					if (mJacketMaterialImage.m_jacket_material_id == id&&mJacketMaterialImage.m_character_id==mJacketMaterial.only_m_character_id){
						mJockImageLis.Add (mJacketMaterialImage);
					}
				}else if (mJacketMaterialImage.m_jacket_material_id == id){
					mJockImageLis.Add (mJacketMaterialImage);
				}
			}
			return mJockImageLis;
		}
		
		public static MPlayerItem GetMPlayerItem(int id)
		{
			foreach (DictionaryEntry de in playerItemHb)
			{
				int mPlayerItemId = Convert.ToInt32(de.Key);
				if (mPlayerItemId == id)
					return de.Value as MPlayerItem;
			}
			return null;
		}
		public static MScenario GetMScenario(int id)
		{
			foreach (DictionaryEntry de in scenarioHb)
			{
				int mplayerScenario = Convert.ToInt32(de.Key);
				if (mplayerScenario == id)
					return de.Value as MScenario;
			}
			return null;
		}
		public static MAlbumCharacter GetMAlbumCharacter(int id)
		{
			foreach (DictionaryEntry de in albumCharacterHb)
			{
				int mAlbumCharacterid = Convert.ToInt32(de.Key);
				if (mAlbumCharacterid == id)
					return de.Value as MAlbumCharacter;
			}
			return null;
		}
		public static MEnding GetMEndingById(int id){
			foreach (DictionaryEntry de in endingHb){
				int mEndingId = Convert.ToInt32(de.Key);
				if (mEndingId == id)
					return de.Value as MEnding;
			}
			return null;
		}
		/// <summary>
		/// Matches on the value's id field rather than the key. The object created first is
		/// replaced on every iteration, and null is returned when nothing matches.
		/// </summary>
		public static MLoginBonus GetMLoginBonusByTime(int id)
		{
			MLoginBonus loginBonus=new MLoginBonus();
			foreach (DictionaryEntry de in loginBonusHb)
			{
				loginBonus=de.Value as MLoginBonus;
				if (loginBonus.id == id)
					return loginBonus;
			}
			return null;
		}
		public static List<MLoginBonusDetail> GetMLoginBonusDetailByID(int loginBonusID)
		{
			List<MLoginBonusDetail> loginBonusDetailList=new List<MLoginBonusDetail>();
			MLoginBonusDetail mLoginBonusDetai;
			foreach (DictionaryEntry de in loginBonusDetailHb)
			{
				mLoginBonusDetai=de.Value as MLoginBonusDetail;
				if (mLoginBonusDetai.m_login_bonus_id == loginBonusID)
					loginBonusDetailList.Add(mLoginBonusDetai);
			}
			// Orders the details ascending by login_num. List.Sort is unstable, so details with
			// equal login_num may come out in any order.
			loginBonusDetailList.Sort((a, b) => a.login_num.CompareTo(b.login_num));
			return loginBonusDetailList;
		}
		public static MReward GetReward(int id)
		{
			foreach (DictionaryEntry de in rewardHb)
			{
				int reward = Convert.ToInt32(de.Key);
				if (reward == id)
					return de.Value as MReward;
			}
			return null;
		}
		
		/// <summary>
		/// Matches m_reward_id instead of the detail's own key, so when a reward has several
		/// details only the first one enumerated is returned; GetRewardDetailList returns all of
		/// them.
		/// </summary>
		public static MRewardDetail GetRewardDetai(int id)
		{
			foreach (DictionaryEntry de in rewardDetailHb)
			{
				MRewardDetail mDetailReward = de.Value as MRewardDetail;
				if (mDetailReward.m_reward_id == id)
					return mDetailReward;
			}
			return null;
		}
		public static List<MRewardDetail> GetRewardDetailList(int id)
		{
			List<MRewardDetail> mDetailRewardList = new List<MRewardDetail>();
			foreach (DictionaryEntry de in rewardDetailHb)
			{
				MRewardDetail mDetailReward = de.Value as MRewardDetail;
				if (mDetailReward.m_reward_id == id)
					mDetailRewardList.Add(mDetailReward);
			}
			return  mDetailRewardList;
		}
		public static List<MProduct> GetProductByGroupAndPlatform(int group,string platform)
		{
			List<MProduct> productList=new List<MProduct>();
			foreach (DictionaryEntry de in productHb)
			{
			   MProduct product=de.Value as MProduct;
				// Both conditions must hold. The platform string is compared with ==, which is
				// ordinal and case-sensitive.
				if (product.py_group_id == group&&product.platform_name==platform)
				    productList.Add(product);
			}
			return productList;
		}

		public static MChapterGroup GetMChapterGroupByID(int id)
		{
			foreach (DictionaryEntry de in chapterGroupHb)
			{
				MChapterGroup mChapterGroup = de.Value as MChapterGroup;
				if (mChapterGroup.id == id)
					return mChapterGroup;
			}
			return null;
		}
		/// <summary>
		/// Identifies a chapter group by the pair of character group id and chapter_group_index;
		/// the first pair match wins.
		/// </summary>
		public static MChapterGroup GetMChapterGroupByCharaGroupIDAddChapterGroupIndex(int id, int index)
		{
			foreach (DictionaryEntry de in chapterGroupHb)
			{
				MChapterGroup mChapterGroup = de.Value as MChapterGroup;
				if (mChapterGroup.m_character_group_id== id&&mChapterGroup.chapter_group_index==index)
					return mChapterGroup;
			}
			return null;
		}
		
		public static List<MItemShop> GetMItemShopByCategory(int category)
		{
			List<MItemShop> mItemShop = new List<MItemShop>();
			foreach(DictionaryEntry de in itemShopHb)
			{
				MItemShop value = de.Value as MItemShop;
				if(value.category == category)
				{
					mItemShop.Add(value);
				}
			}
			return mItemShop;
		}
		
		/// <summary>
		/// Returns the first shop entry tied to the jacket material, or null; entries without that
		/// material are ignored.
		/// </summary>
		public static MItemShop GetMItemShopByJacketMaterialId(int id)
		{
			foreach(DictionaryEntry de in itemShopHb)
			{
				MItemShop mItemShop = de.Value as MItemShop;
				if(mItemShop.m_jacket_material_id == id)
				{
					return mItemShop;
				}
			}
			return null;
		}

        /// <summary>
        /// Matches the chapter's id field, not the Hashtable key.
        /// </summary>
        public static MChapter GetMChapterById(int id)
        {
            foreach (DictionaryEntry de in chapterHb)
            {
				MChapter mChapter = de.Value as MChapter;
                if (mChapter.id == id)
                {
                    return mChapter;
                }
            }
            return null;
        }
		public static List<MGachaDeck> GetMGachaDeckListByGachaId(int id)
		{
			List<MGachaDeck> mGachaDeckList = new List<MGachaDeck>();
			foreach(DictionaryEntry de in gachaDeckHb)
			{
				MGachaDeck mGachaDeck = de.Value as MGachaDeck;
				if(mGachaDeck.m_gacha_id == id)
				{
					mGachaDeckList.Add(mGachaDeck);
				}
			}
			return mGachaDeckList;
		}



		public static List<MAlbumCharacter> GetAlbumCharacter(int m_album_scenario_id)
		{
			List<MAlbumCharacter> mAlbumList = new List<MAlbumCharacter>();
			foreach (DictionaryEntry de in albumCharacterHb)
			{
				MAlbumCharacter mAlbumCharacter = de.Value as MAlbumCharacter;
				if(mAlbumCharacter.m_album_scenario_id == m_album_scenario_id)
				{
					mAlbumList.Add (mAlbumCharacter);
				}
			}
			return mAlbumList;
		}

		/// <summary>
		/// Returns the first non-null MEndingCondition in enumeration order, which for a Hashtable
		/// is not a defined first row. Values of other types are skipped.
		/// </summary>
		public static MEndingCondition GetFirstEndingCondition()
		{
			foreach (DictionaryEntry de in endingConditionHb)
			{
				MEndingCondition value = de.Value as MEndingCondition;
				if (value != null)
				{
					return value;
				}
			}
			return null;
		}
		public static List<MLoadingDescription> GetLoadingDescription()
		{
			List<MLoadingDescription> mLoadingDescriptionList = new List<MLoadingDescription>();
            // This is the one getter that tolerates an unfilled table, returning an empty list
            // instead of throwing.
            if (loadingDescriptionHb == null)
            {
                return mLoadingDescriptionList;
            }
			foreach (DictionaryEntry de in loadingDescriptionHb)
			{
				// Adds every value without a type check; a value that is not an
				// MLoadingDescription adds a null element.
				mLoadingDescriptionList.Add(de.Value as MLoadingDescription);
			}
			return mLoadingDescriptionList;
		}
		public static MAlbumScenario GetMAlbumScenariol(int m_album_scenariol_id){
			MAlbumScenario mAlbumScenario = null;
			foreach (DictionaryEntry de in albumScenarioHb)
			{
				// Casts the value once for the id check and again on a match. A value of another
				// type throws at the check, and the loop stops at the first match.
				if ((de.Value as MAlbumScenario).id == m_album_scenariol_id) {
					mAlbumScenario = de.Value as MAlbumScenario;
					break;
				}
			}
			return mAlbumScenario;
		}
		public static MAlbumMusic GetMAlbumMusic(int m_album_music_id){
			MAlbumMusic album = null;
			// Album music is looked up in musicHb, the same table GetAlbumMusicByCharacter reads.
			foreach (DictionaryEntry de in musicHb)
			{
				if ((de.Value as MAlbumMusic).id == m_album_music_id) {
					album = de.Value as MAlbumMusic;
					break;
				}
			}
			return album;
		}
		public static MCG GetMAlbumCG(int m_album_cg_id){
			MCG cgMasterEntity = null;
			foreach (DictionaryEntry de in cgHb)
			{
				if ((de.Value as MCG).id == m_album_cg_id) {
					cgMasterEntity = de.Value as MCG;
					break;
				}
			}
			return cgMasterEntity;
		}
		public static List<MLiveResultDescription> GetLiveResultDescription(int m_character_id, bool is_win)
		{
			List<MLiveResultDescription> mLiveResultDescriptionList = new List<MLiveResultDescription>();
			foreach (DictionaryEntry de in liveResultDescriptionHb)
			{
				MLiveResultDescription mLiveResultDescription = de.Value as MLiveResultDescription;
				// Keeps only descriptions where both the win flag and the character match.
				if (is_win == mLiveResultDescription.is_win&&mLiveResultDescription.m_character_id==m_character_id)
					mLiveResultDescriptionList.Add(mLiveResultDescription);
			}
			return mLiveResultDescriptionList;
		}
		public static MEventChapter GetEventChapter (int m_event_character_id, int m_event_id,int m_event_chapter_index)
		{
			foreach (DictionaryEntry de in eventChapterHb) {
				MEventChapter mEventChapter = de.Value as MEventChapter;
				// A chapter is identified by event, event character and index together; the first
				// triple match wins.
				if (mEventChapter.m_event_id == m_event_id && mEventChapter.m_event_character_id == m_event_character_id&&mEventChapter.index==m_event_chapter_index)
					return mEventChapter;
			}
			return null;
		}
		public static List<MEventChapter> GetEventChapters(int m_event_character_id, int m_event_id){
			List<MEventChapter> evenChapterLlist = new List<MEventChapter> ();
			foreach (DictionaryEntry de in eventChapterHb) {
				MEventChapter mEventChapter = de.Value as MEventChapter;
				if (mEventChapter.m_event_character_id == m_event_character_id && mEventChapter.m_event_id == m_event_id)
					evenChapterLlist.Add (mEventChapter);
			}
			return evenChapterLlist;
		}
		public static MEventEnding GetEventEnding(int m_event_id,int m_event_character_id,int m_event_ending_type,int index)
		{
			foreach (DictionaryEntry de in eventEndingHb) {
				MEventEnding mEventEnding = de.Value as MEventEnding;
				// Requires all four fields to match; GetEventEndings drops the index condition and
				// returns every ending of that type.
				if (mEventEnding.m_event_id == m_event_id &&mEventEnding.m_event_character_id ==m_event_character_id && mEventEnding.m_event_ending_type == m_event_ending_type&&mEventEnding.index==index)
					return mEventEnding;
			}
			return null;
		}
		public static List<MEventEnding> GetEventEndings(int m_event_id,int m_event_character_id,int m_event_ending_type)
		{
			List<MEventEnding> eventEndingList = new List<MEventEnding> ();
			foreach (DictionaryEntry de in eventEndingHb) {
				MEventEnding mEventEnding = de.Value as MEventEnding;
				if (mEventEnding.m_event_id == m_event_id &&mEventEnding.m_event_character_id ==m_event_character_id && mEventEnding.m_event_ending_type == m_event_ending_type)
					eventEndingList.Add(mEventEnding);
			}
			return eventEndingList;
		}
		public static List<MEndingChapter> GetEndingChapterListByEndingId(int id)
		{
			List<MEndingChapter> endingChapterList = new List<MEndingChapter> ();
			foreach (DictionaryEntry de in endingChapterHb) {
				MEndingChapter mEndingChapter = de.Value as MEndingChapter;
				if (mEndingChapter.m_ending_id == id) {
					endingChapterList.Add (mEndingChapter);
				}
			}
			return endingChapterList;
		}
		public static MEndingChapter GetEndingChapterByScenarioId(int scenarioId)
		{ 
			foreach (DictionaryEntry de in endingChapterHb) {
				MEndingChapter mEndingChapter = de.Value as MEndingChapter;
				// Returns the first ending chapter that uses the scenario, or null.
				if (mEndingChapter.m_scenario_id == scenarioId) {
					return mEndingChapter;
				}
			}
			return null;
		}
		public static bool ExistAlbumMusic(int m_character_id, int m_album_music_id){
		
			
			foreach (DictionaryEntry de in albumMusicCharacter)
			{
				MAlbumMusicCharacter mc = de.Value as MAlbumMusicCharacter;
				// Returns true as soon as one character–music pair matches, and false for an empty
				// table.
				if(mc.m_character_id == m_character_id && mc.m_album_music_id == m_album_music_id)
				{
					return true;
				}
			}
			return false;
		}

		public static string GetAlbumMusicCharacterName(int m_album_music_id){
			string names  = string.Empty;
			foreach (DictionaryEntry de in albumMusicCharacter)
			{
				MAlbumMusicCharacter mc = de.Value as MAlbumMusicCharacter;
				if(mc.m_album_music_id == m_album_music_id)
				{
					// Appends each matching character's name followed by two spaces, so characters
					// A and B give "A  B  " with a trailing pair. No matches give an empty string.
					// A character id missing from characterHb makes GetMcharacter return null, and
					// .name then throws.
					names += GetMcharacter(mc.m_character_id).name +"  ";
				}
			}
			return names;
		}
		public static Dictionary<int,MAlbumMusic> GetAlbumMusicByCharacter(int m_character_id)
		{
			List<int> characters=new List<int>(Constants.CHARACTERS);
			Dictionary<int,MAlbumMusic> album = new Dictionary<int, MAlbumMusic>();
			foreach (DictionaryEntry de in musicHb)
			{
				MAlbumMusic mp = de.Value as MAlbumMusic;
				// Keeps an entry when its m_character_group_id minus m_character_id is one of
				// Constants.CHARACTERS; for example, group 12 with character 2 tests 10.
				if(characters.Contains(mp.m_character_group_id-m_character_id))
				{
					// Entries are keyed by their id, and Dictionary.Add throws ArgumentException
					// if two music entries share an id.
					album.Add(mp.id,mp);
				}
			}
			return album;
		}
	
		public static bool IsExistAlbum(int m_character_id, int m_album_scenario_id){
			foreach (DictionaryEntry de in albumCharacterHb)
			{
				MAlbumCharacter ac = de.Value as MAlbumCharacter;
				// Both the character and the album scenario must match for the album to count as
				// present.
				if(ac.m_character_id == m_character_id && ac.m_album_scenario_id == m_album_scenario_id)
				{
					return true;
				}
			}
			return false;
		}
		#endregion Get master value
	}
}
