/*
 * Turns lists from server responses into dictionaries for lookup by key. Every method follows one
 * pattern: create an empty Dictionary<int, T>, return it as is when the list is null, and
 * otherwise Add each element under its id, player_id or m_character_secret_id. For example,
 * elements with ids 3 and 7 give a dictionary with keys 3 and 7. A repeated key makes
 * Dictionary.Add throw ArgumentException, so the method returns nothing, and a null element throws
 * NullReferenceException when its key is read.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using System.Collections.Generic;

namespace Game.Common.Data
{
    public class PlayerDataConvertor
    {
        public PlayerDataConvertor()
        {

        }

		/// <summary>
		/// Keyed by item.id. An empty list and a null list both give an empty dictionary, so
		/// callers never receive null.
		/// </summary>
		public static Dictionary<int, Game.Api.Model.PlayerSignIn.MessageBox> ConvertMessageBoxDictionary(List<Game.Api.Model.PlayerSignIn.MessageBox> list)
		{
			Dictionary<int, Game.Api.Model.PlayerSignIn.MessageBox> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.MessageBox>();
			if (list == null)
			{
				return dic;
			}
			foreach (var item in list)
			{
				dic.Add(item.id, item);
			}
			return dic;
		}

		/// <summary>
		/// Keyed by item.id. A new dictionary is created on every call, so callers can add or
		/// remove entries without touching the source list.
		/// </summary>
		public static Dictionary<int, Game.Api.Model.PlayerSignIn.Information> ConvertInformationDictionary(List<Game.Api.Model.PlayerSignIn.Information> list)
		{

			Dictionary<int, Game.Api.Model.PlayerSignIn.Information> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.Information>();
			if (list == null)
			{
				return dic;
			}
			foreach (var item in list)
			{
				dic.Add(item.id, item);
			}
			return dic;
		}

        /// <summary>
        /// Keyed by item.id. Dictionary enumeration order is not guaranteed to follow the list
        /// order, so code that needs the server's order must sort.
        /// </summary>
        public static Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerItem> ConvertPlayerItemDictionary(List<Game.Api.Model.PlayerSignIn.PlayerItem> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerItem> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerItem>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

        /// <summary>
        /// Keyed by item.id. Two elements sharing an id make the whole call fail with
        /// ArgumentException rather than keeping one of them.
        /// </summary>
        public static Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerCharacterGroup> ConvertPlayerCharacterGroupDictionary(List<Game.Api.Model.PlayerSignIn.PlayerCharacterGroup> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerCharacterGroup> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerCharacterGroup>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

        /// <summary>
        /// Keyed by item.id. Returning an empty dictionary for a null list lets PlayerData assign
        /// every field without branching.
        /// </summary>
        public static Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumMusic> ConvertPlayerAlbumMusicDictionary(List<Game.Api.Model.PlayerSignIn.PlayerAlbumMusic> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumMusic> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumMusic>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

        /// <summary>
        /// Keyed by item.id; a null element in the list throws NullReferenceException at item.id.
        /// </summary>
        public static Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumCGInfo> ConvertPlayerAlbumCGInfoDictionary(List<Game.Api.Model.PlayerSignIn.PlayerAlbumCGInfo> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumCGInfo> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumCGInfo>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

        public static Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerEnding> ConvertPlayerEndingDictionary(List<Game.Api.Model.PlayerSignIn.PlayerEnding> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerEnding> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerEnding>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

        public static Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumScenarioInfo> ConvertPlayerAlbumScenarioInfoDictionary(List<Game.Api.Model.PlayerSignIn.PlayerAlbumScenarioInfo> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumScenarioInfo> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumScenarioInfo>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

        /// <summary>
        /// Keyed by item.id, so saves are looked up by that id, not by list position.
        /// </summary>
        public static Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerSave> ConvertPlayerSaveDictionary(List<Game.Api.Model.PlayerSignIn.PlayerSave> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerSave> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerSave>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

        /// <summary>
        /// Keyed by item.id, like ConvertPlayerSaveDictionary, but for jacket save records.
        /// </summary>
        public static Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumJacketSave> ConvertPlayerAlbumJacketSaveDictionary(List<Game.Api.Model.PlayerSignIn.PlayerAlbumJacketSave> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumJacketSave> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerAlbumJacketSave>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

        /// <summary>
        /// Unlike the methods above, this one keys on item.player_id, so each player may appear
        /// only once in the list.
        /// </summary>
        public static Dictionary<int, Game.Api.Model.PlayerSignIn.GuestPlayer> ConvertGuestPlayerDictionary(List<Game.Api.Model.PlayerSignIn.GuestPlayer> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.GuestPlayer> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.GuestPlayer>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.player_id, item);
            }
            return dic;
        }

		/// <summary>
		/// The signature names PlayerGachaHistoryInfo through the using directives, while the body
		/// spells out Game.Api.Model.PlayerSignIn. Both must resolve to one type for the return to
		/// compile, and a same-named type added to Game.Common.Api.Model would make the short name
		/// ambiguous.
		/// </summary>
		public static Dictionary<int, PlayerGachaHistoryInfo> ConvertPlayerGchaHistoryDictionary(List<PlayerGachaHistoryInfo> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerGachaHistoryInfo> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.PlayerGachaHistoryInfo>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

		/// <summary>
		/// Same short-name and full-name pairing as above, here for GachaInfo; keyed by item.id.
		/// </summary>
		public static Dictionary<int, GachaInfo> ConvertPlayerGchaListDictionary(List<GachaInfo> list)
        {
            Dictionary<int, Game.Api.Model.PlayerSignIn.GachaInfo> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.GachaInfo>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

		/// <summary>
		/// Used for both the current-month and total rankings. It is keyed by item.id, so each list
		/// must have unique ids on its own.
		/// </summary>
		public static Dictionary<int, RankingList> ConvertPlayerRankingList(List<RankingList> list)
		{
			Dictionary<int, RankingList> dic = new Dictionary<int, RankingList>();
			if (list == null)
			{
				return dic;
			}
			foreach (var item in list)
			{
				dic.Add(item.id, item);
			}
			return dic;
		}

		/// <summary>
		/// Keyed by item.player_id; a player entered twice makes Add throw.
		/// </summary>
		public static Dictionary<int, EntryPlayer> ConvertEntryPlayerList(List<EntryPlayer> list)
		{
			Dictionary<int, EntryPlayer> dic = new Dictionary<int, EntryPlayer>();
			if (list == null)
			{
				return dic;
			}
			foreach (var item in list)
			{
				dic.Add(item.player_id, item);
			}
			return dic;
		}
        /// <summary>
        /// Keyed by item.player_id rather than id, so lookups take a player's id.
        /// </summary>
        public static Dictionary<int, VoteRanking> ConvertVoteRankingList(List<VoteRanking> list)
        {
            Dictionary<int, VoteRanking> dic = new Dictionary<int, VoteRanking>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.player_id, item);
            }
            return dic;
        }

        /// <summary>
        /// Keyed by item.m_character_secret_id, the only method here that uses that field.
        /// </summary>
        public static Dictionary<int, MCharacterSecretInfo> ConvertMCharacterSecretInfoList(List<MCharacterSecretInfo> list)
        {
            Dictionary<int, MCharacterSecretInfo> dic = new Dictionary<int, MCharacterSecretInfo>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.m_character_secret_id, item);
            }
            return dic;
        }

        // イベント対応 ここから

        public static Dictionary<int, Game.Api.Model.PlayerSignIn.EventCharacter> ConvertEventCharacterList(List<Game.Api.Model.PlayerSignIn.EventCharacter> list)
        {
            // Keyed by item.id, like the id-keyed methods above rather than the player_id ones.
            Dictionary<int, Game.Api.Model.PlayerSignIn.EventCharacter> dic = new Dictionary<int, Game.Api.Model.PlayerSignIn.EventCharacter>();
            if (list == null)
            {
                return dic;
            }
            foreach (var item in list)
            {
                dic.Add(item.id, item);
            }
            return dic;
        }

		/// <summary>
		/// Keyed by item.player_id, like ConvertGuestPlayerDictionary.
		/// </summary>
		public static Dictionary<int, EventGuestPlayer> ConvertEventGuestPlayer(List<EventGuestPlayer> list)
		{
			Dictionary<int, EventGuestPlayer> dic = new Dictionary<int, EventGuestPlayer>();
			if (list == null)
			{
				return dic;
			}
			foreach (var item in list)
			{
				dic.Add(item.player_id, item);
			}
			return dic;
		}
        /// <summary>
        /// Keyed by item.player_id. A null list still yields an empty dictionary, so callers can
        /// look up or count entries without a null check.
        /// </summary>
        public static Dictionary<int, EventRankingInfo> ConvertEventRanking(List<EventRankingInfo> list)
		{
			Dictionary<int, EventRankingInfo> dic = new Dictionary<int, EventRankingInfo>();
			if (list == null)
			{
				return dic;
			}
			foreach (var item in list)
			{
				dic.Add(item.player_id, item);
			}
			return dic;
		}
    }
}
