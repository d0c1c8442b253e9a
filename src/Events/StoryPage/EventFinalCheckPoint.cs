/*
 * Runs the final checkpoint page of an event story. Start builds one BELJacketCheckMaterial per
 * key material in the scenario checkpoint and marks it owned when the player holds that material.
 * The SetData coroutine shows up to two thumbs and marks the one the current event character
 * wears. ReadScenrio then enables the read button only when both an owned and a worn flag are set.
 * Confirming starts the scenario through BELScenarioEventsStartLogic, and on success
 * CheckEventNextStep plays the next file or opens the next checkpoint page.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.StoryPage;
using Game.Scenario;
using Game.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Events.Jacket;
using GlobalData = Game.Common.GlobalData;

namespace Game.Events.StoryPage{

	public class EventFinalCheckPoint : MonoBehaviour {
		
		#region Public Members

		public GameObject JacketContainer1;
		public GameObject JacketContainer2;
		public Button readBtn;
		public GameObject unReadBtn;
		public Text MessageTipText;
		#endregion


		#region Private Members

		private List<MEventsCheckPointKeyMaterial> checkPointMaterialList;
		/// <summary>
		/// Becomes true once any key material is found owned; it is not tied to a specific
		/// material.
		/// </summary>
		private bool isOwnJacket;
		/// <summary>
		/// Set in SetData when the current event character wears any of the first two materials.
		/// </summary>
		private bool isWear;
		/// <summary>
		/// The last worn material among the displayed ones; its checkpoint material id is sent when
		/// the scenario starts.
		/// </summary>
		private BELJacketCheckMaterial selecteCheckMaterial;		
		private List<BELJacketCheckMaterial> jacketCheckMaterialList = new List<BELJacketCheckMaterial>();
		#endregion

		#region MonoBehaviour

		// Use this for initialization
		void Start() {
			EventInstance.GetInstance().CreateBgSprite(this.transform);
			Dictionary<int, PlayerItem> playeritemDict = PlayerDataGetter.GetPlayerItemDictionary();

			this.checkPointMaterialList = Game.Scenario.ScenarioData.ScenarioEventsCheckPoint.m_check_point_key_material_list;
			foreach (MEventsCheckPointKeyMaterial mEventsCheckPointKeyMaterial in this.checkPointMaterialList ) {
				MJacketMaterial jacketMaterial = GlobalData.MasterData.GetMJacketMaterial(mEventsCheckPointKeyMaterial.m_jacket_material_id );
				MItemShop mItemShop = GlobalData.MasterData.GetMItemShopByJacketMaterialId(mEventsCheckPointKeyMaterial.m_jacket_material_id);

				BELJacketCheckMaterial jacketCheckMaterial = new BELJacketCheckMaterial();
				jacketCheckMaterial.jacketMaterialId = mEventsCheckPointKeyMaterial.m_jacket_material_id;
				jacketCheckMaterial.eventCheckPointMaterial = mEventsCheckPointKeyMaterial;
				jacketCheckMaterial.jacketMaterial = jacketMaterial;
				jacketCheckMaterial.mItemShop = mItemShop;
				jacketCheckMaterial.isOwn = false;


				foreach (KeyValuePair<int, PlayerItem> pair in playeritemDict) {
					PlayerItem playerItem = pair.Value;
					// Ownership needs a non-zero material id match and a count above 0; the loop
					// stops at the first match.
					if (playerItem.m_jacket_material_id != 0 && playerItem.m_jacket_material_id == mEventsCheckPointKeyMaterial.m_jacket_material_id && playerItem.num > 0) {
						jacketCheckMaterial.isOwn = true;
						this.isOwnJacket = true;
						break;
					}
				}
				jacketCheckMaterialList.Add(jacketCheckMaterial);
			}

			StartCoroutine(SetData());
		}

		void OnEnable() {
			SceneConstant.sceneContainer.header.Show();
		}

		public IEnumerator SetData() {
			MessageTipText.text = ScenarioData.ScenarioEventsCheckPoint.description;
			EventCharacter eventCharacter = EventInstance.GetInstance().GetCurrentEventCharacter();
			int count = 0;
			foreach (BELJacketCheckMaterial jacketCheck in this.jacketCheckMaterialList) {

				bool currentWear = false;
				// Only the first two materials are displayed and checked for wear; any later ones
				// are ignored.
				if (count >= 2) {
					break;
				}
				// A material counts as worn if it matches the body, making or face slot of the
				// current event character.
				if (eventCharacter.body_m_jacket_material_id == jacketCheck.jacketMaterialId 
					|| eventCharacter.making_m_jacket_material_id == jacketCheck.jacketMaterialId
					|| eventCharacter.face_m_jacket_material_id == jacketCheck.jacketMaterialId
					) {
					this.selecteCheckMaterial = jacketCheck;
					this.isWear = true;
					currentWear = true;
				}

				// The second material goes into JacketContainer1 and the first into
				// JacketContainer2.
				if (count == 1) {
					GameObject jacketCheckThumb = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/JacketCheckMaterialThumb", JacketContainer1.transform);
					JacketCheckMaterialThumb jacketCheckThumbScript = jacketCheckThumb.GetComponent<JacketCheckMaterialThumb>();
					jacketCheckThumbScript.SetData(jacketCheck, true);
					ActiveWearIcon(jacketCheckThumbScript, currentWear);
					
				} else {
					GameObject jacketCheckThumb = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/JacketCheckMaterialThumb", JacketContainer2.transform);
					JacketCheckMaterialThumb jacketCheckThumbScript = jacketCheckThumb.GetComponent<JacketCheckMaterialThumb>();
					jacketCheckThumbScript.SetData(jacketCheck, true);
					ActiveWearIcon(jacketCheckThumbScript, currentWear);
				}
				count++;
			}
			// 如果用户没有拥有衣服的这个时候 显示没有添加衣服按钮
			this.ReadScenrio();
			// All work happens before this single yield, so the coroutine finishes in its first
			// step.
			yield return 1;
		}

		
		/// <summary>
		/// With both flags set the button is shown with its arrow and its listeners are replaced.
		/// Otherwise the arrow is hidden, the button is disabled and unReadBtn is shown.
		/// </summary>
		private void ReadScenrio() {
			if (this.isOwnJacket && this.isWear) {
				readBtn.gameObject.SetActive(true);
				readBtn.enabled = true;
				readBtn.transform.FindChild("Arrow").gameObject.SetActive(true);
				unReadBtn.gameObject.SetActive(false);
				readBtn.onClick.RemoveAllListeners();
				readBtn.onClick.AddListener(ReadScenrioClick);
			} else {
				readBtn.transform.FindChild("Arrow").gameObject.SetActive(false);
				readBtn.enabled = false;
				unReadBtn.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Forces the read button into its active look and sets isOwnJacket to true and isWear to
		/// false. ReadScenrioClick still checks both flags before it does anything.
		/// </summary>
		public void ActiveReadScenrioBtn() {
			this.isOwnJacket = true;
			this.isWear = false;
			readBtn.gameObject.SetActive(true);
			readBtn.enabled = true;
			readBtn.transform.FindChild("Arrow").gameObject.SetActive(true);
			unReadBtn.gameObject.SetActive(false);
			readBtn.onClick.RemoveAllListeners();
			readBtn.onClick.AddListener(ReadScenrioClick);
		}

		/// <summary>
		/// Only the Yes button of the confirm dialog carries a handler, so No just closes it.
		/// </summary>
		private void ReadScenrioClick() {
			if (this.isOwnJacket && this.isWear) {

				string confirm = LanguageJP.CONFIRM;
				string tip = LanguageJP.EVENT_END_CONFIRM_DLG;
				List<ConfirmButton> buttonlist = new List<ConfirmButton>();
				buttonlist.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,OnClickHandler));
				buttonlist.Add(new ConfirmButton(ConfirmButtonType.NoBtn, LanguageJP.NO_BTN));
				PopupDlgController.Popup(confirm, tip, buttonlist);
			}
		}




		private void OnClickHandler() {
			// The button is disabled before the request so it can't launch a second start while
			// the first is pending.
			readBtn.enabled = false;
			BELScenarioEventsStartLogic bELGetCheckPointStartLogic = this.gameObject.AddComponent<BELScenarioEventsStartLogic>();
			// Sends 0 when no displayed material is worn.
			bELGetCheckPointStartLogic.m_event_check_point_material_id = selecteCheckMaterial == null ? 0 : selecteCheckMaterial.eventCheckPointMaterial.m_event_check_point_material_id;
			bELGetCheckPointStartLogic.functionDel = this.ScenerioSuccess;
			bELGetCheckPointStartLogic.launch = true;
		}


		private void ScenerioSuccess(bool success, object obj) {
			if (success) {
				CheckEventNextStep();
				// Refreshes the header's ticket counts from the player's login info after the next
				// step starts.
				SceneConstant.sceneContainer.header.SetTicketNum(PlayerDataGetter.GetPlayer().player_login_info.free_ticket_num, PlayerDataGetter.GetSystemInfo().m_parameter.DEFAULT_TICKET_NUM, PlayerDataGetter.GetPlayer().player_login_info.ticket_num);
			}
		}

		private void CheckEventNextStep() {
			// CONTINUE plays the next scenario file. CHECKPOINT picks a page by event_status:
			// status 9 reopens this final page, and status 0 or 1 opens the jacket page when point
			// is 0 and the normal page otherwise. Any other case does nothing.
			switch (ScenarioData.CurrentScenarioType) {
				case ScenarioResultType.CONTINUE:
					ScenarioController.GetInstance().PlaySingle(ScenarioData.UtageFileType, ScenarioData.UtageFilePath, ScenarioData.UtageFileName, ScenarioEntrance.None);
					break;
				case ScenarioResultType.CHECKPOINT:
					if (PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 9) {
						Goto("Game/Events/StoryPage/Prefab/EventFinalCheckPoint");

					} else if (PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 0 || PlayerDataGetter.GetCurrentEventCharacterProgress().event_status == 1) {
						//confirm to event jacket 
						if (ScenarioData.ScenarioEventsCheckPoint.point == 0) {
							Goto("Game/Events/StoryPage/Prefab/EventJacketCheckPoint");
						} else {
							Goto("Game/Events/StoryPage/Prefab/EventNormalCheckPoint");
						}
					}
					break;
			}
		}

		private void Goto(string str) {
			// Pushes the named page prefab onto the scene's page container.
			StackViewFactory.Create(str, SceneConstant.sceneContainer.pageContainer);
		}

		/// <summary>
		/// Matches EventFinalCheckPopup.ConfirmDelegate; it destroys the given popup, then opens
		/// the jacket edit page.
		/// </summary>
		private void WearJacket(GameObject popup) {
			GameObject.Destroy(popup);
			StackViewFactory.Create("Game/Events/Jacket/Prefab/EventJacketEdit", SceneConstant.sceneContainer.pageContainer);
		}


		void ActiveWearIcon(JacketCheckMaterialThumb thumb, bool isWear) {
			thumb.iconWear.gameObject.SetActive(isWear);
		}
		#endregion

	}
}
