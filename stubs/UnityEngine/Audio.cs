// Stand-in for Unity's audio components (no sound is made): AudioSource keeps its settings and plays from
// Play until Stop or Pause; AudioClip and AudioListener hold their values.
namespace UnityEngine {
	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1F;
		public float pitch = 1F;
		public bool loop;
		public bool mute;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	public class AudioListener : Behaviour {
		public static float volume = 1F;
	}
}
