// Stand-in for the HyphenationJpn component (Japanese line-breaking for a uGUI Text): no line
// breaks are added; GetText puts the text as given into the Text on its GameObject, if any, and
// returns it.
using UnityEngine;
using UnityEngine.UI;

public class HyphenationJpn : MonoBehaviour
{
    public string GetText(string str)
    {
        Text text = GetComponent<Text>();
        if (text != null)
        {
            text.text = str;
        }
        return str;
    }
}
