/*
 * When Show is called, one ScenarioSelectionBtn prefab is spawned under the container for each
 * entry in scenarioSelectionButtonList, and each entry's choice, label and callback are copied
 * onto it. A spawned button reports a selecting drop through gameObjectDelegate to
 * BtnOnClickHandler. That handler reads the choice back off the button and passes it to its
 * callback; a null callback is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Common.Delegate;
using Game.Common.Factory;

namespace Game.Common.Popup
{
	public class ScenarioSelectionContainer : MonoBehaviour
	{
		public HorizontalLayoutGroup container;
		public List<ScenarioSelectionButton> scenarioSelectionButtonList;
		
		public void Show ()
		{
			CreateButtons ();
		}

		private void BtnOnClickHandler (GameObject go)
		{
			ScenarioSelectionBtn selectionBtn = go.GetComponent<ScenarioSelectionBtn>();
			if(selectionBtn.scenarioChoiceDelegate != null){
				selectionBtn.scenarioChoiceDelegate (selectionBtn.scenarioChoice);
			}
		}

		private void CreateButtons ()
		{
			foreach (ScenarioSelectionButton ssb in scenarioSelectionButtonList) {
				// The prefab is picked by the string form of the button type, so each type needs a
				// prefab of that name in this folder.
				string prefabUrl = "Game/Main/Scenario/Prefab/" + ssb.selectionButtonType;
				GameObject go = GameObjectFactory.Instantiate(prefabUrl, container.transform);
				ScenarioSelectionBtn selectionBtn = go.GetComponent<ScenarioSelectionBtn>();
				selectionBtn.scenarioChoice = ssb.scenarioChoice;
				selectionBtn.text.text = ssb.buttonText;
				selectionBtn.scenarioChoiceDelegate = ssb.buttonOnClick;
				selectionBtn.gameObjectDelegate = BtnOnClickHandler;
			}
		}
	}
}
