// Stand-in for Unity's legacy Animation component: named clips, Play/PlayQueued/Stop. Nothing is animated;
// playback is timed against Time.time, so a clip stops being played length / speed seconds after it
// started and the next queued clip then takes over.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public AnimationClip clip;
		public string name;
		public float speed = 1F;

		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour {
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		readonly List<string> clipNames = new List<string>();
		Dictionary<string, AnimationState> states;
		Queue<AnimationState> queued;
		int statesFor;
		AnimationState current;
		float currentStart;

		// Playback states of the clips, made afresh for a copy made by Instantiate (nothing playing).
		Dictionary<string, AnimationState> States {
			get {
				if (states == null || statesFor != GetInstanceID()) {
					statesFor = GetInstanceID();
					states = new Dictionary<string, AnimationState>();
					queued = new Queue<AnimationState>();
					current = null;
					for (int i = 0; i < clips.Count; i++)
						states[clipNames[i]] = new AnimationState { clip = clips[i], name = clipNames[i] };
				}
				return states;
			}
		}

		public AnimationState this[string name] {
			get {
				AnimationState state;
				States.TryGetValue(name, out state);
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName) {
			clips.Add(clip);
			clipNames.Add(newName);
			States[newName] = new AnimationState { clip = clip, name = newName };
		}

		public AnimationClip GetClip(string name) {
			AnimationState state = this[name];
			return state == null ? null : state.clip;
		}

		// Moves playback on to Time.time: finished clips end and queued ones start where they ended.
		void Refresh() {
			if (States.Count == 0) return;
			while (current != null && current.speed > 0F && Time.time >= currentStart + current.length / current.speed) {
				float end = currentStart + current.length / current.speed;
				current = queued.Count > 0 ? queued.Dequeue() : null;
				currentStart = end;
			}
		}

		public bool IsPlaying(string name) {
			Refresh();
			return current != null && current.name == name;
		}

		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null) return false;
			Stop();
			current = state;
			currentStart = Time.time;
			return true;
		}

		// Starts the clip once everything playing or queued before it has finished.
		public AnimationState PlayQueued(string animation) {
			AnimationState state = this[animation];
			if (state == null) return null;
			Refresh();
			if (current == null) Play(animation);
			else queued.Enqueue(state);
			return state;
		}

		public void Stop() {
			Refresh();
			current = null;
			queued.Clear();
		}
	}
}
