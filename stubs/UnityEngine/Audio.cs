// Stand-in for Unity's audio types on a host with no sound output: plain holders that keep what is set.
namespace UnityEngine
{
    // A clip with no samples (its art is not in the repository).
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool _playing;
        float _startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        // A looping source plays until Stop. A clip has no samples, so a one-shot play ends once its frame has passed.
        public bool isPlaying => _playing && (loop || Time.time - _startTime <= 0f);

        // Seconds since Play while playing, else 0.
        public float time => isPlaying ? Time.time - _startTime : 0f;

        public void Play()
        {
            _playing = clip != null;
            _startTime = Time.time;
        }

        public void Stop() { _playing = false; }
    }
}
