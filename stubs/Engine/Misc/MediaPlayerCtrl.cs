// Stand-in for the MediaPlayerCtrl movie player component: there is no movie, so it ends at once.
// On its first Update after being enabled (once the game has set OnEnd) it calls OnEnd once.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public delegate void VideoEnd();

    public VideoEnd OnEnd;

    bool ended;

    void OnEnable()
    {
        ended = false;
    }

    void Update()
    {
        if (ended || OnEnd == null)
        {
            return;
        }
        ended = true;
        Debug.Log("MediaPlayerCtrl: movie ended");
        OnEnd();
    }
}
