/*
 * Relays a tab or button's on state: it hides the background image while selected and, when turned
 * on, sends its object name through SendMessageUpwards to a SwitchTabHandler or
 * SwitchButtonHandler on this object or an ancestor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.Jacket {
  public class TabButton : MonoBehaviour {

    public Image background;
    public Text label;

    public void ToggleOnValueChangedHandler(bool isChanged) {
      this.background.enabled = !isChanged;
      if (isChanged) {
        this.label.color = Color.white;
        gameObject.SendMessageUpwards("SwitchTabHandler", gameObject.name);
      } else {
        this.label.color = new Color(0f, 0.38039216f, 0.4745098f, 1f);
      }
    }

    public void ButtonOnValueChangedHandler(bool isChanged) {
      // The background may be unset here, and being turned off sends no message.
      if (background != null) {
        this.background.enabled = !isChanged;
      }
      if (isChanged) {
        gameObject.SendMessageUpwards("SwitchButtonHandler", gameObject.name);
      }
    }
  }
}
