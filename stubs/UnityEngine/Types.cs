// Stand-in for the Unity engine, not the engine: the values, settings and plain components that the
// game's scripts use, each doing its work in the plainest way.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity
		{
			get { return new Quaternion { w = 1f }; }
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Time
	{
		public static float deltaTime;

		public static float time
		{
			get { return (float)Host.time; }
		}

		// Frames are stepped, not timed: real time is the stepped time.
		public static float realtimeSinceStartup
		{
			get { return (float)Host.time; }
		}
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		// True in the frame in which the host presses the key.
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keys.Contains(key);
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		// The current UI culture's language named in English, e.g. LANG=de_DE gives German.
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0], out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}
	}

	// Values last from one run to the next: Save() writes them to PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FileName))
						foreach (string[] line in File.ReadAllLines(FileName).Select(l => l.Split('\t', 3)))
							values[line[1]] = line[0] == "i" ? int.Parse(line[2]) : line[2];
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, Values.Select(p => (p.Value is int ? "i\t" : "s\t") + p.Key + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			// Errors go to the console with an "Error: " prefix, which the tests count; Unity logs
			// errors without adding text to the message.
			Console.WriteLine("Error: " + message);
		}
	}

	public class WWW
	{
		public bool isDone;
		public string text;

		// file:// is read from disk, http(s) fetched; both before the constructor returns.
		public WWW(string url)
		{
			Uri uri = new Uri(url);
			text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : new HttpClient().GetStringAsync(uri).Result;
			isDone = true;
		}

		public void Dispose()
		{
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class DisallowMultipleComponent : Attribute
	{
	}

	public class AndroidJavaObject
	{
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture;

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		// A text's size: longest line and line count times the character size, times the world scale.
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				// With no TextMesh the size is zero, unlike Unity, which gives the renderer's
				// world-space bounds for any mesh.
				if (text == null) return new Bounds();
				string[] lines = text.text.Split('\n');
				Vector3 size = new Vector3(lines.Max(l => l.Length) * text.characterSize, lines.Length * text.characterSize, 0f);
				return new Bounds { size = Vector3.Scale(size, transform.lossyScale) };
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class BoxCollider : Component
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1f;
	}

	public enum PlayMode
	{
		StopSameLayer,
		StopAll
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// The mode is ignored, the result is always true, and isPlaying is a settable field. In
		/// Unity, isPlaying is read-only and Play returns false when there is no default clip.
		/// </summary>
		public bool Play(PlayMode mode)
		{
			return isPlaying = true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// Orthographic: the viewport's centre is the camera's position.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float height = orthographicSize * 2f, width = height * Screen.width / Screen.height;
			// The camera's rotation is ignored and z is simply added to its position; Unity
			// rotates the point with the camera and takes z as the distance along its forward
			// axis.
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - 0.5f) * width, p.y + (position.y - 0.5f) * height, p.z + position.z);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Material material = new Material();

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Text : Graphic
	{
		private string content = "";
		public Font font;

		public virtual string text
		{
			get { return content; }
			set { content = value; }
		}
	}

	public class Image : Graphic
	{
	}

	public class Button : Behaviour
	{
	}
}
