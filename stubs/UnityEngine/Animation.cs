// Stand-in for Unity's legacy Animation component: named clips, Play/PlayQueued/Stop. Nothing is animated;
// playback is timed against Time.time, so a clip stops being played length / speed seconds after it
// started and the next queued clip then takes over.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		internal Animation owner;
		public AnimationClip clip;
		public string name;
		public float speed = 1F;
		public bool enabled;
		float stoppedTime;

		public float length { get { return clip.length; } }

		public float time {
			get {
				owner.Refresh();
				return owner.current == this ? (Time.time - owner.currentStart) * speed : stoppedTime;
			}
			set {
				owner.Refresh();
				if (owner.current == this) owner.currentStart = Time.time - value / speed;
				else stoppedTime = value;
			}
		}
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		public bool playAutomatically = true;
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		readonly List<string> clipNames = new List<string>();
		Dictionary<string, AnimationState> states;
		Queue<AnimationState> queued;
		int statesFor;
		internal AnimationState current;
		internal float currentStart;

		// Playback states of the clips, made afresh for a copy made by Instantiate (nothing playing).
		Dictionary<string, AnimationState> States {
			get {
				if (states == null || statesFor != GetInstanceID()) {
					statesFor = GetInstanceID();
					states = new Dictionary<string, AnimationState>();
					queued = new Queue<AnimationState>();
					current = null;
					for (int i = 0; i < clips.Count; i++)
						states[clipNames[i]] = new AnimationState { owner = this, clip = clips[i], name = clipNames[i] };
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
			States[newName] = new AnimationState { owner = this, clip = clip, name = newName };
		}

		public AnimationClip GetClip(string name) {
			AnimationState state = this[name];
			return state == null ? null : state.clip;
		}

		// Moves playback on to Time.time: finished clips end and queued ones start where they ended.
		internal void Refresh() {
			if (States.Count == 0) return;
			while (current != null && current.speed > 0F && Time.time >= currentStart + current.length / current.speed) {
				float end = currentStart + current.length / current.speed;
				current.enabled = false;
				current = queued.Count > 0 ? queued.Dequeue() : null;
				if (current != null) current.enabled = true;
				currentStart = end;
			}
		}

		public bool isPlaying {
			get {
				Refresh();
				return current != null;
			}
		}

		public bool IsPlaying(string name) {
			Refresh();
			return current != null && current.name == name;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null) return false;
			Stop();
			current = state;
			currentStart = Time.time;
			state.enabled = true;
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
			if (current != null) current.enabled = false;
			current = null;
			queued.Clear();
		}

		public void Stop(string name) {
			Refresh();
			if (current != null && current.name == name) Stop();
		}
	}
}
