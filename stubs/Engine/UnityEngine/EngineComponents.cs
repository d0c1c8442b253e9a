// Stand-in for the Unity engine's built-in components in the core namespace: AudioSource (playing is
// a flag, nothing sounds), Camera (Camera.main is the first live enabled camera), Canvas and
// CanvasGroup. They hold their values; nothing renders.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;
        [SerializeField]
        private bool m_Loop;
        [SerializeField]
        private float m_Volume = 1f;
        [SerializeField]
        private bool m_Mute;
        private bool playing;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        // True after Play until Stop (clips have no length here).
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_Depth;
        [SerializeField]
        private float m_OrthographicSize = 5f;

        public float depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public static Camera main
        {
            // No tag check here: Unity's Camera.main only returns an enabled camera tagged
            // MainCamera, while this returns whatever FindObjectOfType gives, so any live camera
            // can be main.
            get { return FindObjectOfType<Camera>(); }
        }
    }

    /// <summary>
    /// Empty in this stub: Unity's Canvas has render mode, sorting order and scale factor
    /// properties, none of which exist here.
    /// </summary>
    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float m_Alpha = 1f;
        [SerializeField]
        private bool m_Interactable = true;
        [SerializeField]
        private bool m_BlocksRaycasts = true;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }
}
