// Stand-in for the Unity engine: rendering and sound only hold their values; nothing is drawn or
// played. Textures and sprites are blank placeholders known by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(string name) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		/// <summary>A blank sprite on a blank texture of the same name.</summary>
		public static Sprite Create(string name) { return new Sprite { name = name, texture = new Texture2D(name) }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Color color = Color.white;
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach (var p in source.properties) properties[p.Key] = p.Value;
		}
		public void SetTexture(string property, Texture texture) { properties[property] = texture; }
		public Texture GetTexture(string property) { return properties.TryGetValue(property, out object t) ? t as Texture : null; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public float GetFloat(string property) { return properties.TryGetValue(property, out object f) && f is float v ? v : 0f; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[System.NonSerialized] Material instance;
		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get { return instance ?? (instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial)); }
			set { instance = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AnimationClip : Object
	{
		public AnimationClip() { }
		public AnimationClip(string name) { this.name = name; }
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played.</summary>
		public string state = "";
		public void Play(string stateName) { state = stateName; }
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		float level = 1f;
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>The clip of the last PlayOneShot.</summary>
		public AudioClip lastOneShot;
		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }
	}

	/// <summary>Orthographic, fixed scale: orthographicSize world units from the centre to the top.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				Camera[] all = FindObjectsOfType<Camera>();
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixels = Screen.height / (2f * orthographicSize);
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) * pixels + Screen.width / 2f, (position.y - eye.y) * pixels + Screen.height / 2f, position.z - eye.z);
		}
	}
}
