// Stand-in for Unity's AudioSource: plays its clip silently for the clip's length (until stopped if it loops); each Play prints "[sound] play <clip name>".
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_Volume = 1f;

        private bool playing;
        private bool paused;
        private float position;
        private int startFrame;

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
            set { m_Volume = value < 0f ? 0f : value > 1f ? 1f : value; }
        }

        public bool isPlaying
        {
            get { return playing && !paused; }
        }

        // As Unity: starts the clip from its beginning; a disabled source or one without a clip plays nothing.
        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (m_Clip == null)
                return;
            playing = true;
            paused = false;
            position = 0;
            startFrame = Time.frameCount;
            EngineHost.Print("[sound] play " + m_Clip.name);
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0;
        }

        public void Pause()
        {
            if (playing)
                paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        // Sound runs in real time: a clip that doesn't loop ends once its length has passed, from the frame after Play.
        private void Update()
        {
            if (!playing || paused || startFrame == Time.frameCount || m_Clip == null)
                return;
            position += Time.unscaledDeltaTime;
            if (!m_Loop && position >= m_Clip.length - 1e-5f)
                Stop();
        }

        private void OnDisable()
        {
            Stop();
        }
    }
}
