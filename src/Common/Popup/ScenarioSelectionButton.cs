/*
 * Plain data for one choice button: the prefab type to spawn, the choice it carries, the callback
 * to run on selection, and a label the constructor copies from the choice's message.
 */
using UnityEngine;
using Game.Common.Api.Model;
using Game.Common.Delegate;

namespace Game.Common.Popup
{
	public class ScenarioSelectionButton : UIButton
	{
		public ScenarioSelectionButtonType selectionButtonType;
		public ScenarioChoice scenarioChoice;
		public DelegateConstant.ScenarioChoiceDelegate buttonOnClick;

		public ScenarioSelectionButton (ScenarioSelectionButtonType type, ScenarioChoice choice, DelegateConstant.ScenarioChoiceDelegate onClick)
		{
			selectionButtonType = type;
			buttonOnClick = onClick;
			scenarioChoice = choice;
			buttonText = choice.message;
		}
	}
}
