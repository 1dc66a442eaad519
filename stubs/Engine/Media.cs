// Stand-in for the engine's renderers, audio, animator and particles: plain state, kept and readable; starts are logged.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object { }

	public class Material : Object { }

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

	public class RenderTexture : Texture { }

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object
	{
		public float length { get; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool mute;
		bool playing;
		float started;

		public float time { get { return isPlaying ? Time.unscaledTime - started : 0; } }

		// Sound runs on real time: a one-shot stops playing once its clip's length has passed.
		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.unscaledTime - started < clip.length); }
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			started = Time.unscaledTime;
			Engine.Print("[sound] " + clip.name + (mute ? " (muted)" : ""));
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly HashSet<string> triggers = new HashSet<string>();

		public bool playing = true;

		public void SetBool(string name, bool value)
		{
			if (bools.TryGetValue(name, out bool old) && old == value) return;
			bools[name] = value;
			Engine.Print("[anim] " + gameObject.name + ": " + name + " = " + value);
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool value) && value;
		}

		/// <summary>
		/// A trigger stays set here once set, unlike Unity, where a transition that uses it resets
		/// it.
		/// </summary>
		public void SetTrigger(string name)
		{
			triggers.Add(name);
			Engine.Print("[trigger] " + gameObject.name + ": " + name);
		}

		public bool IsTriggered(string name)
		{
			return triggers.Contains(name);
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Only this system starts, unlike Unity, whose Play also starts child particle systems by
		/// default.
		/// </summary>
		public void Play()
		{
			if (!isPlaying) Engine.Print("[particles] " + gameObject.name);
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
