// Stand-in of the Unity engine, not Unity itself: legacy animation with its events, the Animator's
// parameters, audio playback time, particles, renderers, textures and sprites, and WWW downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();
		internal AnimationEvent[] events => clipEvents.ToArray();
		public void AddEvent(AnimationEvent evt) => clipEvents.Add(evt);
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1;
		public WrapMode wrapMode;
		public bool enabled;
		public float length => clip.length;
		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
		public bool IsPlaying(string name) => this[name]?.enabled == true;

		public void AddClip(AnimationClip clip, string newName) =>
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });

		// Starts the state, stopping the others, and does not rewind it if it is already playing.
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState other in states.Where(s => s != state)) other.enabled = false;
			state.enabled = true;
			return true;
		}

		internal override void OnEnabled()
		{
			if (clip != null) Play(clip.name);
		}

		internal override Component Clone()
		{
			Animation copy = (Animation)base.Clone();
			copy.states = states.Select(s => s.Copy()).ToList();
			return copy;
		}

		// Moves each playing state on and sends the events it passes to the object's scripts.
		internal void Step(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled || dt * s.speed <= 0) continue;
				float from = s.time, to = s.time + dt * s.speed;
				while (true)
				{
					foreach (AnimationEvent e in s.clip.events.Where(e => e.time > from && e.time <= Math.Min(to, s.length)))
					{
						gameObject.SendMessage(e.functionName);
					}
					if (to < s.length || s.length <= 0)
					{
						s.time = to;
						break;
					}
					if (s.wrapMode != WrapMode.Loop)
					{
						s.enabled = false;
						s.time = 0;
						break;
					}
					from = -1;
					to -= s.length;
				}
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	// Plays its clip for the clip's length divided by the pitch.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop;
		bool playing, paused;
		public bool isPlaying => playing;

		public void Play()
		{
			time = 0;
			paused = false;
			playing = clip != null;
		}

		public void Pause()
		{
			paused = playing;
			playing = false;
		}

		public void UnPause()
		{
			playing |= paused;
			paused = false;
		}

		public void Stop()
		{
			playing = paused = false;
			time = 0;
		}

		internal override void OnDisabled() => Stop();

		internal void Step(float seconds)
		{
			if (!playing) return;
			time += seconds * pitch;
			if (time < clip.length) return;
			if (loop) time %= clip.length;
			else Stop();
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float emissionRate;
		public void Play() => isPlaying = true;
		/// <summary>
		/// Play and Stop only set isPlaying here and no particles are emitted, unlike Unity's
		/// particle system.
		/// </summary>
		public void Stop() => isPlaying = false;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		internal Material() { }
	}

	public class Renderer : Behaviour
	{
		Material instance;
		public Material material => instance ?? (instance = new Material());
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		/// <summary>
		/// The rect and pivot are ignored here, so the sprite keeps only its texture, whereas
		/// Unity's Sprite.Create stores them on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	/// <summary>Downloads an http(s) address, or reads a file:// one from disk.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = Fetch(url);
		}

		static async Task<byte[]> Fetch(string url)
		{
			if (url.StartsWith("file://")) return File.ReadAllBytes(new Uri(url).LocalPath);
			return await client.GetByteArrayAsync(url);
		}

		internal bool isDone => download.IsCompleted;
		public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;
		public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);

		// A PNG's size is read from its header; anything else is no texture.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return null;
				return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
			}
		}
	}
}
