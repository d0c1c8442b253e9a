/*
 * Shows the chosen entry's jacket with its background and asks the player to confirm the vote. The
 * creator calls SetData with the entry and assigns confirmClicked. Confirming plays a tap sound,
 * hands the stored entry to that callback and destroys the dialog. Closing plays a cancel sound
 * and destroys it without calling back. Both button listeners are added in Start and removed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Main.Jacket;
using Game.Common.GlobalData;
using Game.Common.MyJacketImage;
using Game.Common.Sound;
using Game.Common.Factory;
using Game.Common.Scene;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Ranking
{
	public class VoteConfirmDlg : MonoBehaviour
	{
		/// <summary>
		/// Signature shared with RankingVoteThumb, which forwards the confirmed entry to its own
		/// owner through a field of this type.
		/// </summary>
		public delegate void ConfirmClickDelegate (EntryPlayer entry);

		public GameObject jacketContainer;
		public Button voteConfirmBtn;
		public Button closeBtn;

		/// <summary>
		/// If it is never assigned, the confirm button does nothing and the dialog stays open.
		/// </summary>
		public ConfirmClickDelegate confirmClicked;

		GameObject jacketImageGameObject;
		EntryPlayer entryPlayer;

		void Start ()
		{
			voteConfirmBtn.onClick.AddListener (VoteConfirmClickHandler);
			closeBtn.onClick.AddListener (CloseBtnClickHandler);
		}

		/// <summary>
		/// Builds the jacket description the same way as the ranking thumb: the right character
		/// comes from the group and left character ids, and every material id is copied unchanged.
		/// It needs nothing set up in Start, so it can run immediately after the dialog is created.
		/// </summary>
		public void SetData (EntryPlayer entry)
		{
			this.entryPlayer = entry;
			BELRankingJacketImage jacketImage = new BELRankingJacketImage ();
			jacketImage.m_character_group_id = entryPlayer.m_character_group_id;
			jacketImage.before_m_character_id = entryPlayer.before_m_character_id;
			jacketImage.left_m_character_id = entryPlayer.left_m_character_id;
			jacketImage.right_m_character_id = JacketCharacterData.GetRightCharacterId (entryPlayer.m_character_group_id, entryPlayer.left_m_character_id);
			jacketImage.character_1_body_m_jacket_material_id = entryPlayer.character_1_body_m_jacket_material_id;
			jacketImage.character_2_body_m_jacket_material_id = entryPlayer.character_2_body_m_jacket_material_id;
			jacketImage.character_1_face_m_jacket_material_id = entryPlayer.character_1_face_m_jacket_material_id;
			jacketImage.character_2_face_m_jacket_material_id = entryPlayer.character_2_face_m_jacket_material_id;
			jacketImage.character_1_making_m_jacket_material_id = entryPlayer.character_1_making_m_jacket_material_id;
			jacketImage.character_2_making_m_jacket_material_id = entryPlayer.character_2_making_m_jacket_material_id;
			jacketImage.background_m_jacket_material_id = entryPlayer.background_m_jacket_material_id;
			jacketImage.effect_m_jacket_material_id = entryPlayer.effect_m_jacket_material_id;
			jacketImage.logo_m_jacket_material_id = entryPlayer.logo_m_jacket_material_id;
			ShowJacketImage (jacketImage);
		}

		/// <summary>
		/// Layer names come from master data. Character layers go through GetImageName with that
		/// side's character id. Background, effect and logo become empty strings when their id is
		/// 0, and otherwise take the first material image's resource name.
		/// </summary>
		void ShowJacketImage (BELRankingJacketImage rankingJacketImage)
		{
			string backgroundImageName;
			string effectImageName;
			string logoImageName;
			string leftBodyImageName = JacketCharacterData.GetImageName (rankingJacketImage.left_m_character_id, GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.character_1_body_m_jacket_material_id));
			string leftFaceImageName = JacketCharacterData.GetImageName (rankingJacketImage.left_m_character_id, GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.character_1_face_m_jacket_material_id));
			string leftDecorationImageName = JacketCharacterData.GetImageName (rankingJacketImage.left_m_character_id, GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.character_1_making_m_jacket_material_id));
			string rightBodyImageName = JacketCharacterData.GetImageName (rankingJacketImage.right_m_character_id, GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.character_2_body_m_jacket_material_id));
			string rightFaceImageName = JacketCharacterData.GetImageName (rankingJacketImage.right_m_character_id, GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.character_2_face_m_jacket_material_id));
			string rightDecorationImageName = JacketCharacterData.GetImageName (rankingJacketImage.right_m_character_id, GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.character_2_making_m_jacket_material_id));
			if (rankingJacketImage.background_m_jacket_material_id == 0) {
				backgroundImageName = string.Empty;
			} else {
				backgroundImageName = GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.background_m_jacket_material_id) [0].image_resource_name;
			}
			if (rankingJacketImage.effect_m_jacket_material_id == 0) {
				effectImageName = string.Empty;
			} else {
				effectImageName = GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.effect_m_jacket_material_id) [0].image_resource_name;
			}
			if (rankingJacketImage.logo_m_jacket_material_id == 0) {
				logoImageName = string.Empty;
			} else {
				logoImageName = GlobalData.MasterData.GetMJacketMaterialImage (rankingJacketImage.logo_m_jacket_material_id) [0].image_resource_name;
			}

			JacketData jacketData = new JacketData (leftBodyImageName, leftFaceImageName, leftDecorationImageName, rightBodyImageName, rightFaceImageName, rightDecorationImageName, backgroundImageName, effectImageName, logoImageName);
			jacketImageGameObject = JacketImage.Create (jacketData, jacketContainer.transform, false);
			// Scaled to 90% like the thumb's jacket; this dialog also turns on the jacket
			// background, which the thumb leaves as created.
			jacketImageGameObject.transform.localScale = new Vector3 (.9f, .9f, .9f);

			JacketPhoto jacketPhoto = jacketImageGameObject.GetComponent<JacketPhoto> ();
			jacketPhoto.ShowJacketBg (true);
			DefaultCharacterFrontIndex (rankingJacketImage);
		}

		/// <summary>
		/// IndexLayout gets true only when before_m_character_id equals the left character id;
		/// before 3 with left 3 gives true, before 3 with left 8 gives false.
		/// </summary>
		void DefaultCharacterFrontIndex (BELRankingJacketImage jacketImage)
		{
			if (jacketImage.before_m_character_id == jacketImage.left_m_character_id) {
				JacketImage.IndexLayout (true, jacketImageGameObject);
			} else {
				JacketImage.IndexLayout (false, jacketImageGameObject);
			}
		}

		/// <summary>
		/// The callback runs before Destroy, so it receives entryPlayer while this dialog still
		/// exists; Destroy itself only takes effect after the current frame's update.
		/// </summary>
		void VoteConfirmClickHandler ()
		{
			if (confirmClicked != null) {
				SoundControll.getInstance ().CreateSound ("tap", "sound", null);
				confirmClicked (entryPlayer);
				Destroy (gameObject);
			}
		}

		/// <summary>
		/// Closes without calling confirmClicked, so no vote is passed back.
		/// </summary>
		void CloseBtnClickHandler ()
		{
			SoundControll.getInstance ().CreateSound ("cancel", "sound", null);
			Destroy (gameObject);
		}

		void OnDestroy ()
		{
			voteConfirmBtn.onClick.RemoveListener (VoteConfirmClickHandler);
			closeBtn.onClick.RemoveListener (CloseBtnClickHandler);
		}
	}
}
