/*
 * Builds the in-memory copy of the sign-in response. Init takes the raw server response, and
 * GetPlayerSignInResponseData copies its scalar fields and turns each list into a key-indexed
 * dictionary through PlayerDataConvertor. The result is kept in a static field that other code
 * reads. Because the data is static, one sign-in state exists per process, and each Init replaces
 * it entirely.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;

namespace Game.Common.Data
{
    public class PlayerData
    {
        /// <summary>
        /// Static and not assigned anywhere in this class.
        /// </summary>
        public static string                    playerUuid;
        /// <summary>
        /// Null until Init runs; reading a member through it before then throws
        /// NullReferenceException.
        /// </summary>
        public static PlayerSignInResponseData  playerSignInResponseData;
        /// <summary>
        /// Instances carry no state; all members are static.
        /// </summary>
        public PlayerData()
        {
        }

        /// <summary>
        /// API_INFO, SYSTEM_INFO and the single values under UPDATE_INFO are assigned as they are.
        /// Every list goes through a PlayerDataConvertor method keyed by id or player_id, and a
        /// null list becomes an empty dictionary. Both ranking lists share
        /// ConvertPlayerRankingList. A null response or UPDATE_INFO throws NullReferenceException,
        /// and a duplicate key throws ArgumentException from Dictionary.Add.
        /// </summary>
        private static PlayerSignInResponseData GetPlayerSignInResponseData(Game.Api.Model.PlayerSignIn.PlayerSignInResponse playerSignInResponse)
        {
            return new PlayerSignInResponseData()
            {
                apiInfo = playerSignInResponse.API_INFO,
                player = playerSignInResponse.UPDATE_INFO.player,
                currentPlayerCharacterGroupProgress = playerSignInResponse.UPDATE_INFO.current_player_character_group_progress,
                playerJacketLimit = playerSignInResponse.UPDATE_INFO.player_jacket_limit,
				playerLoginBonusInfo = playerSignInResponse.UPDATE_INFO.player_login_bonus_info,
				currentMonthRankingPage = playerSignInResponse.UPDATE_INFO.current_month_ranking_page,
				totalRankingPage = playerSignInResponse.UPDATE_INFO.total_ranking_page,
                voteRankingTotalPage = playerSignInResponse.UPDATE_INFO.vote_ranking_total_page,
                voteRankingInfo = playerSignInResponse.UPDATE_INFO.vote_ranking_info,
                currentGroupRankingInfo = playerSignInResponse.UPDATE_INFO.current_group_ranking_info,
                oneselfVoteRankingInfo = playerSignInResponse.UPDATE_INFO.oneself_vote_ranking_info,
				messageBoxCount = playerSignInResponse.UPDATE_INFO.message_box_count,

                systemInfo = playerSignInResponse.SYSTEM_INFO,

				messageBoxDictionary = PlayerDataConvertor.ConvertMessageBoxDictionary(playerSignInResponse.UPDATE_INFO.message_box_list),
				informationDictionary = PlayerDataConvertor.ConvertInformationDictionary(playerSignInResponse.UPDATE_INFO.information_list),
                playerItemDictionary = PlayerDataConvertor.ConvertPlayerItemDictionary(playerSignInResponse.UPDATE_INFO.player_item_list),
                playerCharacterGroupDictionary = PlayerDataConvertor.ConvertPlayerCharacterGroupDictionary(playerSignInResponse.UPDATE_INFO.player_character_group_list),
                playerAlbumMusicDictionary = PlayerDataConvertor.ConvertPlayerAlbumMusicDictionary(playerSignInResponse.UPDATE_INFO.player_album_music_list),
                playerAlbumCGInfoDictionary = PlayerDataConvertor.ConvertPlayerAlbumCGInfoDictionary(playerSignInResponse.UPDATE_INFO.player_album_cg_info_list),
                playerEndingDictionary = PlayerDataConvertor.ConvertPlayerEndingDictionary(playerSignInResponse.UPDATE_INFO.player_ending_list),
                playerAlbumScenarioInfoDictionary = PlayerDataConvertor.ConvertPlayerAlbumScenarioInfoDictionary(playerSignInResponse.UPDATE_INFO.player_album_scenario_info_list),
                playerSaveDictionary = PlayerDataConvertor.ConvertPlayerSaveDictionary(playerSignInResponse.UPDATE_INFO.player_save_list),
                playerAlbumJacketSaveDictionary = PlayerDataConvertor.ConvertPlayerAlbumJacketSaveDictionary(playerSignInResponse.UPDATE_INFO.player_album_jacket_save_list),
                guestPlayerDictionary = PlayerDataConvertor.ConvertGuestPlayerDictionary(playerSignInResponse.UPDATE_INFO.guest_player_list),
				playerGachaHistoryInfoDictionary = PlayerDataConvertor.ConvertPlayerGchaHistoryDictionary(playerSignInResponse.UPDATE_INFO.player_gacha_history_list),
				playerGachaListDictionary = PlayerDataConvertor.ConvertPlayerGchaListDictionary(playerSignInResponse.UPDATE_INFO.gacha_list),

				currentMonthRankingDictionary = PlayerDataConvertor.ConvertPlayerRankingList(playerSignInResponse.UPDATE_INFO.current_month_ranking_list),
				totalRankingDictionary = PlayerDataConvertor.ConvertPlayerRankingList(playerSignInResponse.UPDATE_INFO.total_ranking_list),
				entryPlayerDictionary = PlayerDataConvertor.ConvertEntryPlayerList(playerSignInResponse.UPDATE_INFO.entry_player_list),
                voteRankingDictionry = PlayerDataConvertor.ConvertVoteRankingList(playerSignInResponse.UPDATE_INFO.vote_ranking_list),
            };

        }

        /// <summary>
        /// The assignment happens only after the whole object is built, so if a conversion throws,
        /// the previous playerSignInResponseData stays in place.
        /// </summary>
        public static void Init(Game.Api.Model.PlayerSignIn.PlayerSignInResponse playerSignInResponse)
        {
            playerSignInResponseData = GetPlayerSignInResponseData(playerSignInResponse);
        }
    }
}
