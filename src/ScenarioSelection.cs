/*
 * Slides the background and logo in from opposite sides on every enable, then raises
 * sendScenarioSelectionComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game.Common.Delegate;

public class ScenarioSelection : MonoBehaviour {
    public Image bg;
    public Image logo;

    const float DURATION = 0.5f;

    public event DelegateConstant.VoidDelegate sendScenarioSelectionComplete;

    void OnEnable()
    {
        // From() makes ±1136 the starting x, so each image moves back to its laid-out position
        // over 0.5 seconds.
        bg.rectTransform.DOLocalMoveX(-1136f, DURATION, true).From().OnComplete(OnCompleteHandler);
        logo.rectTransform.DOLocalMoveX(1136f, DURATION, true).From();
    }

    void OnCompleteHandler()
    {
        sendScenarioSelectionComplete();
    }
}
