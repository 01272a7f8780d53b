// Stand-in for Unity's rendering and asset types (Renderer, Material, textures, text assets), Resources, audio, particles and Gizmos.
// Nothing is drawn or played: the renderer and sound device are not rebuilt; a clip that starts prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public byte[] bytes { get { return data; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
			floats = new Dictionary<string, float>(source.floats); textures = new Dictionary<string, Texture>(source.textures);
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; if (propertyName == "_MainTex") mainTexture = texture; }
		public Texture GetTexture(string propertyName) { return propertyName == "_MainTex" ? mainTexture : textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[NonSerialized] bool ownMaterial;

		// Each renderer gets its own copy of the material on first use, as in Unity.
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial ?? new Material()); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Mesh() { }
		public Mesh(Mesh source) { name = source.name; vertices = (Vector3[])source.vertices.Clone(); uv = (Vector2[])source.uv.Clone(); }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool ownMesh;

		// Each filter gets its own copy of the mesh on first use, as in Unity.
		public Mesh mesh
		{
			get
			{
				if (!ownMesh) { sharedMesh = sharedMesh == null ? new Mesh() : new Mesh(sharedMesh); ownMesh = true; }
				return sharedMesh;
			}
			set { sharedMesh = value; ownMesh = true; }
		}
	}

	public static class Resources
	{
		// Reads src/Resources (copied to the output) by path without extension.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(Host.ResourcesPath, Path.GetDirectoryName(path) ?? string.Empty);
			string name = Path.GetFileName(path);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
			if (file == null) return null;
			byte[] data = File.ReadAllBytes(file);
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance))
			{
				bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
				return png ? new Texture2D(ReadInt(data, 16), ReadInt(data, 20)) { name = name } : null;
			}
			return systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(name, data) : null;
		}
		static int ReadInt(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; if (playing) Debug.Log("[sound] " + clip.name); }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Debug.Log("[sound] " + oneShot.name); }
	}

	// Particles are drawn by the renderer, which is not rebuilt: the emitter keeps its values.
	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEnergy, maxEnergy, minEmission, maxEmission;
		public Vector3 localVelocity;
	}

	// Editor drawing: keeps its colour and draws nothing.
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
