// Stand-in for Unity: textures, sprites, downloads (WWW), audio, camera, particles and materials.
// There is no renderer or speaker: textures keep their PNG bytes, sounds are written to the log.
// Clips, textures, sprites and materials are Objects so that Instantiate copies references to them as Unity does.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum TextureFormat { RGB24, RGBA32 }

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture2D : Object
	{
		private readonly TextureFormat mFormat;
		private byte[] mPng;

		public int width { get; private set; }
		public int height { get; private set; }
		public FilterMode filterMode = FilterMode.Bilinear;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			mFormat = format;
		}

		/// <summary>Takes PNG bytes: keeps them and the size from their IHDR header. False (texture unchanged) for other data.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G' || data[12] != 'I' || data[15] != 'R') {
				return false;
			}
			width = BigEndian(data, 16);
			height = BigEndian(data, 20);
			mPng = data;
			return true;
		}

		/// <summary>The loaded PNG, or a blank (black, transparent if RGBA) PNG of the texture's size.</summary>
		public byte[] EncodeToPNG()
		{
			if (mPng != null) {
				return mPng;
			}
			int pixel = mFormat == TextureFormat.RGBA32 ? 4 : 3;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
				var row = new byte[1 + width * pixel]; // filter byte 0, then zero pixels
				for (int i = 0; i < height; i++) {
					z.Write(row, 0, row.Length);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			WriteBigEndian(header, 0, width);
			WriteBigEndian(header, 4, height);
			header[8] = 8;
			header[9] = (byte)(pixel == 4 ? 6 : 2);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[12 + data.Length];
			WriteBigEndian(b, 0, data.Length);
			for (int i = 0; i < 4; i++) {
				b[4 + i] = (byte)type[i];
			}
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= b[i];
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			WriteBigEndian(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}

		private static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

		private static void WriteBigEndian(byte[] b, int i, int v)
		{
			b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	/// <summary>Fetches a file:// or http(s) URL in the background; isDone turns true when it has ended.</summary>
	public class WWW
	{
		private static readonly HttpClient sHttp = new HttpClient();
		private readonly Task mTask;
		private readonly float mStartTime = Time.time;

		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		// As in Unity, never done in the frame that started it.
		public bool isDone { get { return mTask.IsCompleted && Time.time > mStartTime; } }

		public WWW(string url)
		{
			// A local file is read at once, so that the host's frames, faster than real time, don't
			// outrun it; a download runs in the background.
			mTask = Task.Run(async() => {
				try {
					var uri = new Uri(url);
					bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : await sHttp.GetByteArrayAsync(uri);
				} catch (Exception e) {
					error = e.Message;
				}
			});
			if (url.StartsWith("file:")) {
				mTask.Wait();
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (bytes != null) {
				tex.LoadImage(bytes);
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The speaker's stand-in: writes the clip's name and the master volume.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null) {
				Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
			} else if (isActiveAndEnabled) {
				Debug.Log("[Audio] " + clip.name + " volume " + AudioListener.volume);
			}
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor = Color.black;

		/// <summary>The first camera in the live, active objects.</summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}

	public class ParticleSystem : Component
	{
		// Nothing to draw without a renderer.
		public void Play() { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}
}
