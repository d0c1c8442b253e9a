/*
 * While a MediaPlayerCtrl video plays, this hides the main canvas and widens the camera. When the
 * video ends, or on a click after an earlier playback, it restores the view, saves the playback
 * flag and destroys itself.
 */
using UnityEngine;
using Game.Common.Delegate;
using Game.Common.Scene;
using Game.Common.Sound;

public class MedaiPlayerSampleGUI : MonoBehaviour {
	public const string HAS_PLAYED = "HAS_PLAYED";

	public MediaPlayerCtrl scrMedia;
	public static bool HasComplete = false;
	public DelegateConstant.VoidDelegate skip;
	void Start () {
		Camera.main.orthographicSize = 10;
		SceneConstant.canvas.gameObject.SetActive(false);
        scrMedia.OnEnd+=OnEndHandler;
    }
	void Update () {
		// HAS_PLAYED becomes 1 only after OnEndHandler has run once, so a first viewing cannot be
		// skipped by clicking.
		if(Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt ( HAS_PLAYED, 0 ) == 1){
            OnEndHandler();
        }
    }

    public void OnEndHandler()
    {
        if (skip != null)
        {
            skip();
        }else {
            SoundPlayer.GetInstance().PlayBg();
        }
        HasComplete = true;
        PlayerPrefs.SetInt(HAS_PLAYED, 1);
        Camera.main.orthographicSize = 3.2f;
        SceneConstant.canvas.gameObject.SetActive(true);
        scrMedia.OnEnd -= OnEndHandler;
        Destroy(gameObject);
    }

}
