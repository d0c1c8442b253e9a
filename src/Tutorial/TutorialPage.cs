namespace Game.Tutorial
{
    /// <summary>
    /// Tutorial page ids; their names are the page codes of TutorialConst (S scenario, J jacket
    /// edit), stored with ToString in TutorialController.currentPageNum.
    /// </summary>
    public enum TutorialPage
    {
        S001,
        S002,
        S003,
        J001,
    }

    /// <summary>
    /// My Page tutorial step ids, stored with ToString in TutorialController.currentMypageStep.
    /// </summary>
    public enum TutorialPageMypage
    {
        M001,
    }
}
