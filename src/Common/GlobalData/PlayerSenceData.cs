/*
 * Session-wide player state held in static fields: chosen names, selected candidate characters,
 * the current character, guest lists and PK histories for normal and event play, fever flags,
 * popup messages already seen, a gacha id and an access token. ClearCache resets only the two
 * names, the selected candidate list and the seen-popup list. Responses, guest lists, counters,
 * fever flags, gachaId and accessToken all keep their values across that call.
 */
using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Enums;
using Game.Common.MasterEntities;
using Game.Main.Prologue;
using System.Collections.Generic;



namespace Game.Common.GlobalData
{
	/// <summary>
	/// Players sence data.
	/// </summary>
	public class PlayerSenceData
	{
		public static string playerFirstName;
		public static string playerLastName;
		//		候补角色
		public static List<CharacterItem> registerSelectedCharacters= new List<CharacterItem>();
		public static MCharacter currentCharacter;
		public static bool IsFirstSelect = true;
        
        /// <summary>
        /// The player response.选择候补角色判断28人随机值
        /// </summary>
        public static BELResponse response;
        public int guestPlayerCount = 4;//参与候补数量
        public static List<int> hadPKGuestList=new List<int>();//已出现PK列表
        public static int totalNum=0;//试用累计次数——即间隔候补次数
		// 可选的guest 角色
		public static List<Game.Api.Model.PlayerSignIn.GuestPlayer> guestPlayerList = new List<Game.Api.Model.PlayerSignIn.GuestPlayer> ();
		// 是否FEVER状态
		public static bool duringFeverTime = false;

        public static bool eventDuringFeverTime = false;//event buid feverTime
        
		// 已知悉的游戏内消息
		public static List<int> hasPopupInformations = new List<int>();

        /// <summary>
        /// The event response.选择候补角色判断28人随机值
        /// </summary>
        public static BELResponse eventResponse;
        
        public static int eventTotalNum=0;//试用累计次数——间隔候补执行次数
        public static List<EventGuestPlayer> eventGuestPlayerList=new List<EventGuestPlayer>();//events可选的guest 角色
        public static List<int> eventHadPKGuestList=new List<int>();//已出现PK列表
        
		public static void ClearCache()
		{
			// Names are reset to empty strings, not null, so readers after a clear get "" rather
			// than a null reference.
			playerFirstName = string.Empty;
			playerLastName = string.Empty;
			registerSelectedCharacters.Clear();
			hasPopupInformations.Clear();
		}

		public static int gachaId = 0;
        public static string accessToken;
	}
}
