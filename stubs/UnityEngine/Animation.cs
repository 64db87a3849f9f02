// Stand-in for Unity's legacy Animation component: named clips, Play/PlayQueued/Stop. Nothing is animated;
// playback is timed against Time.time, so a clip stops being played length / speed seconds after it
// started and the next queued clip then takes over.
using System;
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
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		[NonSerialized] Dictionary<string, AnimationState> states;
		[NonSerialized] Queue<AnimationState> queued;
		[NonSerialized] AnimationState current;
		[NonSerialized] float currentStart;

		// Playback states of the clips, made on first use (so a copy made by Instantiate starts with nothing playing).
		Dictionary<string, AnimationState> States {
			get {
				if (states == null) {
					states = new Dictionary<string, AnimationState>();
					queued = new Queue<AnimationState>();
					foreach (KeyValuePair<string, AnimationClip> clip in clips)
						states[clip.Key] = new AnimationState { clip = clip.Value, name = clip.Key };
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
			clips[newName] = clip;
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
