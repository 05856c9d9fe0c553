// Stand-in for the Unity engine (UnityEngine): input, resources, player preferences, the log, audio
// and animation. Input reads the state the host sets; audio and animation keep their state and are
// neither heard nor played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly Dictionary<string, float> ejes = new Dictionary<string, float>();
		private static readonly bool[] botones = new bool[3];

		public static float GetAxis(string axisName) { float v; return ejes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return botones[button]; }

		// Host side.
		public static void SetAxis(string axisName, float value) { ejes[axisName] = value; }
		public static void SetMouseButton(int button, bool held) { botones[button] = held; }
		internal static void reset() { ejes.Clear(); Array.Clear(botones); }
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		// Folder that holds the Resources tree; by default the one copied next to the build output.
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		private static readonly Dictionary<string, Object> registrados = new Dictionary<string, Object>();

		// Host side: an asset (a prefab, a clip) under a path, for Load and LoadAssetAtPath.
		public static void Register(string path, Object asset) { registrados[path] = asset; }

		public static Object Load(string path)
		{
			Object o;
			if (registrados.TryGetValue(path, out o)) return o;
			string file = Path.Combine(root, path);
			if (File.Exists(file + ".xml")) return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file + ".xml") };
			if (File.Exists(file + ".png")) return new Texture2D(1, 1) { name = Path.GetFileName(path) };
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			Object o;
			return registrados.TryGetValue(assetPath, out o) && type.IsInstanceOfType(o) ? o : null;
		}
	}

	// Kept for the whole run and written to a file on each change, so a later run reads them back.
	public static class PlayerPrefs
	{
		private static string _file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static Dictionary<string, string> valores;

		public static string filePath
		{
			get { return _file; }
			set { _file = value; valores = null; }
		}

		private static Dictionary<string, string> datos()
		{
			if (valores == null)
			{
				valores = new Dictionary<string, string>();
				if (File.Exists(_file))
					foreach (string l in File.ReadAllLines(_file))
					{
						int i = l.IndexOf('\t');
						if (i > 0) valores[l.Substring(0, i)] = l.Substring(i + 1);
					}
			}
			return valores;
		}
		private static void guarda() { File.WriteAllLines(_file, datos().Select(p => p.Key + "\t" + p.Value)); }

		public static void SetString(string key, string value) { datos()[key] = value; guarda(); }
		public static string GetString(string key, string defaultValue = "") { string v; return datos().TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string v; int i;
			return datos().TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
		public static bool HasKey(string key) { return datos().ContainsKey(key); }
		public static void DeleteAll() { datos().Clear(); guarda(); }
	}

	public static class Debug
	{
		public static readonly List<string> messages = new List<string>();
		public static void Log(object message) { messages.Add(message == null ? "Null" : message.ToString()); Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float pitch = 1f, volume = 1f;
		private bool sonando;
		private float inicio;
		// A clip that does not loop ends after its length, as in Unity.
		public bool isPlaying { get { return sonando && clip != null && (loop || Time.time < inicio + clip.length); } }
		// The clips played with PlayOneShot, for the host to read.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() { sonando = clip != null; inicio = Time.time; }
		public void Stop() { sonando = false; }
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { oneShots.Add(c); }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, weight;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> estados = new Dictionary<string, AnimationState>();
		// The clip playing now and those queued after it.
		public string playing;
		public readonly List<string> queued = new List<string>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!estados.TryGetValue(name, out s)) estados[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play(string name) { playing = name; queued.Clear(); return true; }
		public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }
		public AnimationState PlayQueued(string name)
		{
			if (playing == null) playing = name; else queued.Add(name);
			return this[name];
		}
		public void Stop() { playing = null; queued.Clear(); }
	}
}
