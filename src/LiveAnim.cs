/*
 * Shows a two-character Live animation panel. Its creator sets the players, names and end
 * callback; Start then mounts both players under their parents with a fixed size and layout. The
 * close button runs End, which fires the callback and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiveAnim : MonoBehaviour
{
    /// <summary>
    /// 结束Live动画时的回调
    /// </summary>
	public delegate void AnimOverCallBackDelegate();
	/// <summary>
	/// Optional: End checks it for null before invoking it.
	/// </summary>
	public AnimOverCallBackDelegate AnimOverCallBack;
    /// <summary>
    /// Live的左右Character
    /// </summary>
    public GameObject player1, player2;
    public string playerName1, playerName2;
    public Text text1, text2;
    public Button button;
    /// <summary>
    /// Live左右Character的父物体
    /// </summary>
    public Transform go1, go2;
	// Use this for initialization
	void Start ()
    {
        text1.text = playerName1;
        text2.text = playerName2;
        // Reparenting comes before the scale and position writes below, so those values apply in
        // the new parents' local space.
        player1.transform.parent = go1;
        player2.transform.parent = go2;
        player1.transform.localScale = player2.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
        // Zeroing localPosition clears depth; the anchoredPosition write below then sets the
        // in-plane offset.
        player1.transform.localPosition = player2.transform.localPosition = Vector3.zero;
        var rect1 = player1.GetComponent<RectTransform>();
        var rect2 = player2.GetComponent<RectTransform>();
        rect1.anchoredPosition = rect2.anchoredPosition = new Vector2(245, 245);
        rect1.sizeDelta = rect2.sizeDelta = new Vector2(450, 450);
        rect1.pivot = rect2.pivot = new Vector2(0.5f, 0.5f);
        button.onClick.AddListener(ButtonOnClickHandler);
    }



    void OnDestroy()
    {
        button.onClick.RemoveListener(ButtonOnClickHandler);
    }

    /// <summary>
    /// 关闭动画界面的按钮被点击时响应
    /// </summary>
    void ButtonOnClickHandler()
    {
        End();
    }

    /// <summary>
    /// 关闭Live动画界面
    /// </summary>
    public void End()
    {
        // The callback runs first; Destroy only removes the object at the end of the frame.
        if (AnimOverCallBack != null)
        {
            AnimOverCallBack();
        }
        Destroy(gameObject);
    }
}
