// Stand-in for UnityEngine's audio types (AudioSource, AudioClip): plain holders that play nothing.
namespace UnityEngine
{
	public class AudioClip : Object { }

	// isPlaying is true from Play (or PlayOneShot) until Stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; time = 0f; }
		public void PlayOneShot(AudioClip clip) { isPlaying = true; }
	}
}
