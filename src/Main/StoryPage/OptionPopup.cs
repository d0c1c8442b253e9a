/*
 * Options popup that loads two slider positions from PlayerPrefs and saves each change back. When
 * a scenario is running, it also pushes the new value into that scenario's message settings.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Factory;
using Game.Scenario;

namespace Game.Main.StoryPage
{
    public class OptionPopup : MonoBehaviour
    {
        public Slider SpeedSlider;
        public Slider DepthSlider;
        public Button cancelBtn;
        public const string SPEED_VALUE = "SPEED_VALUE";
        public const string DEPTH_VALUE = "DEPTH_VALUE";
        private int SPEED_NUM;
        private int DEPTH_NUM;

        void Start()
        {
            // Defaults of 50 and 100 apply when nothing was saved; assigning value makes the
            // slider invoke onValueChanged if the value changes.
            SpeedSlider.value = PlayerPrefs.GetInt(SPEED_VALUE, 50); 
            DepthSlider.value = PlayerPrefs.GetInt(DEPTH_VALUE, 100);
            this.cancelBtn.onClick.AddListener(CancelBtnOnClickHandler);
        }

        void OnDestroy()
        {
            this.cancelBtn.onClick.RemoveListener(CancelBtnOnClickHandler);
        }
        private void CancelBtnOnClickHandler()
        {
            Destroy(gameObject);   
        }

        public void SpeedValueChange(float single)
        {
            SPEED_NUM = (int)single;
            PlayerPrefs.SetInt(SPEED_VALUE, SPEED_NUM);
            if (ScenarioController.GetInstance().scenario != null)
            {
                // The stored integer becomes a fraction by float division, so a slider value of 50
                // gives a MessageSpeed of 0.5.
                ScenarioController.GetInstance().scenario.advEngine.Config.MessageSpeed = SPEED_NUM / 100.0f;
            }
        }

        public void DepthValueChange(float single)
        {
            DEPTH_NUM = (int)single;
            PlayerPrefs.SetInt(DEPTH_VALUE, DEPTH_NUM);
            if (ScenarioController.GetInstance().scenario != null)
            {
                // Inverted mapping: a value of 100 gives transparency 0.0, and 30 gives 0.7, so a
                // higher slider value yields a lower transparency value.
                ScenarioController.GetInstance().scenario.advEngine.Config.MessageWindowTransparency = 1.0f - DEPTH_NUM / 100.0f;
            }
        }
    }
}
