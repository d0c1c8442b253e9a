/*
 * A panel for the local player's own ranking, built entirely in Start with no SetData. It reads
 * the event's unit name and the player's own point total and rank. It also shows the player's full
 * name and a jacket image of the current event character at 0.88 scale.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Events.Jacket;
using Game.Main.Jacket;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Ranking{
	public class EventRankingOwnDetail : MonoBehaviour {

		#region Public Members				

		public Button closeBtn;
		public GameObject jacketContainer;
		public Text playerName;
		public Text eventPointText;
		public Text eventPointValue;
		public Text eventRankingValue;
		public Text eventUnit;
		#endregion


		#region Private Members
		private GameObject jacketImageGameObject;

		#endregion



		#region MonoBehaviour
		// Use this for initialization
		void Start() {
			closeBtn.onClick.AddListener(CloseBtnClickHandler);
			eventPointText.text = EventInstance.GetInstance().GetEvent().unit_name;
			OneselfEventRankingInfo oneselfEventRankingInfo = PlayerDataGetter.GetOneselfEventRankingInfo();
			// The point total is formatted by NumberThreeSprite, the same formatter the ranking
			// rows use.
			eventPointValue.text = NumberFormat.NumberThreeSprite(oneselfEventRankingInfo.total_point);
			// A rank of 0 hides the rank number and puts the not-ranked text into the unit label
			// instead.
			if (oneselfEventRankingInfo.rank == 0) {
				eventRankingValue.gameObject.SetActive(false);
				eventUnit.text = LanguageJP.RANKING_NOTRANKING;
			} else {
				eventRankingValue.text = NumberFormat.NumberThreeSprite(oneselfEventRankingInfo.rank);
			}

			Player player = PlayerDataGetter.GetPlayer();
			// The name is first_name, a space, then last_name.
			playerName.text = player.first_name + " " + player.last_name;

			EventCreateJacketManager eventCreateManager = new EventCreateJacketManager();
			EventCharacter eventCharacter = EventInstance.GetInstance().GetCurrentEventCharacter();
			// Unlike the ranking rows, the jacket comes from the current event character.
			this.jacketImageGameObject = eventCreateManager.CreateEventJacket(eventCharacter, false, jacketContainer.transform).gameObject;

			jacketImageGameObject.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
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
