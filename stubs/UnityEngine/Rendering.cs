// Stand-in for UnityEngine's rendering types (renderers, materials, textures, meshes, text meshes, cameras, lights, particles): plain holders that draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mShared;
		[NonSerialized] bool mInstanced;	// a copy of this renderer makes its own instance again

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return mShared; }
			set { mShared = value; mInstanced = false; }
		}

		// Reading material gives this renderer its own copy of the shared material, made once.
		public Material material
		{
			get
			{
				if (!mInstanced) {
					mShared = mShared != null ? new Material(mShared) { name = mShared.name + " (Instance)" } : new Material();
					mInstanced = true;
				}
				return mShared;
			}
			set { sharedMaterial = value; }
		}

		// This stand-in holds one material slot: its instance, or none when nothing is set.
		public Material[] materials
		{
			get { return mShared != null ? new Material[] { material } : new Material[0]; }
		}

		// The box of a unit cube placed at the transform's world position and scale.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] mPositions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public class Shader : Object
	{
		public Shader() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			foreach (var kv in source.mColors) mColors[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string name, Color value) { mColors[name] = value; }
		public Color GetColor(string name) { Color c; return mColors.TryGetValue(name, out c) ? c : Color.white; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The mipmap flag is ignored here, while Unity gives the texture a mip chain when it is
		/// true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }

		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

		// Takes the size from a PNG header (or keeps the current one for other data); true when there are bytes.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
				width = ReadInt(data, 16);
				height = ReadInt(data, 20);
			}
			return true;
		}

		// A blank (transparent) PNG of the texture's size.
		public byte[] EncodeToPNG()
		{
			int w = Math.Max(1, width), h = Math.Max(1, height);
			var raw = new byte[(w * 4 + 1) * h];
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			WriteInt(ihdr, 0, w);
			WriteInt(ihdr, 4, h);
			ihdr[8] = 8; ihdr[9] = 6;
			WriteChunk(png, "IHDR", ihdr);
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>
		/// ReadPixels copies nothing into this texture, whereas Unity reads the given area of the
		/// active render target; Apply likewise uploads nothing, where Unity sends the pixel
		/// changes to the GPU.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		static int ReadInt(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }
		static void WriteInt(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			WriteInt(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(0xffffffffu, head, 4, 4);
			crc = Crc(crc, data, 0, data.Length) ^ 0xffffffffu;
			var tail = new byte[4];
			WriteInt(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static uint Crc(uint c, byte[] b, int start, int count)
		{
			for (int i = start; i < start + count; i++) {
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320u ^ (c >> 1) : c >> 1;
			}
			return c;
		}
	}

	public class Sprite : Object { }

	public class Mesh : Object
	{
		Vector3[] mVertices = new Vector3[0];

		public Mesh() { }
		public Mesh(Mesh source) { name = source.name; mVertices = (Vector3[])source.mVertices.Clone(); bounds = source.bounds; }

		public Vector3[] vertices
		{
			get { return (Vector3[])mVertices.Clone(); }
			set { mVertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		public Bounds bounds { get; set; }

		public void RecalculateBounds()
		{
			if (mVertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = mVertices[0], max = mVertices[0];
			foreach (var v in mVertices) {
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class MeshFilter : Component
	{
		Mesh mShared;
		[NonSerialized] bool mInstanced;

		public Mesh sharedMesh
		{
			get { return mShared; }
			set { mShared = value; mInstanced = false; }
		}

		// Reading mesh gives this filter its own copy of the shared mesh, made once.
		public Mesh mesh
		{
			get
			{
				if (!mInstanced) {
					mShared = mShared != null ? new Mesh(mShared) { name = mShared.name + " Instance" } : new Mesh();
					mInstanced = true;
				}
				return mShared;
			}
			set { sharedMesh = value; }
		}
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public struct CharacterInfo
	{
		public int width;
	}

	public class Font : Object
	{
		// Every character is known and has a plain advance of half the size (default size 16).
		public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 0); }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
		{
			int s = size > 0 ? size : 16;
			info = new CharacterInfo { width = s / 2 };
			return true;
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
		Font mFont;

		public Font font
		{
			get { return mFont ?? (mFont = new Font()); }
			set { mFont = value; }
		}
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> sAll = new List<Camera>();

		public Camera() { sAll.Add(this); }

		public float fieldOfView { get; set; } = 60f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float aspect { get { return PixelWidth / PixelHeight; } }

		// The first enabled, active camera tagged MainCamera, else the first enabled, active camera.
		public static Camera main
		{
			// Falling back to an untagged camera is this stub's own rule; Unity gives null when no
			// enabled camera is tagged MainCamera.
			get
			{
				sAll.RemoveAll(c => c == null);
				Camera first = null;
				foreach (var c in sAll) {
					if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		float PixelWidth { get { return Mathf.Max(1f, rect.width * Screen.width); } }
		float PixelHeight { get { return Mathf.Max(1f, rect.height * Screen.height); } }
		float HalfHeightAt(float depth) { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth; }

		// Perspective projection: x/y in pixels of the camera's rect on the screen, z the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Quaternion r = transform.rotation;
			Vector3 p = new Quaternion(-r.x, -r.y, -r.z, r.w) * (position - transform.position);
			float h = HalfHeightAt(p.z);
			float vx = h != 0f ? 0.5f + p.x / (2f * h * aspect) : 0.5f;
			float vy = h != 0f ? 0.5f + p.y / (2f * h) : 0.5f;
			return new Vector3(rect.x * Screen.width + vx * PixelWidth, rect.y * Screen.height + vy * PixelHeight, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			float h = HalfHeightAt(position.z);
			Vector3 p = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * p;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3((position.x - rect.x * Screen.width) / PixelWidth, (position.y - rect.y * Screen.height) / PixelHeight, position.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public float spotAngle { get; set; } = 30f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startRotation { get; set; }
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float gravityModifier { get; set; }
		public TextureSheetAnimationModule textureSheetAnimation { get { return new TextureSheetAnimationModule(this); } }

		int mRowIndex;
		MinMaxCurve mFrameOverTime;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }

		public struct MinMaxCurve
		{
			public float constantMin;
			public float constantMax;

			public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }
		}

		// A view of the system's sheet settings (a struct, as the caller writes through a copy).
		public struct TextureSheetAnimationModule
		{
			readonly ParticleSystem mSystem;

			internal TextureSheetAnimationModule(ParticleSystem system) { mSystem = system; }

			public int rowIndex { get { return mSystem.mRowIndex; } set { mSystem.mRowIndex = value; } }
			public MinMaxCurve frameOverTime { get { return mSystem.mFrameOverTime; } set { mSystem.mFrameOverTime = value; } }
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Play leaves this animator unchanged, unlike Unity, which switches to the named state.
		/// </summary>
		public void Play(string stateName) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class Graphics
	{
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
	}
}

// FASPlayVideo.cs imports this namespace and uses nothing from it; one of its enums keeps the namespace in being.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
