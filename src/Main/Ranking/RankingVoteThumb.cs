/*
 * Shows one ranking entry as a player name plus a composed jacket image, and opens a vote
 * confirmation dialog when the jacket is tapped. SetData copies the entry into a jacket
 * description and derives the right character from the group and left character. ShowJacketImage
 * then resolves every layer to an image name and rebuilds the jacket under jacketContainer. A
 * confirmed vote travels from the dialog back through this component to whoever set
 * confirmClicked. The jacket container's Button is wired in Start and unwired in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Data;
using Game.Common.Api;
using Game.Api.Model;
using Game.Common.MyJacketImage;
using Game.Common.GlobalData;
using Game.Main.Jacket;
using Game.Common.Api.Model;
using Game.Common.Factory;
using Game.Common.Scene;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Ranking
{
	public class RankingVoteThumb : MonoBehaviour
	{
		public Text playerName;
		public GameObject jacketContainer;
		/// <summary>
		/// Set by the owner of this thumb; it receives the entry after the player confirms in the
		/// dialog, and nothing happens on confirm while it is null.
		/// </summary>
		public VoteConfirmDlg.ConfirmClickDelegate confirmClicked;

		GameObject jacketImageGameObject;
		/// <summary>
		/// Kept from SetData so a later tap can hand the same entry to the confirmation dialog.
		/// </summary>
		EntryPlayer entryPlayer;

		void Start ()
		{
			VoteRankingInfo vr = PlayerDataGetter.GetVoteRankingInfo ();
			jacketContainer.GetComponent<Button> ().onClick.AddListener (OnPointerClick);
		}

		/// <summary>
		/// The right character is not stored on the entry; it is derived from the character group
		/// and the left character, so both must be filled on the entry before calling.
		/// </summary>
		public void SetData (EntryPlayer entryPlayer)
		{
			this.entryPlayer = entryPlayer;
			playerName.text = entryPlayer.player_name;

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
		/// The six character layers always go through GetImageName with that side's character id
		/// and the material image list. Background, effect and logo treat id 0 as none and become
		/// an empty string; any other id takes the image_resource_name of the first listed material
		/// image.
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

			// Counting down from childCount removes every jacket left by an earlier SetData, so
			// repeated calls leave only the newest one once Unity's deferred Destroy has run.
			for (int i = jacketContainer.transform.childCount; i > 0; i--) {
				Destroy (jacketContainer.transform.GetChild (i - 1).gameObject);
			}

			JacketData jacketData = new JacketData (leftBodyImageName, leftFaceImageName, leftDecorationImageName, rightBodyImageName, rightFaceImageName, rightDecorationImageName, backgroundImageName, effectImageName, logoImageName);
			jacketImageGameObject = JacketImage.Create (jacketData, jacketContainer.transform, false);
			// Scales the jacket to 90% of its prefab size inside the container.
			jacketImageGameObject.transform.localScale = new Vector3 (.9f, .9f, .9f);

			DefaultCharacterFrontIndex (rankingJacketImage);
		}

		/// <summary>
		/// Passes true to IndexLayout only when before_m_character_id equals the left character id;
		/// for example before 5 with left 5 gives true, while before 5 with left 7 gives false.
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
		/// Each tap creates a new dialog under the UI container. SetData runs right away, before
		/// the dialog's own Start. The dialog's confirm callback is pointed back at this thumb.
		/// </summary>
		public void OnPointerClick ()
		{
			GameObject voteConfrimDlgGameObject = GameObjectFactory.Create ("Game/Main/Ranking/Prefab/VoteConfirmDlg", SceneConstant.UIContainer.transform);
			VoteConfirmDlg voteConfirmDlg = voteConfrimDlgGameObject.GetComponent<VoteConfirmDlg> ();
			voteConfirmDlg.SetData (entryPlayer);
			voteConfirmDlg.confirmClicked = VoteConfirmDlgConfrimBtnClick;
		}

		/// <summary>
		/// Forwards the entry chosen in the dialog to this thumb's owner.
		/// </summary>
		void VoteConfirmDlgConfrimBtnClick (EntryPlayer entry)
		{
			if (confirmClicked != null) {
				confirmClicked (entry);
			}
		}

		void OnDestroy ()
		{
			jacketContainer.GetComponent<Button> ().onClick.RemoveListener (OnPointerClick);
		}
	}
}
