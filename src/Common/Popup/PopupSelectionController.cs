/*
 * Creates a ScenarioSelectionContainer under a transform the caller chooses, not the shared UI
 * container, then assigns its ScenarioSelectionButton list, calls Show and returns the created
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Scene;

namespace Game.Common.Popup
{
	public class PopupSelectionController
	{
		public PopupSelectionController ()
		{
		}

		public static GameObject Popup (List<ScenarioSelectionButton> scenarioSelectionButtonList, Transform container)
		{
			return InstantiateSelectionContainer (scenarioSelectionButtonList, container);
		}

		private static GameObject InstantiateSelectionContainer (List<ScenarioSelectionButton> scenarioSelectionButtonList, Transform container) 
		{
			GameObject g = GameObjectFactory.Create ("Game/Main/Scenario/Prefab/ScenarioSelectionContainer", container);
			ScenarioSelectionContainer scenarioSelectionContainer = g.GetComponent <ScenarioSelectionContainer> ();
			// Assigned before Show. The container holds the caller's list instance itself, not a
			// copy.
			scenarioSelectionContainer.scenarioSelectionButtonList = scenarioSelectionButtonList;
			scenarioSelectionContainer.Show ();
			return g;
		}
	}

}
