/*
 * Writes server results into the shared sign-in response in PlayerData.playerSignInResponseData,
 * the same object PlayerDataGetter reads. List inputs are turned into keyed dictionaries by
 * PlayerDataConvertor. The stored dictionary is replaced as a whole, not merged, so entries held
 * before and missing from the new list are gone after a set. Most setters ignore a null argument
 * and keep the previous value, while a few assign unconditionally and so can clear a field. Every
 * setter dereferences the response object, which must therefore exist before any of them is
 * called.
 */
using System;
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Main.StoryPage;
using Game.Common.Api.Model;

namespace Game.Common.Data
{
	/// <summary>
	/// Stateless helper: all members are static and the constructor does nothing.
	/// </summary>
	public class PlayerDataSetter
	{

		public PlayerDataSetter()
		{
		}

		public static void SetPlayer(Player player)
		{
			// A null player is ignored, leaving the previously stored player in place.
			if (player != null)
			{
				// Runs the free ticket check with the incoming player and the stored system info
				// before the assignment below. While the check runs, PlayerDataGetter.GetPlayer
				// still returns the previous player.
				new FreeTicketNum().CheckFreeTicketNum (player,PlayerDataGetter.GetSystemInfo());

				PlayerData.playerSignInResponseData.player = player;
			}
		}
	

		public static void SetCurrentPlayerCharacterGroupProgress(CurrentPlayerCharacterGroupProgress currentPlayerCharacterGroupProgress)
		{
			// No null check here: passing null clears the stored progress, unlike the list setters
			// below.
			PlayerData.playerSignInResponseData.currentPlayerCharacterGroupProgress = currentPlayerCharacterGroupProgress;
		}

		public static void SetPlayerAlbumCGInfoDictionary(List<PlayerAlbumCGInfo> list)
		{
			// A null list keeps the old dictionary. An empty list is not skipped: it replaces the
			// stored dictionary with whatever the converter returns for it.
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerAlbumCGInfoDictionary = PlayerDataConvertor.ConvertPlayerAlbumCGInfoDictionary(list);
			}
		}

		public static void SetPlayerAlbumMusicDictionary(List<PlayerAlbumMusic> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerAlbumMusicDictionary = PlayerDataConvertor.ConvertPlayerAlbumMusicDictionary(list);
			}
		}

		public static void SetMessageBoxDictionary(List<MessageBox> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.messageBoxDictionary = PlayerDataConvertor.ConvertMessageBoxDictionary(list);
			}
		}

		public static void SetPlayerJacketLimit(PlayerJacketLimit playerJacketLimit)
		{
			if (playerJacketLimit != null)
			{
				PlayerData.playerSignInResponseData.playerJacketLimit = playerJacketLimit;
			}
		}

		public static void SetPlayerCharacterGroupDictionary(List<PlayerCharacterGroup> list)
		{
			if (list != null)
			{
				// PlayerDataGetter.GetPlayerCharacterList looks up the player's current group id
				// in this dictionary, so replacing it with a list lacking that group makes the
				// lookup throw.
				PlayerData.playerSignInResponseData.playerCharacterGroupDictionary = PlayerDataConvertor.ConvertPlayerCharacterGroupDictionary(list);
			}
		}

		public static void SetPlayerAlbumJacketSaveDictionary(List<PlayerAlbumJacketSave> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerAlbumJacketSaveDictionary = PlayerDataConvertor.ConvertPlayerAlbumJacketSaveDictionary(list);
			}
		}

		public static void SetPlayerItemDictionary(List<PlayerItem> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerItemDictionary = PlayerDataConvertor.ConvertPlayerItemDictionary(list);
			}
		}

		public static void SetPlayerEndingDictionary(List<PlayerEnding> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerEndingDictionary = PlayerDataConvertor.ConvertPlayerEndingDictionary(list);
			}
		}

		public static void SetPlayerAlbumScenarioInfoDictionary(List<PlayerAlbumScenarioInfo> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerAlbumScenarioInfoDictionary = PlayerDataConvertor.ConvertPlayerAlbumScenarioInfoDictionary(list);
			}
		}

		public static void SetPlayerSaveDictionary(List<PlayerSave> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerSaveDictionary = PlayerDataConvertor.ConvertPlayerSaveDictionary(list);
			}
		}

		public static void SetGuestPlayerDictionary(List<GuestPlayer> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.guestPlayerDictionary = PlayerDataConvertor.ConvertGuestPlayerDictionary(list);
			}
		}

		public static void SetPlayerGachaHistoryDictionary(List<PlayerGachaHistoryInfo> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerGachaHistoryInfoDictionary = PlayerDataConvertor.ConvertPlayerGchaHistoryDictionary(list);
			}
		}

		public static void SetPlayerGachaInfoDictionary(List<GachaInfo> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.playerGachaListDictionary = PlayerDataConvertor.ConvertPlayerGchaListDictionary(list);
			}
		}

		public static void SetCurrentMonthRankingDictionary(List<RankingList> list)
		{
			if (list != null)
			{
				// Current month and total rankings go through the same converter but land in
				// separate fields, so setting one never touches the other.
				PlayerData.playerSignInResponseData.currentMonthRankingDictionary = PlayerDataConvertor.ConvertPlayerRankingList(list);
			}
		}

		public static void SetTotalRankingDictionary(List<RankingList> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.totalRankingDictionary = PlayerDataConvertor.ConvertPlayerRankingList(list);
			}
		}

		public static void SetVoteRankingInfo(VoteRankingInfo voteRankingInfo)
		{
			if (voteRankingInfo != null)
			{
				PlayerData.playerSignInResponseData.voteRankingInfo = voteRankingInfo;
			}
		}

		public static void SetCurrentGroupRankingInfo(CurrentGroupRankingInfo currentGroupRankingInfo)
		{
			if (currentGroupRankingInfo != null)
			{
				PlayerData.playerSignInResponseData.currentGroupRankingInfo = currentGroupRankingInfo;
			}
		}

		/// <summary>
		/// Page numbers are stored as given with no range check, and 0 is both the default and a
		/// value that can be stored.
		/// </summary>
		public static void SetCurrentMonthRankingPage(Int32 currentMonthRankingPage)
		{
			PlayerData.playerSignInResponseData.currentMonthRankingPage = currentMonthRankingPage;
		}

		public static void SetTotalRankingPage(Int32 totalRankingPage)
		{
			PlayerData.playerSignInResponseData.totalRankingPage = totalRankingPage;
		}

		public static void SetVoteRankingTotalPage(Int32 voteRankingTotalPage)
		{
			PlayerData.playerSignInResponseData.voteRankingTotalPage = voteRankingTotalPage;
		}

		public static void SetOneSelfVoteRankingInfo(OneselfVoteRankingInfo info)
		{
			if (info != null)
			{
				PlayerData.playerSignInResponseData.oneselfVoteRankingInfo = info;
			}
		}

		public static void SetEntryPlayerDictionary(List<EntryPlayer> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.entryPlayerDictionary = PlayerDataConvertor.ConvertEntryPlayerList(list);
			}
		}

		public static void SetVoteRankingDictionary(List<VoteRanking> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.voteRankingDictionry = PlayerDataConvertor.ConvertVoteRankingList(list);
			}
		}

		public static void SetMCharacterSecretInfoDictionary(List<MCharacterSecretInfo> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.mCharacterSecretInfoDictionry = PlayerDataConvertor.ConvertMCharacterSecretInfoList(list);
			}
		}

		public static void SetEventCharacterDictionary(List<EventCharacter> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.eventCharacterDictionary = PlayerDataConvertor.ConvertEventCharacterList(list);
			}
		}

		public static void SetCurrentEventCharacterProgress(CurrentEventCharacterProgress item)
		{
			// Assigned without a null check, so null clears the stored event progress.
			PlayerData.playerSignInResponseData.currentEventCharacterProgress = item;
		}

		public static void SetEventRankingPoint(Int32 ranking_point)
		{
			// Stored as given; it reads back as 0 until first set.
			PlayerData.playerSignInResponseData.ranking_point = ranking_point;
		}
		public static void SetEventGuestPlayer(List<EventGuestPlayer> list)
		{
			if (list != null)
			{
				PlayerData.playerSignInResponseData.eventGuestPlayerDictionary = PlayerDataConvertor.ConvertEventGuestPlayer(list);
			}
		}

		public static void SetOneselfEventRankingInfo(OneselfEventRankingInfo oneselfEventRankingInfo)
		{
			// Unlike SetOneSelfVoteRankingInfo, this setter stores null too, clearing the previous
			// value.
			PlayerData.playerSignInResponseData.oneselfEventRankingInfo = oneselfEventRankingInfo;

		}

		public static void SetEventRankingTotalPage(Int32 page)
		{
			PlayerData.playerSignInResponseData.eventRankingTotalPage = page;
		}

		public static void SetEventRankingDictionary(List<EventRankingInfo> list)
		{
			if (list != null)
			{
				// A null list keeps the previous event ranking. A non-null list replaces the
				// stored dictionary with the converter's result for that list alone.
				PlayerData.playerSignInResponseData.eventRankingDictionary = PlayerDataConvertor.ConvertEventRanking(list);
			}
		}

		public static void SetMessageBoxCount(Int32 messageBoxCount)
		{
			// Stored independently: SetMessageBoxDictionary does not update this count.
			PlayerData.playerSignInResponseData.messageBoxCount = messageBoxCount;
		}

	}
}
