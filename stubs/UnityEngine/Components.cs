// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt: the built-in components and
// assets as plain state holders (renderers, materials, textures, sound, animation, lights, particles,
// text meshes) and the camera's perspective projection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An asset the host makes as a blank placeholder, known by its name.</summary>
	public class Texture : Object
	{
		/// <summary>
		/// Plain state holders imitating Unity's built-in assets and components, where most members
		/// only keep what is set, while the camera maps screen pixels and world points with a
		/// pinhole model built from fieldOfView.
		/// </summary>
		public int width = 64, height = 64;
		public Texture() { }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip(string name) { this.name = name; }
	}
	public class AnimationClip : Object
	{
		public float length = 1;
		public AnimationClip(string name) { this.name = name; }
	}
	public class Shader : Object { }

	/// <summary>A material keeps its colours and textures by property name.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public Material(string name) { this.name = name; colors["_Color"] = Color.white; }
		public Material(Material source) : this(source.name)
		{
			foreach (var p in source.colors) colors[p.Key] = p.Value;
			foreach (var p in source.textures) textures[p.Key] = p.Value;
			foreach (var p in source.offsets) offsets[p.Key] = p.Value;
			foreach (var p in source.scales) scales[p.Key] = p.Value;
		}
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.clear;
		public void SetColor(string property, Color value) => colors[property] = value;
		public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;
		public void SetTexture(string property, Texture value) => textures[property] = value;
		public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureOffset(string property, Vector2 value) => offsets[property] = value;
		public void SetTextureScale(string property, Vector2 value) => scales[property] = value;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material("Default-Diffuse") };
		bool ownMaterials;
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
		/// <summary>This renderer's own copies of its materials, made on first use, as Unity does.</summary>
		public Material[] materials
		{
			get
			{
				if (!ownMaterials) { sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m)); ownMaterials = true; }
				return sharedMaterials;
			}
			set { sharedMaterials = value; ownMaterials = true; }
		}
		public Material material { get => materials.Length > 0 ? materials[0] : null; set => materials = new[] { value }; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		/// <summary>
		/// Unlike Unity, which bounds the rendered mesh in world space, this stub centres a box the
		/// size of the lossy scale on the position, ignoring mesh and rotation.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying never turns false here, unlike Unity, where it clears once the clip ends.
		/// </summary>
		public void Play() => isPlaying = clip != null;
	}

	/// <summary>Records the clip played last.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public string lastPlayed;
		public bool Play() { lastPlayed = clip?.name; return true; }
		/// <summary>
		/// Always returns true, unlike Unity, which returns false when the animation cannot be
		/// played.
		/// </summary>
		public bool Play(string animation) { lastPlayed = animation; return true; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	/// <summary>Counts the particles asked for.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minEmission = 10, maxEmission = 10, minSize = 1, maxSize = 1;
	}

	public class Font : Object
	{
		public Material material = new Material("Font Material");
	}
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, torque;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	/// <summary>A perspective camera looking down its transform's forward axis.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
		float Focal => Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 local = new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, Focal);
			return new Ray(transform.position, transform.rotation * local);
		}
		/// <summary>Screen x and y in pixels (y from the bottom); z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			if (Math.Abs(l.z) < 1e-6f) l.z = 1e-6f;
			return new Vector3(Screen.width / 2f + l.x * Focal / l.z, Screen.height / 2f + l.y * Focal / l.z, l.z);
		}
	}
}
