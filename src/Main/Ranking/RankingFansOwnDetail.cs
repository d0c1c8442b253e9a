/*
 * Shows the local player's own ranking in a popup: the name, this month's and total fan counts and
 * ranks, and the jacket of the current character group. Awake picks that group from the stored
 * group dictionary and decides which of its first two characters is on the left, before Start
 * needs it. Start fills the texts, showing the not-ranked text where a rank is 0, and starts
 * ShowJacketImage, which resolves each layer's image name, creates the jacket and sets which
 * character is in front.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Game.Common.MyJacketImage;
using Game.Common.GlobalData;
using Game.Api.Model.PlayerSignIn;
using Game.Main.Jacket;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.MasterEntities;
using Game.Util;
using Game.Common.Language;

namespace Game.Main.Ranking{

	public class RankingFansOwnDetail : MonoBehaviour {

		public Button closeBtn;

		public GameObject jacketContainer;
		private GameObject jacketImageGameObject;

		public Text playerName;

		public Text currentMonthFans;
		public Text currentMonthRanking;
		public Text currentUnitText;

		public Text totalFans;
		public Text totalRanking;
		public Text totalUnitText;

		private PlayerCharacterGroup currentPlayerCharacterGroup;

		//ジャケット画像の左キャラ、右キャラが入れ替わる対策
		private int leftPersonIndex;
		/// <summary>
		/// Fixed in Awake and read by ShowJacketImage to pick the left and right list items.
		/// </summary>
		private int rightPersonIndex;

		void Awake () {
			this.currentPlayerCharacterGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup (PlayerDataGetter.GetPlayerCharacterGroupDictionary ());

			// Only item 0 is compared: if it is not the left character, item 1 is taken as left,
			// so the group needs at least two characters.
			if (this.currentPlayerCharacterGroup.left_m_character_id == this.currentPlayerCharacterGroup.player_character_list[0].m_character_id) {
				this.leftPersonIndex = 0;
				this.rightPersonIndex = 1;
			} else {
				this.leftPersonIndex = 1;
				this.rightPersonIndex = 0;
			}
		}
		void Start () {
			closeBtn.onClick.AddListener (CloseBtnClickHandler);

			Player player = PlayerDataGetter.GetPlayer ();
			// First and last name are joined with one space.
			playerName.text = player.first_name + " " + player.last_name;

			CurrentGroupRankingInfo ownRankingInfo = PlayerDataGetter.GetCurrentGroupRankingInfo ();
			currentMonthFans.text = NumberFormat.NumberThreeSprite(ownRankingInfo.month_fan_num);
			// A rank of 0 hides the number and puts the not-ranked text in the unit label; the fan
			// count is shown either way. Total rank follows the same rule.
			if (ownRankingInfo.month_rank == 0) {
				currentMonthRanking.gameObject.SetActive (false);
				currentUnitText.text = LanguageJP.RANKING_NOTRANKING;
			} else {
				currentMonthRanking.text = NumberFormat.NumberThreeSprite(ownRankingInfo.month_rank);
			}

			totalFans.text = NumberFormat.NumberThreeSprite(ownRankingInfo.total_fan_num);
			if (ownRankingInfo.total_rank == 0) {
				totalRanking.gameObject.SetActive (false);
				totalUnitText.text = LanguageJP.RANKING_NOTRANKING;
			} else {
				totalRanking.text = NumberFormat.NumberThreeSprite(ownRankingInfo.total_rank);
			}


			// The jacket is built after the texts; its coroutine does all its work before its
			// first yield.
			StartCoroutine (ShowJacketImage ());
		}

		private IEnumerator ShowJacketImage(){
			PlayerCharacter leftPlayer = this.currentPlayerCharacterGroup.player_character_list [this.leftPersonIndex];
			PlayerCharacter rightPlayer = this.currentPlayerCharacterGroup.player_character_list [this.rightPersonIndex];
			MCharacter characterA = MasterData.GetMcharacter (this.currentPlayerCharacterGroup.player_character_list[leftPersonIndex].m_character_id);
			MCharacter characterB = MasterData.GetMcharacter (this.currentPlayerCharacterGroup.player_character_list[rightPersonIndex].m_character_id);

			// Each name pairs the side's own character id with its material's image list; unlike
			// the item popup, the right id here is taken from the right list item.
			string leftBodyName = JacketCharacterData.GetImageName (leftPlayer.m_character_id, MasterData.GetMJacketMaterialImage (leftPlayer.body_m_jacket_material_id));
			string leftFaceName = JacketCharacterData.GetImageName (leftPlayer.m_character_id, MasterData.GetMJacketMaterialImage (leftPlayer.face_m_jacket_material_id));
			string leftMakingName = JacketCharacterData.GetImageName (leftPlayer.m_character_id, MasterData.GetMJacketMaterialImage (leftPlayer.making_m_jacket_material_id));

			string rightBodyName = JacketCharacterData.GetImageName (rightPlayer.m_character_id, MasterData.GetMJacketMaterialImage (rightPlayer.body_m_jacket_material_id));
			string rightFaceName = JacketCharacterData.GetImageName (rightPlayer.m_character_id, MasterData.GetMJacketMaterialImage (rightPlayer.face_m_jacket_material_id));
			string rightMakingName = JacketCharacterData.GetImageName (rightPlayer.m_character_id, MasterData.GetMJacketMaterialImage (rightPlayer.making_m_jacket_material_id));

			string backgroundName;
			// An id of 0 means no background and gives an empty name; otherwise the first image of
			// that material is used. Effect and logo follow the same rule.
			if(currentPlayerCharacterGroup.background_m_jacket_material_id == 0){
				backgroundName = string.Empty;
			}else{
				backgroundName = MasterData.GetMJacketMaterialImage (currentPlayerCharacterGroup.background_m_jacket_material_id)[0].image_resource_name;
			}

			string effectName;
			if(currentPlayerCharacterGroup.effect_m_jacket_material_id == 0){
				effectName = string.Empty;
			}else{
				effectName = MasterData.GetMJacketMaterialImage (currentPlayerCharacterGroup.effect_m_jacket_material_id)[0].image_resource_name;
			}

			string logoName;
			if(currentPlayerCharacterGroup.logo_m_jacket_material_id == 0){
				logoName = string.Empty;
			}else{
				logoName = MasterData.GetMJacketMaterialImage (currentPlayerCharacterGroup.logo_m_jacket_material_id)[0].image_resource_name;
			}

			//JacketImageを生成する
			JacketData jacketData = new JacketData (leftBodyName, leftFaceName, leftMakingName, rightBodyName, rightFaceName, rightMakingName, backgroundName, effectName, logoName);
			jacketImageGameObject = JacketImage.Create (jacketData, jacketContainer.transform, false);

			// Scaled to 0.88, slightly larger than the 0.875 used in the item popup.
			jacketImageGameObject.transform.localScale = new Vector3 (0.88F, 0.88F, 0.88F);

			JacketPhoto jPhotoScript = jacketImageGameObject.GetComponent<JacketPhoto> ();
			jPhotoScript.ShowJacketBg (true);

			// Layer order is set only after the jacket exists, as DefaultCharacterFrontIndex works
			// on jacketImageGameObject.
			DefaultCharacterFrontIndex (this.currentPlayerCharacterGroup);

			yield return 1;
		}

		//登録された「告白した女優の前後関係」を元に表示順を替える処理（キャラ別に貼っている場合は、contaninterに対してキャラの前後で並び順の専用処理で制御する）
		private void DefaultCharacterFrontIndex(PlayerCharacterGroup currentPlayerCG){
			// True when the before character is the left one; any other id gives false.
			if (currentPlayerCG.before_m_character_id == currentPlayerCG.left_m_character_id) {
				JacketImage.IndexLayout (true, jacketImageGameObject);
			} else {
				JacketImage.IndexLayout (false, jacketImageGameObject);
			}
		}

		void CloseBtnClickHandler(){
			// Closing destroys the whole popup; OnDestroy then removes the listener.
			Destroy (this.gameObject);
		}

		void OnDestroy(){
			closeBtn.onClick.RemoveListener (CloseBtnClickHandler);
		}

	}
}
