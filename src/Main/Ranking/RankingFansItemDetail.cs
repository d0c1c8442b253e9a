/*
 * Shows one ranking entry in a popup: the player name, jacket points and fan counts, a composed
 * jacket image and a panel per character with a favor heart, name, faces, favor percent and fan
 * count. SetData must be called with the entry; it decides which of the first two items of
 * player_character_list goes on the left by matching left_m_character_id against item 0, stores
 * both characters and their master data, and starts two coroutines. SetFavorPoint fills the two
 * panels, while GetJacketImageSource gathers the material ids into a BELRankingJacketImage that
 * ShowJacketImage turns into image names, a JacketImage object and a front-back layer order. The
 * close button destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Game.Common.MasterEntities;
using Game.Common.Api.Model;
using Game.Common.GlobalData;
using Game.Common.MyJacketImage;
using Game.Util;
using Game.Main.StoryPage;
using Game.Main.Jacket;
using Game.Api.Model.PlayerSignIn;


namespace Game.Main.Ranking{
	public class RankingFansItemDetail : MonoBehaviour {

		public Button closeBtn;

		public GameObject jacketContainer;
		/// <summary>
		/// Set by ShowJacketImage and then re-layered by DefaultCharacterFrontIndex.
		/// </summary>
		private GameObject jacketImageGameObject;

		public Text playerName;
		public Text jacketPointValue;
		public Text totalFansValue;
		public Text currentFansValue;

		private RankingList rankingInfo;

		//ジャケット画像の左キャラ、右キャラが入れ替わる対策
		private int leftPlayerIndex;
		private int rightPlayerIndex;
		/// <summary>
		/// Set in SetData before SetFavorPoint starts, which reads both.
		/// </summary>
		private PlayerCharacter leftPlayer;
		private PlayerCharacter rightPlayer;


		#region 左キャラ用
		public Image favorHeart_left;
		public Text favorValueText_left;
		public Image charaFace_left;
		public Image face_left;
		public Image charaName_left;

		public Text fanNum_left;
		#endregion

		#region 右キャラ用
		public Image favorHeart_right;
		public Text favorValueText_right;
		public Image charaFace_right;
		public Image face_right;
		public Image charaName_right;

		public Text fanNum_right;
		#endregion

		/// <summary>
		/// Master data for the left and right characters; their image_resource_name forms the
		/// sprite paths.
		/// </summary>
		private MCharacter characterA;
		private MCharacter characterB;



		/// <summary>
		/// The listener added here is removed in OnDestroy.
		/// </summary>
		void Start () {
			closeBtn.onClick.AddListener (CloseBtnClickHandler);

		}

		public void SetData(RankingList rankingInfo){
			this.rankingInfo = rankingInfo;
			playerName.text = rankingInfo.player_name;

			// data_1 実績数字
			jacketPointValue.text = NumberFormat.NumberThreeSprite(rankingInfo.jacket_point);
			totalFansValue.text = NumberFormat.NumberThreeSprite(rankingInfo.total_fan_num);
			currentFansValue.text = NumberFormat.NumberThreeSprite(rankingInfo.month_fan_num);

			//女優キャラ情報（左右どちらを表示するか決定）
			//ジャケットの女優キャラの左右を入れ替える場合がある
			if (rankingInfo.left_m_character_id == rankingInfo.player_character_list [0].m_character_id) {
				this.leftPlayerIndex = 0;
				this.rightPlayerIndex = 1;
			} else {
				this.leftPlayerIndex = 1;
				this.rightPlayerIndex = 0;
			}
			//女優そのもののデータ
			this.leftPlayer = rankingInfo.player_character_list[leftPlayerIndex];
			this.rightPlayer = rankingInfo.player_character_list[rightPlayerIndex];

			//女優マスターのID（左右どちらを表示するか決定）
			this.characterA = MasterData.GetMcharacter (rankingInfo.player_character_list [leftPlayerIndex].m_character_id);
			this.characterB = MasterData.GetMcharacter (rankingInfo.player_character_list [rightPlayerIndex].m_character_id);

			// Both coroutines do all their work before their first yield, so the panels and the
			// jacket are set before SetData returns.
			StartCoroutine(SetFavorPoint ());
			StartCoroutine (GetJacketImageSource ());
		}

		//ジャケット画像名を取得
		private IEnumerator GetJacketImageSource(){
			// Repeats the left and right choice of SetData, so character_1 here is the left
			// player.
			int rightIndex = 0;
			int leftIndex;

			if (rankingInfo.left_m_character_id == rankingInfo.player_character_list [0].m_character_id) {
				leftIndex = 0;
				rightIndex = 1;
			} else {
				leftIndex = 1;
				rightIndex = 0;
			}

			//ジャケットの画像登録のメソッドに投げるデータ
			BELRankingJacketImage voteJacketImage = new BELRankingJacketImage();

			BELRankingJacketImage rankingJacketImage = new BELRankingJacketImage ();
			rankingJacketImage.m_character_group_id = this.rankingInfo.m_character_group_id;
			rankingJacketImage.before_m_character_id = this.rankingInfo.before_m_character_id;
			rankingJacketImage.left_m_character_id = this.rankingInfo.left_m_character_id;
			// The right id comes from the character group through JacketCharacterData, not from
			// the right list item.
			rankingJacketImage.right_m_character_id = JacketCharacterData.GetRightCharacterId(rankingInfo.m_character_group_id, rankingInfo.left_m_character_id);

			// character_1 fields take the left item's materials and character_2 fields the right
			// item's.
			rankingJacketImage.character_1_body_m_jacket_material_id = this.rankingInfo.player_character_list[leftIndex].body_m_jacket_material_id;
			rankingJacketImage.character_2_body_m_jacket_material_id = this.rankingInfo.player_character_list[rightIndex].body_m_jacket_material_id;

			rankingJacketImage.character_1_face_m_jacket_material_id = this.rankingInfo.player_character_list[leftIndex].face_m_jacket_material_id;
			rankingJacketImage.character_2_face_m_jacket_material_id = this.rankingInfo.player_character_list[rightIndex].face_m_jacket_material_id;

			rankingJacketImage.character_1_making_m_jacket_material_id = this.rankingInfo.player_character_list[leftIndex].making_m_jacket_material_id;
			rankingJacketImage.character_2_making_m_jacket_material_id = this.rankingInfo.player_character_list[rightIndex].making_m_jacket_material_id;

			rankingJacketImage.background_m_jacket_material_id = this.rankingInfo.background_m_jacket_material_id;
			rankingJacketImage.effect_m_jacket_material_id = this.rankingInfo.effect_m_jacket_material_id;
			rankingJacketImage.logo_m_jacket_material_id = this.rankingInfo.logo_m_jacket_material_id;

			//ジャケット画像を表示させる命令
			ShowJacketImage (rankingJacketImage);

			yield return 1;
		}

		/// <summary>
		/// Shows jacket image.
		/// </summary>
		/// <param name="rankingJacketImage">Ranking jacket image data.</param>
		private void ShowJacketImage(BELRankingJacketImage rankingJacketImage){
			// Each part name is built from the side's character id and the image list of that
			// part's material id.
			string leftBodyName = JacketCharacterData.GetImageName (rankingJacketImage.left_m_character_id, MasterData.GetMJacketMaterialImage (rankingJacketImage.character_1_body_m_jacket_material_id));
			string leftFaceName = JacketCharacterData.GetImageName (rankingJacketImage.left_m_character_id, MasterData.GetMJacketMaterialImage (rankingJacketImage.character_1_face_m_jacket_material_id));
			string leftMakingName = JacketCharacterData.GetImageName (rankingJacketImage.left_m_character_id, MasterData.GetMJacketMaterialImage (rankingJacketImage.character_1_making_m_jacket_material_id));

			string rightBodyName = JacketCharacterData.GetImageName (rankingJacketImage.right_m_character_id, MasterData.GetMJacketMaterialImage (rankingJacketImage.character_2_body_m_jacket_material_id));
			string rightFaceName = JacketCharacterData.GetImageName (rankingJacketImage.right_m_character_id, MasterData.GetMJacketMaterialImage (rankingJacketImage.character_2_face_m_jacket_material_id));
			string rightMakingName = JacketCharacterData.GetImageName (rankingJacketImage.right_m_character_id, MasterData.GetMJacketMaterialImage (rankingJacketImage.character_2_making_m_jacket_material_id));

			string backgroundName;
			// A material id of 0 means no layer and gives an empty name; otherwise the first image
			// of that material names the resource. Effect and logo follow the same rule.
			if(rankingJacketImage.background_m_jacket_material_id == 0){
				backgroundName = string.Empty;
			}else{
				backgroundName = MasterData.GetMJacketMaterialImage (rankingJacketImage.background_m_jacket_material_id)[0].image_resource_name;
			}

			string effectName;
			if(rankingJacketImage.effect_m_jacket_material_id == 0){
				effectName = string.Empty;
			}else{
				effectName = MasterData.GetMJacketMaterialImage (rankingJacketImage.effect_m_jacket_material_id)[0].image_resource_name;
			}

			string logoName;
			if(rankingJacketImage.logo_m_jacket_material_id == 0){
				logoName = string.Empty;
			}else{
				logoName = MasterData.GetMJacketMaterialImage (rankingJacketImage.logo_m_jacket_material_id)[0].image_resource_name;
			}

			//JacketImageを生成する
			JacketData jacketData = new JacketData (leftBodyName, leftFaceName, leftMakingName, rightBodyName, rightFaceName, rightMakingName, backgroundName, effectName, logoName);
			// The jacket is created inside jacketContainer and scaled to 0.875 below.
			jacketImageGameObject = JacketImage.Create (jacketData, jacketContainer.transform, false);

			jacketImageGameObject.transform.localScale = new Vector3 (0.875F, 0.875F, 0.875F);

			JacketPhoto jPhotoScript = jacketImageGameObject.GetComponent<JacketPhoto> ();
			// The jacket's own background is switched on through its JacketPhoto component.
			jPhotoScript.ShowJacketBg (true);

			DefaultCharacterFrontIndex (rankingJacketImage);
		}

		//登録された「告白した女優の前後関係」を元に表示順を替える処理（キャラ別に貼っている場合は、contaninterに対してキャラの前後で並び順の専用処理で制御する）
		private void DefaultCharacterFrontIndex(BELRankingJacketImage jacketImage){
			// When the before character is the left one IndexLayout gets true; any other id,
			// including the right one, gives false.
			if (jacketImage.before_m_character_id == jacketImage.left_m_character_id) {
				JacketImage.IndexLayout (true, jacketImageGameObject);
			} else {
				JacketImage.IndexLayout (false, jacketImageGameObject);
			}
		}

		private IEnumerator SetFavorPoint(){

			#region 女優キャラAのデータ
			//女優としてのFavorPoint
			float charaALevel = GetPointLevel(leftPlayer.favor_point);
			// Example: favor 45 gives level 60, sprite heart_60 and scale 0.6; the float level
			// prints its digits with no decimal part.
			float charaAScale = charaALevel/100;

			this.favorHeart_left.sprite = PrefabImage.Get (string.Format("Game/Main/StoryPage/Prefab/Image/heart_{0}", charaALevel.ToString()));
			this.favorHeart_left.transform.localScale = new Vector3 (charaAScale, charaAScale, charaAScale);

			//名前と顔
			this.charaName_left.sprite = PrefabImage.Get (string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", characterA.image_resource_name));
			// SetNativeSize sizes the name image to its new sprite.
			this.charaName_left.SetNativeSize ();
			//顔イラスト（基本）
			this.charaFace_left.sprite = PrefabImage.Get (string.Format("Game/Main/StoryPage/Prefab/Image/{0}_0", characterA.image_resource_name));

			//顔イラスト（レベルに応じた顔を表示するかどうか）
			string aFaceImageName = GetFaceImage(leftPlayer.favor_point);
			// Example: favor 45 gives _30, so the path is the resource name plus _30; favor 25
			// gives an empty suffix and the face object is hidden instead.
			if (!string.IsNullOrEmpty (aFaceImageName)) {
				this.face_left.sprite = PrefabImage.Get (string.Format ("Game/Main/StoryPage/Prefab/Image/{0}{1}", characterA.image_resource_name, aFaceImageName));
			} else {
				this.face_left.gameObject.SetActive (false);
			}

			// The raw favor point is shown with a percent sign, e.g. 45 becomes 45%.
			this.favorValueText_left.text = leftPlayer.favor_point.ToString () + "%";
			// data_1 実績数字
			fanNum_left.text = NumberFormat.NumberThreeSprite(leftPlayer.fan_num);
			#endregion

			#region 女優キャラBのデータ
			//女優としてのFavorPoint
			float charaBLevel = GetPointLevel(rightPlayer.favor_point);
			// The right panel repeats the left panel's rules with rightPlayer and characterB.
			float charaBScale = charaBLevel/100;

			this.favorHeart_right.sprite = PrefabImage.Get (string.Format("Game/Main/StoryPage/Prefab/Image/heart_{0}", charaBLevel.ToString()));
			this.favorHeart_right.transform.localScale = new Vector3 (charaBScale, charaBScale, charaBScale);

			//名前と顔
			this.charaName_right.sprite = PrefabImage.Get (string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", characterB.image_resource_name));
			this.charaName_right.SetNativeSize ();
			//顔イラスト（基本）
			this.charaFace_right.sprite = PrefabImage.Get (string.Format("Game/Main/StoryPage/Prefab/Image/{0}_0", characterB.image_resource_name));

			//顔イラスト（レベルに応じた顔を表示するかどうか）
			string bFaceImageName = GetFaceImage(rightPlayer.favor_point);
			if (!string.IsNullOrEmpty (bFaceImageName)) {
				this.face_right.sprite = PrefabImage.Get (string.Format ("Game/Main/StoryPage/Prefab/Image/{0}{1}", characterB.image_resource_name, bFaceImageName));
			} else {
				this.face_right.gameObject.SetActive (false);
			}

			this.favorValueText_right.text = rightPlayer.favor_point.ToString () + "%";
			// data_1 実績数字
			fanNum_right.text = NumberFormat.NumberThreeSprite(rightPlayer.fan_num);
			#endregion

			yield return 1;
		}
			

		/// <summary>
		/// Maps a favor point to a heart level: up to 20 gives 20, 21 to 40 gives 40, 41 to 60
		/// gives 60, 61 to 80 gives 80, 81 to 95 gives 95 and above 95 gives 100; zero and negative
		/// points give 20.
		/// </summary>
		private float GetPointLevel(int point){
			if (point <= 20) {
				return 20F;
			} else if (point <= 40) {
				return 40F;
			}else if(point <= 60){
				return 60F;
			}else if(point <= 80){
				return 80F;
			}else if(point <= 95){
				return 95F;
			}else{
				return 100F;
			}
		}

		/// <summary>
		/// Maps a favor point to a face suffix: up to 30 gives an empty string, 31 to 60 gives _30,
		/// 61 to 90 gives _60 and above 90 gives _90.
		/// </summary>
		private string GetFaceImage(int point){
			if (point <= 30) {
				return "";
			} else if (point <= 60) {
				return "_30";
			}else if(point <= 90){
				return "_60";
			}else{
				return "_90";
			}
		}

		void CloseBtnClickHandler(){
			// Destroying the popup object also runs OnDestroy, which removes this listener.
			Destroy (this.gameObject);
		}

		void OnDestroy(){
			closeBtn.onClick.RemoveListener (CloseBtnClickHandler);
		}
	}
}
