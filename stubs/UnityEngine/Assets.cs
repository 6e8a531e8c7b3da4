// Stand-in for UnityEngine (outside code, the Unity engine): assets. Views (Resources) and asset
// bundles are text files, one GameObject a line, two spaces of indent per level; the name runs to
// the colon, then come component type names, each optionally with field values in brackets
// (`BoxCollider(size=1,2,1)`); `GameObject(active=false)` and `Transform(localPosition=..)`
// set the object itself. A top-level line whose type is no component is an asset of that type.
// WWW reads file:// URLs and fetches http:// URLs for real, at once; the coroutine that waits for it
// goes on in the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class Art
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static List<Object> Parse(string text)
		{
			List<Object> roots = new List<Object>();
			List<GameObject> stack = new List<GameObject>();
			foreach (string raw in text.Replace("\r", "").Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0)
				{
					continue;
				}
				int level = (raw.Length - raw.TrimStart(' ').Length) / 2;
				int colon = line.IndexOf(':');
				string name = colon < 0 ? line : line.Substring(0, colon);
				string[] tokens = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Type first = tokens.Length > 0 ? Resolve(tokens[0]) : null;
				if (level == 0 && first != null && !typeof(Component).IsAssignableFrom(first) && first != typeof(GameObject))
				{
					Object asset = (Object)Activator.CreateInstance(first, true);
					asset.name = name;
					Set(asset, tokens[0]);
					roots.Add(asset);
					continue;
				}
				GameObject go = new GameObject(name, false);
				stack.RemoveRange(level, stack.Count - level);
				if (level > 0)
				{
					go.transform.parentT = stack[level - 1].transform;
					stack[level - 1].transform.children.Add(go.transform);
				}
				else
				{
					roots.Add(go);
				}
				stack.Add(go);
				foreach (string token in tokens)
				{
					Type type = Resolve(token);
					object target = type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : null;
					if (target == null)
					{
						Component c = (Component)Activator.CreateInstance(type, true);
						c.owner = go;
						go.components.Add(c);
						target = c;
					}
					Set(target, token);
				}
			}
			return roots;
		}

		static Type Resolve(string token)
		{
			int open = token.IndexOf('(');
			string name = open < 0 ? token : token.Substring(0, open);
			if (!types.TryGetValue(name, out Type found))
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] all;
					try
					{
						all = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						all = e.Types;
					}
					foreach (Type t in all)
					{
						if (t != null && t.Name == name && typeof(Object).IsAssignableFrom(t))
						{
							found = t;
						}
					}
				}
				if (found == null)
				{
					throw new FormatException("no type " + name);
				}
				types[name] = found;
			}
			return found;
		}

		static void Set(object target, string token)
		{
			int open = token.IndexOf('(');
			if (open < 0)
			{
				return;
			}
			foreach (string pair in token.Substring(open + 1, token.Length - open - 2).Split(';'))
			{
				string key = pair.Substring(0, pair.IndexOf('='));
				string value = pair.Substring(key.Length + 1);
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (Type t = target.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(key, all | BindingFlags.DeclaredOnly);
					PropertyInfo p = f == null ? t.GetProperty(key, all | BindingFlags.DeclaredOnly) : null;
					if (f != null)
					{
						f.SetValue(target, Convert(value, f.FieldType));
						break;
					}
					if (p != null)
					{
						p.SetValue(target, Convert(value, p.PropertyType));
						break;
					}
				}
			}
		}

		static object Convert(string value, Type type)
		{
			if (type == typeof(Vector3))
			{
				string[] v = value.Split(',');
				return new Vector3(Number(v[0]), Number(v[1]), Number(v[2]));
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, value);
			}
			return type == typeof(string) ? value : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		internal static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	}

	public static class Resources
	{
		// the views shipped with the app, read anew on each load
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".prefab");
			if (!File.Exists(file))
			{
				return null;
			}
			// Each load builds new objects, so two loads of one path give different instances;
			// Unity returns the same loaded asset.
			foreach (Object o in Art.Parse(File.ReadAllText(file)))
			{
				if (systemTypeInstance.IsInstanceOfType(o))
				{
					return o;
				}
			}
			return null;
		}

		// nothing is kept between loads, so nothing is left to unload
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class AssetBundle : Object
	{
		internal List<Object> assets;

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			// The asset is found before this returns; Unity loads it over later frames, and asset
			// stays null until the request isDone.
			foreach (Object o in assets)
			{
				if (string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase) && type.IsInstanceOfType(o))
				{
					return new AssetBundleRequest(o);
				}
			}
			return new AssetBundleRequest(null);
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset) { this.asset = asset; }

		public Object asset { get; }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly byte[] data;

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					data = File.ReadAllBytes(url.Substring("file://".Length));
				}
				else if (url.StartsWith("http://"))
				{
					HttpResponseMessage response = client.GetAsync(url).Result;
					if (response.IsSuccessStatusCode)
					{
						data = response.Content.ReadAsByteArrayAsync().Result;
					}
					else
					{
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				else
				{
					error = "unsupported URL " + url;
				}
			}
			catch (Exception e)
			{
				error = e is AggregateException ? e.InnerException.Message : e.Message;
			}
		}

		public string error { get; }
		public float progress { get { return 1f; } }
		public byte[] bytes { get { return data; } }
		public string text { get { return data == null ? string.Empty : Encoding.UTF8.GetString(data); } }

		public AssetBundle assetBundle
		{
			get { return data == null ? null : new AssetBundle { assets = Art.Parse(text) }; }
		}

		/// <summary>
		/// Dispose does nothing here; Unity's Dispose stops an unfinished download and frees its
		/// data.
		/// </summary>
		public void Dispose() { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
		internal float length;
	}

	public class Mesh : Object { }

	public enum TextureFormat { ARGB32, RGB24 }

	public class Texture : Object
	{
		internal int width { get; set; }
		internal int height { get; set; }
		[NonSerialized] internal byte[] rgba;

		internal byte[] Pixels { get { return rgba ??= new byte[width * height * 4]; } }
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// depth is ignored, so no depth buffer is kept.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

		public static RenderTexture active { get; set; }

		internal void Fill(Color c)
		{
			byte[] px = Pixels;
			for (int i = 0; i < px.Length; i += 4)
			{
				px[i] = (byte)(c.r * 255);
				px[i + 1] = (byte)(c.g * 255);
				px[i + 2] = (byte)(c.b * 255);
				px[i + 3] = (byte)(c.a * 255);
			}
		}
	}

	public class Texture2D : Texture
	{
		Texture2D() { }

		/// <summary>
		/// format and mipChain are ignored: every texture keeps four bytes a pixel and no mipmaps,
		/// while Unity's RGB24 keeps three.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }

		// copies the rectangle of the active render texture to (destX, destY)
		public void ReadPixels(Rect source, int destX, int destY)
		{
			// A null active render texture throws here; Unity then reads from the screen instead.
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
			{
				Buffer.BlockCopy(from.Pixels, (((int)source.y + y) * from.width + (int)source.x) * 4, Pixels, ((destY + y) * width + destX) * 4, (int)source.width * 4);
			}
		}

		/// <summary>
		/// Empty here, since ReadPixels writes the same bytes EncodeToPNG reads; Unity needs Apply
		/// to upload changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(Pixels, y * width * 4, width * 4);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)~crc);
			s.Write(head);
			s.Write(data);
			s.Write(tail);
		}
	}
}
