// Stand-in for Unity's audio components (no sound is made): AudioSource plays from Play until Stop;
// AudioClip is a sound asset.
namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}
