/*
 * Fills one ranking row from either a fan-ranking entry or a vote-ranking entry: the player name,
 * a score formatted by NumberFormat, the rank with a badge background, and a jacket image built
 * from material ids. Both setters build the same BELRankingJacketImage and pass it to
 * ShowJacketImage, which turns the ids into image names, clears the container and creates a new
 * jacket. The rankingType stored by the setter decides what a tap on the jacket opens, so the
 * setter and the type passed in must match: fan types read rankingInfo and the vote type reads
 * voteRanking.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.Model;
using Game.Common.ConstDef;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.MyJacketImage;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Jacket;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Main.Ranking
{
	public class RankingThumb : MonoBehaviour
	{
		public GameObject jacketContainer;
		public Image rankingBgImage;
		public Text palyerName;
		public Text playerRankingValue;
		public Text rankingNumValue;
		public Text playerRankingText;
		/// <summary>
		/// Jacket created by the last ShowJacketImage call; DefaultCharacterFrontIndex lays out
		/// this object, so it must be set before that call.
		/// </summary>
		private GameObject jacketImageGameObject;
		/// <summary>
		/// Only the field matching the last setter is refreshed; the other keeps whatever an
		/// earlier call stored.
		/// </summary>
		private RankingList rankingInfo;
		private VoteRanking voteRanking;
		/// <summary>
		/// Chooses which detail popup OnPointerClick opens.
		/// </summary>
		private RankingDataType rankingType;
		private void Start()
		{
			// The jacketContainer must carry a Button, and its clicks go to OnPointerClick.
			this.jacketContainer.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnPointerClick));
		}
		public void SetRankingData(RankingDataType rankingType, RankingList rankingInfo)
		{
			this.rankingInfo = rankingInfo;
			this.rankingType = rankingType;
			this.palyerName.text = rankingInfo.player_name;
			this.playerRankingValue.text = NumberFormat.NumberThreeSprite(rankingInfo.total_fan_num);
			this.rankingNumValue.text = rankingInfo.rank.ToString();
			this.SetRankingNumBg(rankingInfo.rank);
			this.playerRankingText.text = LanguageJP.RANKING_RANKINGLIST_FANSNUMTEXT;
			int leftIndex;
			int rightIndex = 0;
			// The list order is not taken as left and right: index 0 is the left character only
			// when its id matches left_m_character_id, otherwise index 1 is. Both branches read
			// indices 0 and 1, so the list needs at least two entries.
			if (rankingInfo.left_m_character_id == rankingInfo.player_character_list[0].m_character_id)
			{
				leftIndex = 0;
				rightIndex = 1;
			}
			else
			{
				leftIndex = 1;
				rightIndex = 0;
			}
			BELRankingJacketImage jacketImage = new BELRankingJacketImage
			{
				m_character_group_id = rankingInfo.m_character_group_id,
				before_m_character_id = rankingInfo.before_m_character_id,
				left_m_character_id = rankingInfo.left_m_character_id,
				right_m_character_id = JacketCharacterData.GetRightCharacterId(rankingInfo.m_character_group_id, rankingInfo.left_m_character_id),
				character_1_body_m_jacket_material_id = rankingInfo.player_character_list[leftIndex].body_m_jacket_material_id,
				character_2_body_m_jacket_material_id = rankingInfo.player_character_list[rightIndex].body_m_jacket_material_id,
				character_1_face_m_jacket_material_id = rankingInfo.player_character_list[leftIndex].face_m_jacket_material_id,
				character_2_face_m_jacket_material_id = rankingInfo.player_character_list[rightIndex].face_m_jacket_material_id,
				character_1_making_m_jacket_material_id = rankingInfo.player_character_list[leftIndex].making_m_jacket_material_id,
				character_2_making_m_jacket_material_id = rankingInfo.player_character_list[rightIndex].making_m_jacket_material_id,
				background_m_jacket_material_id = rankingInfo.background_m_jacket_material_id,
				effect_m_jacket_material_id = rankingInfo.effect_m_jacket_material_id,
				logo_m_jacket_material_id = rankingInfo.logo_m_jacket_material_id
			};
			this.ShowJacketImage(jacketImage);
		}
		public void SetVoteData(RankingDataType rankingType, VoteRanking voteRanking)
		{
			this.rankingType = rankingType;
			this.voteRanking = voteRanking;
			this.palyerName.text = voteRanking.player_name;
			this.playerRankingValue.text = NumberFormat.NumberThreeSprite(voteRanking.vote_num);
			this.rankingNumValue.text = voteRanking.rank.ToString();
			this.SetRankingNumBg(voteRanking.rank);
			this.playerRankingText.text = LanguageJP.RANKING_VOTERESULT_VOTENUMTEXT;
			// Vote entries already carry separate material ids for each side, so no index matching
			// is needed here.
			BELRankingJacketImage jacketImage = new BELRankingJacketImage
			{
				m_character_group_id = voteRanking.m_character_group_id,
				before_m_character_id = voteRanking.before_m_character_id,
				left_m_character_id = voteRanking.left_m_character_id,
				right_m_character_id = JacketCharacterData.GetRightCharacterId(voteRanking.m_character_group_id, voteRanking.left_m_character_id),
				character_1_body_m_jacket_material_id = voteRanking.character_1_body_m_jacket_material_id,
				character_2_body_m_jacket_material_id = voteRanking.character_2_body_m_jacket_material_id,
				character_1_face_m_jacket_material_id = voteRanking.character_1_face_m_jacket_material_id,
				character_2_face_m_jacket_material_id = voteRanking.character_2_face_m_jacket_material_id,
				character_1_making_m_jacket_material_id = voteRanking.character_1_making_m_jacket_material_id,
				character_2_making_m_jacket_material_id = voteRanking.character_2_making_m_jacket_material_id,
				background_m_jacket_material_id = voteRanking.background_m_jacket_material_id,
				effect_m_jacket_material_id = voteRanking.effect_m_jacket_material_id,
				logo_m_jacket_material_id = voteRanking.logo_m_jacket_material_id
			};
			this.ShowJacketImage(jacketImage);
		}
		private void SetRankingNumBg(int renkNum)
		{
			// Ranks 1 to 3 get their own background and hide the number text. Any other value,
			// including 0 or a negative rank, gets the default background with the number shown;
			// for example, rank 4 shows "4".
			switch (renkNum)
			{
			case 1:
				this.rankingBgImage.sprite = PrefabImage.Get("Game/Main/Ranking/Prefab/Image/ranking_num_area_1");
				this.rankingNumValue.gameObject.SetActive(false);
				break;
			case 2:
				this.rankingBgImage.sprite = PrefabImage.Get("Game/Main/Ranking/Prefab/Image/ranking_num_area_2");
				this.rankingNumValue.gameObject.SetActive(false);
				break;
			case 3:
				this.rankingBgImage.sprite = PrefabImage.Get("Game/Main/Ranking/Prefab/Image/ranking_num_area_3");
				this.rankingNumValue.gameObject.SetActive(false);
				break;
			default:
				this.rankingBgImage.sprite = PrefabImage.Get("Game/Main/Ranking/Prefab/Image/ranking_num_area_default");
				this.rankingNumValue.gameObject.SetActive(true);
				break;
			}
		}
		private void OnPointerClick()
		{
			RankingDataType rankingDataType = this.rankingType;
			// The fan ranking types open the fans detail and the vote type opens the vote detail.
			// Any other type ignores the tap.
			if (rankingDataType != RankingDataType.monthlyRankingData && rankingDataType != RankingDataType.totalRankingData)
			{
				if (rankingDataType != RankingDataType.voteRankingData)
				{
					return;
				}
				GameObject voteDetailObject = GameObjectFactory.Create("Game/Main/Ranking/Prefab/RankingVoteItemDetail", SceneConstant.UIContainer.transform);
				RankingVoteItemDetail voteDetail = voteDetailObject.GetComponent<RankingVoteItemDetail>();
				voteDetail.SetData(this.voteRanking);
			}
			else
			{
				// Fan taps are held back while the Ranking page exists and its canClick is false;
				// RankingTotal sets it true half a second after starting. If no Ranking page is
				// found, the tap goes through.
				Transform rankingPage = SceneConstant.sceneContainer.pageContainer.FindChild("Ranking");
				if (rankingPage != null && !rankingPage.GetComponent<Ranking>().canClick)
				{
					return;
				}
				GameObject fansDetailObject = GameObjectFactory.Create("Game/Main/Ranking/Prefab/RankingFansItemDetail", SceneConstant.UIContainer.transform);
				RankingFansItemDetail fansDetail = fansDetailObject.GetComponent<RankingFansItemDetail>();
				fansDetail.SetData(this.rankingInfo);
			}
		}
		private void ShowJacketImage(BELRankingJacketImage rankingJacketImage)
		{
			// Each character layer name combines the character id with the material image list for
			// that slot; slot 1 belongs to the left character and slot 2 to the right.
			string leftCharacterBodyImage = JacketCharacterData.GetImageName(rankingJacketImage.left_m_character_id, MasterData.GetMJacketMaterialImage(rankingJacketImage.character_1_body_m_jacket_material_id));
			string leftCharacterFaceImage = JacketCharacterData.GetImageName(rankingJacketImage.left_m_character_id, MasterData.GetMJacketMaterialImage(rankingJacketImage.character_1_face_m_jacket_material_id));
			string leftCharacterMakingImage = JacketCharacterData.GetImageName(rankingJacketImage.left_m_character_id, MasterData.GetMJacketMaterialImage(rankingJacketImage.character_1_making_m_jacket_material_id));
			string rightCharacterBodyImage = JacketCharacterData.GetImageName(rankingJacketImage.right_m_character_id, MasterData.GetMJacketMaterialImage(rankingJacketImage.character_2_body_m_jacket_material_id));
			string rightCharacterFaceImage = JacketCharacterData.GetImageName(rankingJacketImage.right_m_character_id, MasterData.GetMJacketMaterialImage(rankingJacketImage.character_2_face_m_jacket_material_id));
			string rightCharacterMakingImage = JacketCharacterData.GetImageName(rankingJacketImage.right_m_character_id, MasterData.GetMJacketMaterialImage(rankingJacketImage.character_2_making_m_jacket_material_id));
			string backgroundImage;
			// An id of 0 means no layer and gives an empty name; otherwise the first image entry
			// of the material is used. Effect and logo follow the same rule.
			if (rankingJacketImage.background_m_jacket_material_id == 0)
			{
				backgroundImage = string.Empty;
			}
			else
			{
				backgroundImage = MasterData.GetMJacketMaterialImage(rankingJacketImage.background_m_jacket_material_id)[0].image_resource_name;
			}
			string effectImage;
			if (rankingJacketImage.effect_m_jacket_material_id == 0)
			{
				effectImage = string.Empty;
			}
			else
			{
				effectImage = MasterData.GetMJacketMaterialImage(rankingJacketImage.effect_m_jacket_material_id)[0].image_resource_name;
			}
			string logoImage;
			if (rankingJacketImage.logo_m_jacket_material_id == 0)
			{
				logoImage = string.Empty;
			}
			else
			{
				logoImage = MasterData.GetMJacketMaterialImage(rankingJacketImage.logo_m_jacket_material_id)[0].image_resource_name;
			}
			// Children are destroyed from the last index down, so a jacket from an earlier setter
			// call is removed and repeated calls don't stack jackets.
			for (int i = this.jacketContainer.transform.childCount; i > 0; i--)
			{
				UnityEngine.Object.Destroy(this.jacketContainer.transform.GetChild(i - 1).gameObject);
			}
			JacketData jacketData = new JacketData(leftCharacterBodyImage, leftCharacterFaceImage, leftCharacterMakingImage, rightCharacterBodyImage, rightCharacterFaceImage, rightCharacterMakingImage, backgroundImage, effectImage, logoImage);
			this.jacketImageGameObject = JacketImage.Create(jacketData, this.jacketContainer.transform, false);
			// Shrinks the jacket to 90% inside its container.
			this.jacketImageGameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			this.DefaultCharacterFrontIndex(rankingJacketImage);
		}
		private void DefaultCharacterFrontIndex(BELRankingJacketImage jacketImage)
		{
			// Passes true to IndexLayout when before_m_character_id is the left character and
			// false otherwise; it needs jacketImageGameObject, so it must follow
			// JacketImage.Create.
			if (jacketImage.before_m_character_id == jacketImage.left_m_character_id)
			{
				JacketImage.IndexLayout(true, this.jacketImageGameObject);
			}
			else
			{
				JacketImage.IndexLayout(false, this.jacketImageGameObject);
			}
		}
		private void OnDestroy()
		{
			// UnityEvent removal matches by target and method, so this new delegate removes the
			// one added in Start.
			this.jacketContainer.GetComponent<Button>().onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnPointerClick));
		}
		/// <summary>
		/// Re-running the setter rewrites every text and rebuilds the jacket; the old jacket
		/// children are cleared first.
		/// </summary>
		public void UpdateItem(RankingDataType rankingType, RankingList rankingInfo)
		{
			this.SetRankingData(rankingType, rankingInfo);
		}
		public void UpdateVoteItem(RankingDataType rankingType, VoteRanking VoteRankingInfo)
		{
			this.SetVoteData(rankingType, VoteRankingInfo);
		}
	}
}
