using UnityEngine;

namespace Game.Common.View
{
    /// <summary>
    /// The component on every stacked page: what ViewController opens and closes.
    /// </summary>
    public class StackView : MonoBehaviour, IStackView
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Destroy()
        {
            Object.Destroy(gameObject);
        }
    }
}
