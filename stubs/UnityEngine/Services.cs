// Stand-in for the Unity engine: time, input, application, screen, PlayerPrefs, logging,
// resources, physics queries, the device and Unity's Social API.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)(Engine.s_InFixedUpdate ? Engine.s_FixedTime : Engine.s_Time); } }
		public static float fixedTime { get { return (float)Engine.s_FixedTime; } }
		public static float deltaTime { get { return Engine.s_InFixedUpdate ? fixedDeltaTime : Engine.frameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.frameTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.s_RealTime; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public enum KeyCode { None, Escape, Space, Return, A, B, X, Y, LeftArrow, RightArrow, UpArrow, DownArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public struct AccelerationEvent
	{
		public Vector3 acceleration;
		public float deltaTime;
	}

	/// <summary>Values that the host and the tests set.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static readonly bool[] s_Mouse = new bool[3];
		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }
		public static readonly List<Touch> touches = new List<Touch>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool GetKey(KeyCode k) { return s_Held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return s_Down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return s_Up.Contains(k); }
		public static bool GetMouseButton(int b) { return s_Mouse[b]; }
		/// <summary>
		/// Always false in this stub, even after SetMouseButton; Unity's GetMouseButtonDown is true
		/// in the frame the button is pressed, and GetMouseButtonUp in the frame it is released.
		/// </summary>
		public static bool GetMouseButtonDown(int b) { return false; }
		public static bool GetMouseButtonUp(int b) { return false; }
		/// <summary>
		/// Always zero in this stub, so no acceleration events can be read; Unity counts the
		/// readings taken over the last frame.
		/// </summary>
		public static int accelerationEventCount { get { return 0; } }

		public static void PressKey(KeyCode k) { s_Held.Add(k); s_Down.Add(k); }
		public static void ReleaseKey(KeyCode k) { if (s_Held.Remove(k)) s_Up.Add(k); }
		public static void SetMouseButton(int b, bool down) { s_Mouse[b] = down; }

		internal static void EndFrame() { s_Down.Clear(); s_Up.Clear(); }
		internal static void Clear()
		{
			s_Held.Clear(); s_Down.Clear(); s_Up.Clear();
			Array.Clear(s_Mouse, 0, s_Mouse.Length);
			touches.Clear();
			acceleration = Vector3.zero;
			mousePosition = Vector3.zero;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static string persistentDataPath = ".";
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.LoadAsync(name); }
		public static void OpenURL(string url) { Engine.Log("Application.OpenURL: " + url); }
		public static void Quit()
		{
			Engine.Log("Application.Quit");
			// Only logs and sets a flag in this stub; Unity shuts the player down.
			Engine.quitRequested = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed numbers in this stub, not the real display size that Unity reports.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Stand-in device";
	}

	/// <summary>A dictionary, written to PlayerPrefs.txt in Application.persistentDataPath by Save().</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		public const string fileName = "PlayerPrefs.txt";

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, fileName); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null) Reload();
				return s_Values;
			}
		}

		internal static void Reload()
		{
			s_Values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Unescape(p[0]), v = Unescape(p[2]);
				if (p[1] == "int") s_Values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "float") s_Values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else s_Values[key] = v;
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (var kv in Values.OrderBy(k => k.Key, StringComparer.Ordinal))
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		/// <summary>Every key and value as the file holds them, for the host's report.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return Values.OrderBy(k => k.Key, StringComparer.Ordinal); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
		public static void LogException(Exception e) { Engine.LogException(e); }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		public static void Vibrate() { Engine.Log("Handheld.Vibrate"); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
		{
			Engine.Log("Handheld.PlayFullScreenMovie: " + path);
			return true;
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	/// <summary>No assets ship: a load answers a blank asset of the asked type, named after the path.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			// Unity's Load returns null when no asset is at the path; here an instance of any type
			// that is not a component or GameObject is made, so a wrong path still yields an
			// object.
			Object o = typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) ? null : (Object)Activator.CreateInstance(type);
			if (o != null) o.name = path.Substring(path.LastIndexOf('/') + 1);
			return o;
		}
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public struct LayerMask
	{
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string name)
		{
			int i = s_Names.IndexOf(name);
			// An unknown name is added as a new layer and its index returned in this stub; Unity
			// returns -1 for a layer name that is not defined.
			if (i < 0) { s_Names.Add(name); i = s_Names.Count - 1; }
			return i;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest BoxCollider whose world box the ray meets within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in Engine.LiveColliders())
			{
				Vector3 lo = c.Value.min, hi = c.Value.max;
				// tmin starts at 0, so a ray whose origin is inside a box hits it at distance 0;
				// Unity's raycasts do not detect colliders that the ray starts inside.
				float tmin = 0, tmax = distance;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					float o = a == 0 ? origin.x : a == 1 ? origin.y : origin.z;
					float v = a == 0 ? d.x : a == 1 ? d.y : d.z;
					float l = a == 0 ? lo.x : a == 1 ? lo.y : lo.z, h = a == 0 ? hi.x : a == 1 ? hi.y : hi.z;
					if (Math.Abs(v) < 1e-9f) { miss = o < l || o > h; continue; }
					float t1 = (l - o) / v, t2 = (h - o) / v;
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (miss || tmin >= best) continue;
				best = tmin;
				hit.collider = c.Key;
				hit.distance = tmin;
				hit.point = origin + d * tmin;
			}
			return hit.collider != null;
		}
	}

	public class LocalUser : SocialPlatforms.ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get { return authenticated ? "Local Player" : ""; } }
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Engine.Log("Social: local user authenticated");
			if (callback != null) callback(true);
		}
	}

	/// <summary>Unity's Social API with a local user; what is reported is logged.</summary>
	public static class Social
	{
		internal static LocalUser s_LocalUser = new LocalUser();
		public static SocialPlatforms.ILocalUser localUser { get { return s_LocalUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Engine.Log("Social.ReportProgress: " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
			if (callback != null) callback(true);
		}
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Engine.Log("Social.ReportScore: " + board + " " + score);
			if (callback != null) callback(true);
		}
		public static void ShowAchievementsUI() { Engine.Log("Social.ShowAchievementsUI"); }
		public static void ShowLeaderboardUI() { Engine.Log("Social.ShowLeaderboardUI"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}
