/*
 * One recycled row in the ranking scroll. ItemControllerEventRanking calls UpdateItem with each
 * entry it binds here. SetData fills the rank, name and points, picks the rank background, and
 * rebuilds the jacket image. Clicking the jacket container opens EventRankingItemDetail for the
 * entry stored last.
 */
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using Game.Main.Jacket;

namespace Game.Main.Ranking{
	public class EventRankingThumb : MonoBehaviour {

		public GameObject jacketContainer;
		public Image rankingBgImage;
		public Text playerRankingValue;
		public Text playerName;
		public Text pointText;
		public Text pointValue;
		private GameObject jacketImageGameObject;
		/// <summary>
		/// Kept so a click opens the entry most recently bound to this reused row.
		/// </summary>
		private EventRankingInfo eventRanking;

		void Start() {
			// jacketContainer must have a Button component for this to work.
			jacketContainer.GetComponent<Button>().onClick.AddListener(OnPointerClick);
		}




		public void SetData(EventRankingInfo eventRanking, MEvents events) {
			this.eventRanking = eventRanking;
			playerRankingValue.text = eventRanking.rank.ToString();
			SetRankingNumBg(eventRanking.rank);
			pointText.text = events.unit_name;
			playerName.text = eventRanking.player_name;
			pointValue.text = NumberFormat.NumberThreeSprite(eventRanking.total_point);

			// Clears the previous entry's jacket before building a new one, because the row is
			// reused for other entries.
			for (int i = jacketContainer.transform.childCount; i > 0; --i) {
				GameObject.Destroy(jacketContainer.transform.GetChild(i - 1).gameObject);
			}
			//jacket image set 
			EventCreateJacketManager eventCreateManager = new EventCreateJacketManager();
			this.jacketImageGameObject = eventCreateManager.CreateEventJacket(eventRanking, false, jacketContainer.transform);
			jacketImageGameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			
			

		}


		/// <summary>
		/// Ranks 1 to 3 get their own background and hide the number text. For example, rank 2 uses
		/// ranking_num_area_2 with no number, while rank 15 uses the default background and shows
		/// "15".
		/// </summary>
		private void SetRankingNumBg(int renkNum) {
			switch (renkNum) {
				case 1:
					rankingBgImage.sprite = PrefabImage.Get("Game/Main/Ranking/Prefab/Image/ranking_num_area_1") ;
					playerRankingValue.gameObject.SetActive(false);
					break;

				case 2:
					rankingBgImage.sprite = PrefabImage.Get("Game/Main/Ranking/Prefab/Image/ranking_num_area_2");
					playerRankingValue.gameObject.SetActive(false);
					break;

				case 3:
					rankingBgImage.sprite = PrefabImage.Get("Game/Main/Ranking/Prefab/Image/ranking_num_area_3");
					playerRankingValue.gameObject.SetActive(false);
					break;

				default:
					rankingBgImage.sprite = PrefabImage.Get("Game/Main/Ranking/Prefab/Image/ranking_num_area_default");
					playerRankingValue.gameObject.SetActive(true);
					break;
			}
		}

		public void OnPointerClick() {
			GameObject rankingDetailPanel = GameObjectFactory.Create("Game/Events/Ranking/Prefab/EventRankingItemDetail", SceneConstant.UIContainer.transform);
			EventRankingItemDetail eventRankingItemDetail = rankingDetailPanel.GetComponent<EventRankingItemDetail>();
			eventRankingItemDetail.SetData(eventRanking);
		}

		void OnDestroy() {
			jacketContainer.GetComponent<Button>().onClick.RemoveListener(OnPointerClick);
		}

		/// <summary>
		/// Called by the scroll controller when this row is rebound; it just forwards to SetData.
		/// </summary>
		public void UpdateItem(EventRankingInfo eventRanking, MEvents events) {
			SetData(eventRanking, events);
		}
	}
}
