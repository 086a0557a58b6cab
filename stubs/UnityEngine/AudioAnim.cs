// Stand-in for Unity 4's audio and animation types (UnityEngine): AudioClip, AudioSource, AudioListener,
// AnimationClip, AnimationState, Animation and Animator. Plain bookkeeping: no sound, no clips played;
// a source plays for its clip's length of real time, an animation for its clip's length of game time,
// Animator parameters are stored.
// Not Unity's code: written from the scripts' use of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		/// For hosts: a clip as the project's assets would hold it.
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		int startFrame;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float minDistance = 1f;

		/// From Play until the clip's length of real time has passed, whatever timeScale (for ever when
		/// looping); never without a clip, after Stop, or while the source is disabled or its object inactive.
		public bool isPlaying
		{
			get { return playing && clip != null && enabled && gameObject.activeInHierarchy && (loop || (Time.frameCount - startFrame) * Host.frameLength < clip.length); }
		}

		public void Play() { playing = true; startFrame = Time.frameCount; }
		public void Stop() { playing = false; }

		/// As Unity: a "One shot audio" object at the point plays the clip and is destroyed after its length.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip.length);
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		internal static void Reset() { volume = 1f; }
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; private set; }

		/// For hosts: a clip as the project's assets would hold it.
		public static AnimationClip Create(string name, float length) { return new AnimationClip { name = name, length = length }; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationState
	{
		internal float startTime;
		public string name;
		public float speed = 1f;
		public float time;
		public float length;
		public WrapMode wrapMode;
		public float weight;
		public bool enabled;
		public AnimationClip clip;

		/// Played and not yet over: length / |speed| of game time since Play, unless it repeats.
		internal bool Playing()
		{
			if (!enabled) return false;
			if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
			return Time.time - startTime < length / Math.Abs(speed);
		}
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		/// The state of that name, made on first use: the length of the clip of that name, else 1 second.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null, length = clip != null && clip.name == name ? clip.length : 1f };
				return s;
			}
		}
		public bool isPlaying { get { return states.Values.Any(s => s.Playing()); } }

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, clip = clip, length = clip.length }; }

		public bool Play() { return clip != null && Play(clip.name); }
		/// Starts the state from its beginning and stops the others.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			foreach (AnimationState s in states.Values) s.enabled = false;
			state.enabled = true; state.time = 0f; state.weight = 1f; state.startTime = Time.time;
			return true;
		}
		/// No blending: a state already playing goes on, else it starts as with Play.
		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength) { if (!IsPlaying(animation)) Play(animation); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.Playing(); }

		internal override void AfterClone() { states = states.ToDictionary(p => p.Key, p => p.Value.Copy()); }
	}

	public sealed class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		public float speed = 1f;
		/// Set by the host as the controller would have it.
		public int layerCount = 1;
		/// No animation moves the object.
		public Vector3 deltaPosition { get { return Vector3.zero; } }

		public void SetFloat(string name, float value) { floats[name] = value; }
		/// Moves toward the value by deltaTime / dampTime of the way; at once when dampTime is 0.
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			floats[name] = dampTime > 0f ? Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime) : value;
		}
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }

		internal override void AfterClone()
		{
			floats = new Dictionary<string, float>(floats); bools = new Dictionary<string, bool>(bools);
			ints = new Dictionary<string, int>(ints); layerWeights = new Dictionary<int, float>(layerWeights);
		}
	}
}
