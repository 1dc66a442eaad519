// Stand-in for the engine's services: prefs in a file, resources from the output folder, the application, logging and web requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[log] " + message); }
		public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
		public static void LogError(object message) { Engine.Print("[error] " + message); }
	}

	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(path)) return values;
				foreach (var line in File.ReadAllLines(path))
				{
					var p = line.Split('\t');
					if (p.Length < 3) continue;
					values[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
						: p[0] == "float" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		// In memory only; the file is left as it is.
		internal static void Clear() { values = new Dictionary<string, object>(); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// The first file with that name is taken whatever T is, and a type mismatch gives null,
		/// unlike Unity's Load&lt;T&gt;, which looks only for assets of type T.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		// A text file gives a TextAsset, a WAV file an AudioClip with its length from the header.
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out var asset)) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			if (Path.GetExtension(file).ToLowerInvariant() == ".wav") asset = new AudioClip(name, WavLength(File.ReadAllBytes(file)));
			else asset = new TextAsset(File.ReadAllText(file)) { name = name };
			return loaded[path] = asset;
		}

		static float WavLength(byte[] wav)
		{
			int byteRate = BitConverter.ToInt32(wav, 28);
			for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
				if (Encoding.ASCII.GetString(wav, i, 4) == "data") return BitConverter.ToInt32(wav, i + 4) / (float)byteRate;
			return 0;
		}
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android, WP8Player }

	public enum SystemLanguage
	{
		Arabic, Bulgarian, Chinese, Czech, Danish, Dutch, English, Finnish, French, German, Greek, Hebrew, Hungarian,
		Italian, Japanese, Korean, Norwegian, Polish, Portuguese, Romanian, Russian, Spanish, Swedish, Turkish, Ukrainian, Unknown
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform the player is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// Follows the process's UI culture, so a run in another language shows that column.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && c.Parent != c && !Equals(c.Parent, CultureInfo.InvariantCulture)) c = c.Parent;
				return Enum.TryParse(c.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Only logs the URL, unlike Unity, which opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.Print("[url] " + url);
		}

		// No renderer: writes a blank PNG of the screen's size times superSize.
		public static void CaptureScreenshot(string filename, int superSize = 1)
		{
			int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
			using (var file = File.Create(filename))
			{
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				var header = new byte[13];
				BigEndian(header, 0, w);
				BigEndian(header, 4, h);
				header[8] = 8;
				header[9] = 2;
				Chunk(file, "IHDR", header);
				var pixels = new MemoryStream();
				using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
				{
					var row = new byte[1 + w * 3];
					for (int y = 0; y < h; y++) z.Write(row);
				}
				Chunk(file, "IDAT", pixels.ToArray());
				Chunk(file, "IEND", new byte[0]);
			}
			Engine.Print("[file] " + Path.GetFullPath(filename) + " (" + w + "x" + h + ")");
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[4];
			BigEndian(b, 0, data.Length);
			s.Write(b);
			byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(typed);
			BigEndian(b, 0, (int)Crc(typed));
			s.Write(b);
		}

		static uint Crc(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte d in data)
			{
				c ^= d;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFF;
		}
	}

	// A web request over HttpClient; only hosts mapped to this machine are reached.
	public class WWW
	{
		public static readonly Dictionary<string, string> hosts = (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "")
			.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')).Where(p => p.Length == 2)
			.ToDictionary(p => p[0].Trim(), p => p[1].Trim());

		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<(byte[], string)> request;

		public WWW(string url)
		{
			request = Fetch(url);
		}

		static async Task<(byte[], string)> Fetch(string url)
		{
			try
			{
				var uri = new Uri(url);
				if (!hosts.TryGetValue(uri.Host, out string address)) return (new byte[0], "Cannot resolve destination host");
				var response = await client.GetAsync("http://" + address + uri.PathAndQuery);
				byte[] body = await response.Content.ReadAsByteArrayAsync();
				return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
			}
			catch (Exception e)
			{
				return (new byte[0], e.Message);
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public byte[] bytes { get { return request.Result.Item1; } }
		public string error { get { return request.Result.Item2; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// Width and height from a PNG header; anything else gives the engine's small 8x8 placeholder.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				return png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : new Texture2D(8, 8);
			}
		}
	}
}
