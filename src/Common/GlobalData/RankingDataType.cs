namespace Game.Common.GlobalData
{
	/// <summary>
	/// ランキングのタイプ
	/// </summary>
	public enum RankingDataType
	{
		/// <summary>
		/// おっかけランキング
		/// </summary>
		monthlyRankingData = 1,

		/// <summary>
		/// おっかけランキング
		/// </summary>
		totalRankingData = 2,
		
		/// <summary>
		/// 投票ランキング
		/// </summary>
		voteRankingData = 3,
	}
}
