/*
 * A detail panel for one ranking entry, opened by EventRankingThumb. SetData shows the player's
 * name and builds that entry's jacket image in the container at 0.9 scale with its background
 * shown. The close button destroys the panel, and OnDestroy removes that listener.
 */
using Game.Common;
using Game.Common.Factory;
using Game.Common.Api.Model;
using Game.Common.Language;
using UnityEngine;
using UnityEngine.UI;
using Game.Util;
using Game.Main.Jacket;
using Game.Api.Model.PlayerSignIn;
using Game.Events.Jacket;

namespace Game.Main.Ranking {
	public class EventRankingItemDetail : MonoBehaviour {

		#region Colums		

		public Button closeBtn;
		public GameObject jacketContainer;
		public Text playerName;
		private GameObject jacketImageGameObject;
		#endregion

		#region MonoBehaviour

		void Start() {
			closeBtn.onClick.AddListener(CloseBtnClickHandler);
		}

		#endregion

		#region  set Properties

		public void SetData(EventRankingInfo eventRanking) {
			playerName.text = eventRanking.player_name;

			EventCreateJacketManager eventCreateManager = new EventCreateJacketManager();
			// Builds the jacket from the ranking entry itself, so it shows that player's outfit
			// rather than the local player's.
			this.jacketImageGameObject = eventCreateManager.CreateEventJacket(eventRanking, false, jacketContainer.transform);

			jacketImageGameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			// The created object must carry an EventJacketPhoto component for the background call.
			jacketImageGameObject.GetComponent<EventJacketPhoto>().ShowJacketBg(true);
		}
		#endregion

		#region Event Hand
		private void CloseBtnClickHandler() {
			GameObject.Destroy(this.gameObject);
		}


		#endregion


		#region Remove Listener

		void OnDestroy() {
			closeBtn.onClick.RemoveListener(CloseBtnClickHandler);

		}
		#endregion


	}
}
