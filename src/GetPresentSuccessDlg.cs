/*
 * Shows the result popup after a present is received and lets the player either close it or go on
 * to the jacket screen. The owner calls GetJacket right after creating the popup to choose the
 * layout, then Start fills in the fixed texts and wires the buttons. Each button click plays a
 * sound and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Sound;
using Game.Common.Language;
using Game.Common.Factory;
using Game.Common.Scene;

public class GetPresentSuccessDlg : MonoBehaviour
{
    public Button jacketMakingBtn;
    public Button closeBtn;
    /// <summary>
    /// Used only in the non-jacket layout and shares the close handler with closeBtn.
    /// </summary>
    public Button okBtn;
    public Text  titleText;
    public Text mainText;
    public Text descriptionText;
    public GameObject bonusText;
    void Start()
    {
        SetStaticText();
        this.jacketMakingBtn.onClick.AddListener(JacketMakingClicked);
        this.closeBtn.onClick.AddListener(CloseBtnClick);
        this.okBtn.onClick.AddListener(CloseBtnClick);
    }

    private void SetStaticText()
    {
        titleText.text = LanguageJP.PRESENT_GETSUCCESSDLG_TITLETEXT;
        mainText.text = LanguageJP.PRESENT_GETSUCCESSDLG_MAINTEXT;
        descriptionText.text = LanguageJP.PRESENT_GETSUCCESSDLG_DESCRIPTION;
        // Only buttons active when Start runs get a label, so the layout chosen by GetJacket must
        // be in place before then.
        if (jacketMakingBtn.IsActive())
        {
            jacketMakingBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_GETSUCCESSDLG_JACKETMAKINGBTNTEXT;
        }
        if (closeBtn.IsActive())
        {
            closeBtn.GetComponentInChildren<Text>().text = LanguageJP.PRESENT_GETSUCCESSDLG_CLOSEBTNTEXT;
        }

    }

    /// <summary>
    /// 跳转到折花界面
    /// </summary>
    private void JacketMakingClicked()
    {
        SoundControll.getInstance().CreateSound("tap", "sound");
        // Destroy takes effect after the current frame, so the jacket screen is still created from
        // this handler.
        Destroy(this.gameObject);
        StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer,true); 
    }

    /// <summary>
    /// 关闭弹出框
    /// </summary>
    private void CloseBtnClick()
    {
        SoundControll.getInstance().CreateSound("enter", "sound");
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Picks one of two layouts. With isJacket true, the jacket and close buttons and the
    /// description show, and the main text sits at y -12. Otherwise only the OK button shows and
    /// the main text moves to y -35. isBonus turns on the bonus line and moves the description down
    /// from y -135 to -170 to make room for it.
    /// </summary>
    public void GetJacket(bool isJacket,bool isBonus = false)
    {
        if (isBonus)
        {
            bonusText.SetActive(isBonus);
            descriptionText.transform.localPosition = new Vector3(0f, -170f, 0f);
        }
        else
        {
            descriptionText.transform.localPosition = new Vector3(0f, -135f, 0f);
        }
        if (isJacket)
        {
            this.jacketMakingBtn.gameObject.SetActive(true);
            this.closeBtn.gameObject.SetActive(true);
            this.descriptionText.gameObject.SetActive(true);
            this.okBtn.gameObject.SetActive(false);

            var mainTextRect = mainText.GetComponent<RectTransform>();
            mainTextRect.localPosition = new Vector3(mainTextRect.localPosition.x, -12,mainTextRect.localPosition.z);
        }
        else
        {
            this.jacketMakingBtn.gameObject.SetActive(false);
            this.closeBtn.gameObject.SetActive(false);
            this.descriptionText.gameObject.SetActive(false);
            this.okBtn.gameObject.SetActive(true);
            var mainTextRect = mainText.GetComponent<RectTransform>();
            mainTextRect.localPosition = new Vector3(mainTextRect.localPosition.x, -35, mainTextRect.localPosition.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        // Removes the listeners that Start added to the jacket and close buttons.
        this.jacketMakingBtn.onClick.RemoveListener(JacketMakingClicked);
        this.closeBtn.onClick.RemoveListener(CloseBtnClick);
    }
}
