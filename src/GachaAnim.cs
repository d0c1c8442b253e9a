/*
 * Shows a gacha result animation that, once its button is clicked, hands the stored collection
 * material to the OpenGachaGet callback and destroys itself. The click listener is attached only
 * 1.5 seconds after Start, so clicks before then do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Sound;
using DG.Tweening;

public class GachaAnim : MonoBehaviour
{
    public Button button;

    [HideInInspector]
    public BELGachaCollectionMeterial gachaCollectionMeterial;

    public delegate void OpenGachaGetDelegate(BELGachaCollectionMeterial gachaCollectionMeterial);
    public OpenGachaGetDelegate OpenGachaGet;

    void Start(){
        // Invoke finds the method by its name string, so renaming LetBtnClick would silently leave
        // the button unwired.
        Invoke("LetBtnClick",1.5f);
    }

    private void LetBtnClick()
    {
        button.onClick.AddListener (ButtonOnClickHandler);
    }

    void OnDestroy(){
        button.onClick.RemoveListener(ButtonOnClickHandler);
    }

    void ButtonOnClickHandler(){
        End();
    }

    /// <summary>
    /// End can also be called directly. The callback runs before Destroy, which Unity applies after
    /// the current frame, so the receiver still gets a live object.
    /// </summary>
    public void End(){
        if(OpenGachaGet != null){
            OpenGachaGet(gachaCollectionMeterial);
        }
        Destroy(gameObject);
    }

    public void PlaySound1(){
        SoundControll.getInstance().CreateSound("gacha_01fall","sound", null);
    }

    public void PlaySound2(){
        SoundControll.getInstance().CreateSound("gacha_02elastic","sound", null);
    }

    public void PlaySound3(){
        SoundControll.getInstance().CreateSound("gacha_03open","sound", null);
    }
}
