/*
 * Drives a scenario frame by frame on top of Scenario. A short loading overlay appears while the
 * engine loads. Once loading and boot waiting both end, the overlay fades out. After boot waiting
 * ends, the scenario replays once without saving. SendScenarioComplete fires once when the
 * scenario ends.
 */
using UnityEngine;
using Game.Common.Factory;
using Game.Common.Scene;

namespace Game.Scenario
{
	public class SingleScenario:Scenario
	{

		#region 初期化

		private bool hasInit = false;
		private Game.Api.Model.PlayerSignIn.Player player;
		public SingleScenario ()
		{
		}

		void Start ()
		{
			Game.Common.Sound.SoundControll.getInstance ().DeleteAllSounds ();
		}

		#endregion

		#region Manager

		public override void Play (bool isSave = true)
		{
			// Resetting this flag lets the completion event fire again for the newly played
			// scenario.
			hasSendEvent = false;
			ShowOrHideLog (false);
			base.Play (isSave);
		}

		void Update ()
		{
			SetName ();
			// 画面遷移時のLoadingエフェクト
			if (advEngine.IsLoading && loadingUI == null) {
				loadingUI = GameObjectFactory.Create ("Game/Common/Prefab/ShortLoading", SceneConstant.UIContainer.transform);
				hasInit = false;
			} else if (!advEngine.IsLoading && !advEngine.IsWaitBootLoading && loadingUI != null) {
				// hasInit limits the fade and the container hide to once per overlay; it is reset
				// whenever a new overlay is created.
				if (!hasInit) {
					loadingUI.GetComponent<Game.Common.Loading.ShortLoading> ().FadeOut ();
					hasInit = true;
					ScenarioController.GetInstance ().ShowOrHideContainer (false, true);
				}
			} else if (!advEngine.IsWaitBootLoading && !hasLoadUnread) {
				hasLoadUnread = true;
				Play (false);
			} else if (advEngine.IsEndScenario && !hasSendEvent) {
				hasSendEvent = true;
				if (SendScenarioComplete != null)
					SendScenarioComplete ();
			}
		}

		#endregion

	}
}
