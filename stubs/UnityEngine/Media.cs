// Stand-ins for the engine's audio, animation and particle types (Unity is not here): nothing is
// played; each remembers what it was told (the state an Animator or Animation was told to play, a
// ParticleSystem's modules writing through to it).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Takes this Object constructor only; other members are not shown in this chunk.
	/// </summary>
	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip reports a length of one second in this stub, whatever its audio, while in
		/// Unity length is the clip's real duration.
		/// </summary>
		internal float seconds = 1f;

		AudioClip() { }

		public float length { get { return seconds; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float minDistance = 1f;
		public float spatialBlend;
		public float volume = 1f;
		internal bool playing;

		public void Play() { playing = true; }

		public void Stop() { playing = false; }
	}

	public struct AnimatorStateInfo
	{
		internal int hash;

		public int nameHash { get { return hash; } }
	}

	public class Animator : Behaviour
	{
		internal string state = "";
		[System.NonSerialized] internal Dictionary<string, float> floats;
		public float speed = 1f;

		public void Play(string stateName) { state = stateName; }

		/// <summary>
		/// The layer and normalizedTime are ignored here, whereas Unity plays the state on that
		/// layer from that normalized time.
		/// </summary>
		public void Play(string stateName, int layer) { state = stateName; }

		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }

		public void CrossFade(string stateName, float normalizedTransitionDuration) { state = stateName; }

		public void SetFloat(string name, float value) { (floats ??= new Dictionary<string, float>())[name] = value; }

		public void StopPlayback() { }

		/// <summary>nameHash is the CRC-32 of "Base Layer." and the state, as Unity hashes state names.</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { hash = state == "" ? 0 : crc32("Base Layer." + state) };
		}

		static int crc32(string text)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(text))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}
	}

	public class AnimationState
	{
		public float normalizedTime;
		public float speed = 1f;
		public float time;
	}

	public class Animation : Behaviour
	{
		internal string playing = "";
		[System.NonSerialized] Dictionary<string, AnimationState> states;

		public AnimationState this[string name]
		{
			get
			{
				states ??= new Dictionary<string, AnimationState>();
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// Returns true for any name in this stub, unlike Unity, which returns false when the
		/// animation cannot be played.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }

		public void CrossFade(string animation) { playing = animation; }

		public bool IsPlaying(string name) { return playing == name; }

		public void Stop() { playing = ""; }
	}

	public class ParticleSystem : Component
	{
		internal float rate = 10f;
		internal Vector3 shapeScale = new Vector3(1f, 1f, 1f);
		internal bool playing;
		internal int emitted;

		public void Clear() { emitted = 0; }

		public void Emit(int count) { emitted += count; }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }

		public EmissionModule emission { get { return new EmissionModule { system = this }; } }

		public ShapeModule shape { get { return new ShapeModule { system = this }; } }

		public struct MinMaxCurve
		{
			internal float constant;

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve { constant = constant }; }
		}

		public struct EmissionModule
		{
			internal ParticleSystem system;

			public MinMaxCurve rateOverTime
			{
				get { return system.rate; }
				set { system.rate = value.constant; }
			}
		}

		public struct ShapeModule
		{
			internal ParticleSystem system;

			public Vector3 scale
			{
				get { return system.shapeScale; }
				set { system.shapeScale = value; }
			}
		}
	}
}
