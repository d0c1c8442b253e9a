/*
 * Exposes the fields of the sign-in response held in the static
 * PlayerData.playerSignInResponseData through static accessors, so callers can read player state
 * without touching that holder directly. Each accessor returns the stored reference itself. A
 * caller that keeps a dictionary obtained here keeps the old instance after PlayerDataSetter swaps
 * in a new one. Only GetPlayer checks whether the response exists, and every other accessor
 * dereferences it directly, so none of them may run before the response has been stored.
 * GetPlayerCharacterList chains two accessors to pick out the characters of the player's current
 * group.
 */
using System;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;

namespace Game.Common.Data
{
	/// <summary>
	/// Has no state of its own: every member is static and the constructor does nothing.
	/// </summary>
	public class PlayerDataGetter
	{

		public PlayerDataGetter()
		{
		}

		public static Player GetPlayer()
		{
			// Returns null instead of throwing when no response is stored yet, so callers can test
			// for a signed-in player. The getters below have no such guard and throw
			// NullReferenceException in that state.
			if (PlayerData.playerSignInResponseData == null)
			{
				return null;
			}
			return PlayerData.playerSignInResponseData.player;
		}

		public static SystemInfoData GetSystemInfo()
		{
			// PlayerDataSetter.SetPlayer reads this value and hands it to the free ticket check
			// each time a player is stored.
			return PlayerData.playerSignInResponseData.systemInfo;
		}

		public static Dictionary<int, Information> GetInformationDictionary()
		{
			return PlayerData.playerSignInResponseData.informationDictionary;
		}

		public static Dictionary<int, MessageBox> GetMessageBoxDictionary()
		{
			return PlayerData.playerSignInResponseData.messageBoxDictionary;
		}

		public static Dictionary<int, PlayerSave> GetPlayerSaveDictionary()
		{
			return PlayerData.playerSignInResponseData.playerSaveDictionary;
		}

		public static PlayerJacketLimit GetPlayerJacketLimit()
		{
			return PlayerData.playerSignInResponseData.playerJacketLimit;
		}

		public static Dictionary<int, PlayerEnding> GetPlayerEndingDictionary()
		{
			return PlayerData.playerSignInResponseData.playerEndingDictionary;
		}

		public static CurrentPlayerCharacterGroupProgress GetCurrentPlayerCharacterGroupProgress()
		{
			return PlayerData.playerSignInResponseData.currentPlayerCharacterGroupProgress;
		}
		public static Dictionary<int, PlayerCharacterGroup> GetPlayerCharacterGroupDictionary()
		{
			return PlayerData.playerSignInResponseData.playerCharacterGroupDictionary;
		}

		public static Dictionary<int, PlayerAlbumJacketSave> GetPlayerAlbumJacketSaveDictionary()
		{
			return PlayerData.playerSignInResponseData.playerAlbumJacketSaveDictionary;
		}

		public static Dictionary<int, PlayerItem> GetPlayerItemDictionary()
		{
			return PlayerData.playerSignInResponseData.playerItemDictionary;
		}

		public static Dictionary<int, PlayerAlbumCGInfo> GetPlayerCGInfoDictionary()
		{
			return PlayerData.playerSignInResponseData.playerAlbumCGInfoDictionary;
		}

		public static Dictionary<int, PlayerAlbumScenarioInfo> GetPlayerScenarioInfoDictionary()
		{
			return PlayerData.playerSignInResponseData.playerAlbumScenarioInfoDictionary;
		}

		public static Dictionary<int, PlayerAlbumMusic> GetPlayerMusicDictionary()
		{
			return PlayerData.playerSignInResponseData.playerAlbumMusicDictionary;
		}

		public static PlayerLoginBonusInfo GetPlayerLoginBonusInfo()
		{
			return PlayerData.playerSignInResponseData.playerLoginBonusInfo;
		}

		public static Dictionary<int, GuestPlayer> GetGuestPlayerList()
		{
			return PlayerData.playerSignInResponseData.guestPlayerDictionary;
		}

		public static List<PlayerCharacter> GetPlayerCharacterList()
		{
			// Throws NullReferenceException when GetPlayer returns null, either before sign-in or
			// when no player was stored.
			var groupId = GetPlayer().current_player_character_group_id;
			// The indexer throws KeyNotFoundException if the player's current group id is not a
			// key of the stored group dictionary, so the player and that dictionary must agree.
			var group = GetPlayerCharacterGroupDictionary()[groupId];
			// Returns the group's own list rather than a copy, so in-place edits such as those
			// made by PlayerJacketData.GetPlayerCharacterJacketID change the stored data.
			return group.player_character_list;
		}

		public static Dictionary<int, PlayerGachaHistoryInfo> GetPlayerGachaHistoryInfoList()
		{
			return PlayerData.playerSignInResponseData.playerGachaHistoryInfoDictionary;
		}

		public static Dictionary<int, GachaInfo> GetPlayerGachaInfoDictionary()
		{
			return PlayerData.playerSignInResponseData.playerGachaListDictionary;
		}

		/// <summary>
		/// Current month and total rankings are kept in separate dictionaries, and their page
		/// numbers are held in separate int fields below.
		/// </summary>
		public static Dictionary<int, RankingList> GetCurrentMonthRankingDictionary()
		{
			return PlayerData.playerSignInResponseData.currentMonthRankingDictionary;
		}

		public static Dictionary<int, RankingList> GetTotalRankingDictionary()
		{
			return PlayerData.playerSignInResponseData.totalRankingDictionary;
		}

		public static VoteRankingInfo GetVoteRankingInfo()
		{
			return PlayerData.playerSignInResponseData.voteRankingInfo;
		}

		public static CurrentGroupRankingInfo GetCurrentGroupRankingInfo()
		{
			return PlayerData.playerSignInResponseData.currentGroupRankingInfo;
		}

		/// <summary>
		/// The int accessors read 0 until their setter has run, because the response object's int
		/// fields start at their default.
		/// </summary>
		public static Int32 GetCurrentMonthRankingPage()
		{
			return PlayerData.playerSignInResponseData.currentMonthRankingPage;
		}

		public static Int32 GetTotalRankingPage()
		{
			return PlayerData.playerSignInResponseData.totalRankingPage;
		}

		public static Int32 GetVoteRankingTotalPage()
		{
			return PlayerData.playerSignInResponseData.voteRankingTotalPage;
		}

		public static OneselfVoteRankingInfo GetOneSelfVoteRankingInfo()
		{
			return PlayerData.playerSignInResponseData.oneselfVoteRankingInfo;
		}

		public static Dictionary<Int32, EntryPlayer> GetEntryPlayerDictionary()
		{
			return PlayerData.playerSignInResponseData.entryPlayerDictionary;
		}

		public static Dictionary<Int32, VoteRanking> GetVoteRankingDictionary()
		{
			return PlayerData.playerSignInResponseData.voteRankingDictionry;
		}

		public static Dictionary<Int32, MCharacterSecretInfo> GetMCharacterSecretDictionary()
		{
			return PlayerData.playerSignInResponseData.mCharacterSecretInfoDictionry;
		}

		public static Dictionary<Int32, EventCharacter> GetEventCharacterDictionary()
		{
			return PlayerData.playerSignInResponseData.eventCharacterDictionary;
		}

		public static CurrentEventCharacterProgress GetCurrentEventCharacterProgress()
		{
			return PlayerData.playerSignInResponseData.currentEventCharacterProgress;
		}

		public static Int32 GetEventRankingPoint()
		{
			return PlayerData.playerSignInResponseData.ranking_point;
		}

		public static Dictionary<Int32, EventGuestPlayer> GetEventGuestPlayerDictionary()
		{
			return PlayerData.playerSignInResponseData.eventGuestPlayerDictionary;
		}
		public static OneselfEventRankingInfo GetOneselfEventRankingInfo()
		{
			return PlayerData.playerSignInResponseData.oneselfEventRankingInfo;
		}

		public static Int32 GetEventRankingTotalPage()
		{
			return PlayerData.playerSignInResponseData.eventRankingTotalPage;
		}

		public static Dictionary<Int32, EventRankingInfo> GetEventRankingDictionary()
		{
			return PlayerData.playerSignInResponseData.eventRankingDictionary;
		}

		/// <summary>
		/// Returns the count stored by PlayerDataSetter.SetMessageBoxCount, which is kept apart
		/// from the message box dictionary and is not derived from its size.
		/// </summary>
		public static Int32 GetMessageBoxCount()
		{
			return PlayerData.playerSignInResponseData.messageBoxCount;
		}

	}
}
