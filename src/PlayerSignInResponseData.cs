/*
 * Plain holder for the data the sign-in flow supplies, kept in the static
 * PlayerData.playerSignInResponseData and accessed through PlayerDataGetter and PlayerDataSetter.
 * It has no logic. Reference fields stay null and int fields stay 0 until something assigns them.
 * The keyed collections are dictionaries that the setters build from server lists through
 * PlayerDataConvertor.
 */
using UnityEngine;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using System.Collections.Generic;

//===============================================================
// PlayerSignInResponseData
//===============================================================
public class PlayerSignInResponseData
{
	public Player 						player ;
	public Dictionary<int,MessageBox> 	messageBoxDictionary;
	public Dictionary<int,Information> 	informationDictionary;
	public Dictionary<int,PlayerItem> 	playerItemDictionary;
	public Dictionary<int, PlayerCharacterGroup> playerCharacterGroupDictionary;        
	public Dictionary<int, PlayerAlbumMusic> playerAlbumMusicDictionary;
	public Dictionary<int, PlayerAlbumCGInfo> playerAlbumCGInfoDictionary;
	public Dictionary<int, PlayerEnding> playerEndingDictionary;
	public CurrentPlayerCharacterGroupProgress currentPlayerCharacterGroupProgress;
	public Dictionary<int, PlayerAlbumScenarioInfo> playerAlbumScenarioInfoDictionary;
	public Dictionary<int, PlayerSave> playerSaveDictionary;
	public Dictionary<int, PlayerAlbumJacketSave> playerAlbumJacketSaveDictionary;
	public Dictionary<int,GuestPlayer> guestPlayerDictionary;
	public Dictionary<int, PlayerGachaHistoryInfo> playerGachaHistoryInfoDictionary;
	public Dictionary<int, GachaInfo> playerGachaListDictionary;
	public Dictionary<int, RankingList> 			currentMonthRankingDictionary;
	public Dictionary<int, RankingList> 			totalRankingDictionary;
	public Dictionary<int, EntryPlayer> entryPlayerDictionary;
	/// <summary>
	/// Fields such as voteRankingDictionry and mCharacterSecretInfoDictionry are referenced by
	/// exactly these spellings in both the getter and setter classes, so renaming one means
	/// changing both.
	/// </summary>
	public Dictionary<int, VoteRanking> voteRankingDictionry;
	public Dictionary<int, MCharacterSecretInfo> mCharacterSecretInfoDictionry;
	public Dictionary<int, EventCharacter> 			eventCharacterDictionary;
	public Dictionary<int, EventGuestPlayer>		eventGuestPlayerDictionary;
	public Dictionary<int, EventRankingInfo>		eventRankingDictionary;
	public CurrentEventCharacterProgress 			currentEventCharacterProgress;
	public OneselfEventRankingInfo 	oneselfEventRankingInfo;
	/// <summary>
	/// Page counters and ranking_point are value fields, so unlike the references above they read
	/// as 0 rather than null before being set.
	/// </summary>
	public int 										currentMonthRankingPage;
	public int 										totalRankingPage;
	public int 										voteRankingTotalPage;
	public int 										ranking_point;
	public int 										eventRankingTotalPage;
	public int 										messageBoxCount;
	public VoteRankingInfo 	voteRankingInfo;
	public CurrentGroupRankingInfo currentGroupRankingInfo;
	public OneselfVoteRankingInfo 					oneselfVoteRankingInfo;
	public PlayerJacketLimit 	playerJacketLimit;
	public PlayerLoginBonusInfo playerLoginBonusInfo;
	public APIInfoData 	apiInfo;
	/// <summary>
	/// Read by PlayerDataSetter.SetPlayer for the free ticket check each time a player is stored.
	/// </summary>
	public SystemInfoData systemInfo;

}
