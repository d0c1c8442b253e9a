/*
 * Maps an AP value to a fill level on a bar image and a position for a heart marker, and shows the
 * number as text. Nothing changes unless all three references are set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.MyPage
{
    public class LiveAPPosition : MonoBehaviour
    {
        public Text apValue;

        public GameObject heart;

        public Image Bar;

        public void PositionLocation(int ap)
        {

            if (Bar == null
                || heart == null
                || apValue == null)
            {
                return;
            }

            // Across the buckets, the heart's x rises from -140 to 0 and its y from -110 to 10.
            Vector3 anchoredPosition3D;
            // AP is bucketed in steps of ten with inclusive upper bounds, so 10 gives a fill of
            // 0.1 and 11 gives 0.2. Values 0 and 1 share the lowest heart position. Negative
            // values and anything above 90 both fall to the last branch, which fills the bar and
            // puts the heart at its rightmost point.
            if (ap == 0)
            {
                Bar.fillAmount = 0.0f;
                anchoredPosition3D = new Vector3(-140f, -110f, 0f);
            }
            else if (ap > 0
                && ap <= 10)
            {
                Bar.fillAmount = 0.1f;
                anchoredPosition3D = new Vector3(-140f, -110f, 0f);
            }
            else if (ap > 10
                && ap <= 20)
            {
                Bar.fillAmount = 0.2f;
                anchoredPosition3D = new Vector3(-140f, -90f, 0f);
            }
            else if (ap > 20
                && ap <= 30)
            {
                Bar.fillAmount = 0.3f;
                anchoredPosition3D = new Vector3(-140f, -60f, 0f);
            }
            else if (ap > 30
                && ap <= 40)
            {
                Bar.fillAmount = 0.4f;
                anchoredPosition3D = new Vector3(-130f, -40f, 0f);
            }
            else if (ap > 40
                && ap <= 50)
            {
                Bar.fillAmount = 0.5f;
                anchoredPosition3D = new Vector3(-120f, -20f, 0f);
            }
            else if (ap > 50
                && ap <= 60)
            {
                Bar.fillAmount = 0.6f;
                anchoredPosition3D = new Vector3(-100f, 0f, 0f);
            }
            else if (ap > 60
                && ap <= 70)
            {
                Bar.fillAmount = 0.7f;
                anchoredPosition3D = new Vector3(-70f, 0f, 0f);
            }
            else if (ap > 70
                && ap <= 80)
            {
                Bar.fillAmount = 0.8f;
                anchoredPosition3D = new Vector3(-40f, 10f, 0f);
            }
            else if (ap > 80
                && ap <= 90)
            {
                Bar.fillAmount = 0.9f;
                anchoredPosition3D = new Vector3(-10f, 10f, 0f);
            }
            else
            {
                Bar.fillAmount = 1f;
                anchoredPosition3D = new Vector3(0f, 10f, 0f);
            }
            
            if (apValue != null)
            {
                apValue.text = ap.ToString();
                heart.GetComponent<RectTransform>().anchoredPosition3D = anchoredPosition3D;
            }
        }
    }
}
