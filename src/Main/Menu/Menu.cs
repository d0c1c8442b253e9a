/*
 * Wires the side menu's Menu page: four buttons open stacked pages in the scene's page container,
 * and the serial-code button opens a dialog under the UI container instead.
 */
using Game.Common.Factory;
using Game.Common.Module;
using Game.Common.Scene;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Menu
{
	/// <summary>
	/// Menu page of the side menu: a button for each of its panels. The scenario test button is
	/// shown only to a debug player.
	/// </summary>
	public class Menu : MonoBehaviour
	{
		public Button changeDeviceBtn;
		public Button scenarioSwitchBtn;
		public Button serialCodeBtn;
		public Button termOfServiceBtn;
		public Button scenarioTestBtn;

		void Start()
		{
			changeDeviceBtn.onClick.AddListener(ChangeDeviceBtnOnClickHandler);
			scenarioSwitchBtn.onClick.AddListener(ScenarioSwitchBtnOnClickHandler);
			serialCodeBtn.onClick.AddListener(SerialCodeBtnOnClickHandler);
			termOfServiceBtn.onClick.AddListener(TermOfServiceBtnOnClickHandler);
			// The listener is attached even when the button is hidden; hiding it is what keeps
			// non-debug players away from the scenario test page.
			scenarioTestBtn.gameObject.SetActive(GameConstant.IS_DEBUGPLAYER);
			scenarioTestBtn.onClick.AddListener(ScenarioTestBtnOnClickHandler);
		}

		void OnEnable()
		{
			// The header may not exist yet when the page is first enabled; in that case the
			// side-menu state and header are left as they are.
			if (SceneConstant.sceneContainer.header != null)
			{
				SideMenu.currentSideMenuEnum = SideMenuEnum.Menu;
				SceneConstant.sceneContainer.header.Show();
			}
		}

		private void ChangeDeviceBtnOnClickHandler()
		{
			StackViewFactory.Create("Game/Main/Menu/Prefab/ChangeDevice", SceneConstant.sceneContainer.pageContainer);
		}

		private void ScenarioSwitchBtnOnClickHandler()
		{
			StackViewFactory.Create("Game/Main/Menu/Prefab/ScenarioSwitch", SceneConstant.sceneContainer.pageContainer);
		}

		private void SerialCodeBtnOnClickHandler()
		{
			// Created as a plain object under the UI container rather than as a stacked page in
			// the page container.
			GameObjectFactory.Create("Game/Main/Menu/Prefab/BeforeLoginCheckDlg", SceneConstant.UIContainer.transform);
		}

		private void TermOfServiceBtnOnClickHandler()
		{
			StackViewFactory.Create("Game/Main/Menu/Prefab/TermOfService", SceneConstant.sceneContainer.pageContainer);
		}

		private void ScenarioTestBtnOnClickHandler()
		{
			StackViewFactory.Create("Game/Main/Menu/Prefab/ScenarioTest", SceneConstant.sceneContainer.pageContainer);
		}
	}
}
