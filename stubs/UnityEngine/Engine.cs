// Stand-in for the Unity engine: the part that runs the scripts. This class exists only in the
// stand-in: the host and the tests register scenes, step frames, seed Random, set the input and read
// the log through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<Object> s_Assets = new List<Object>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<string, AsyncOperation>> s_PendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly List<MonoBehaviour> s_PendingAwake = new List<MonoBehaviour>();
		static int s_Loading;
		static readonly List<Action> s_Later = new List<Action>();
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		/// <summary>Every line the engine, the stand-ins and the scripts logged since the last Reset.</summary>
		public static readonly List<string> log = new List<string>();
		/// <summary>Where log lines go as well; the host prints them.</summary>
		public static Action<string> output;
		/// <summary>Stand-ins outside this assembly clear their own state here.</summary>
		public static event Action resetting;

		/// <summary>
		/// Each frame advances both real and scaled time by exactly this step, whatever the wall
		/// clock did. Unity measures how long each frame really took, so code that depends on frame
		/// rate always sees a steady 60 frames per second here.
		/// </summary>
		public const float frameTime = 1f / 60f;
		internal static double s_Time, s_FixedTime, s_RealTime;
		internal static bool s_InFixedUpdate;
		public static int frameCount { get; private set; }
		public static bool quitRequested { get; internal set; }

		#region Setup
		public static void Log(string line)
		{
			log.Add(line);
			if (output != null) output(line);
		}

		/// <summary>Runs an action at the start of the next frame, as a plug-in's answer arrives.</summary>
		public static void Later(Action action) { s_Later.Add(action); }

		public static void Seed(int seed) { Random.s_Generator = new System.Random(seed); }

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		/// <summary>Builds a registered scene now, as the engine does with the first scene.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Log("Scene loaded: " + name);
			s_Loading++;
			// The scene is built on top of every object already present, and nothing is unloaded
			// first. A single-mode scene load in Unity destroys the previous scene's objects.
			try { build(); }
			finally { s_Loading--; }
			if (s_Loading == 0) FlushAwake();
		}

		/// <summary>Clears the scene, the clock, the input, the scene registry and the log; PlayerPrefs are read again from dataPath.</summary>
		public static void Reset(string dataPath = null)
		{
			foreach (GameObject g in AllObjects().ToList()) g.m_Destroyed = true;
			foreach (Transform t in s_Roots.Select(r => r.transform)) t.m_Destroyed = true;
			s_Roots.Clear();
			s_Assets.Clear();
			s_Scenes.Clear();
			s_PendingLoads.Clear();
			s_PendingDestroy.Clear();
			s_PendingAwake.Clear();
			s_Touching.Clear();
			s_Later.Clear();
			s_Loading = 0;
			log.Clear();
			s_Time = s_FixedTime = s_RealTime = 0;
			frameCount = 0;
			quitRequested = false;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Seed(0);
			Input.Clear();
			Screen.width = 960;
			Screen.height = 640;
			Application.platform = RuntimePlatform.Android;
			Application.persistentDataPath = dataPath ?? ".";
			PlayerPrefs.Reload();
			Social.s_LocalUser = new LocalUser();
			if (resetting != null) resetting();
		}
		#endregion

		#region Frames
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void RunSeconds(float seconds)
		{
			Step(Mathf.RoundToInt(seconds / frameTime));
		}

		static void Frame()
		{
			frameCount++;
			s_RealTime += frameTime;
			s_Time += frameTime * Time.timeScale;

			var later = s_Later.ToList();
			s_Later.Clear();
			foreach (Action a in later)
			{
				try { a(); }
				catch (Exception e) { LogException(e); }
			}
			RunStarts();
			while (s_FixedTime + Time.fixedDeltaTime <= s_Time + 1e-9 && Time.fixedDeltaTime > 0)
			{
				s_FixedTime += Time.fixedDeltaTime;
				s_InFixedUpdate = true;
				try
				{
					CallAll("FixedUpdate");
					// Coroutines that wait on WaitForFixedUpdate resume here, before the trigger
					// messages of the same step are sent. In Unity they resume after the physics
					// step and its trigger callbacks.
					RunCoroutines(true);
					Triggers();
				}
				finally { s_InFixedUpdate = false; }
			}
			RunStarts();
			CallAll("Update");
			RunCoroutines(false);
			CallAll("LateUpdate");
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			var loads = s_PendingLoads.ToList();
			s_PendingLoads.Clear();
			foreach (var l in loads)
			{
				// A pending asynchronous load is built and marked done at the end of the frame
				// that requested it, with no frames of progress in between. In Unity such a load
				// may take several frames.
				LoadScene(l.Key);
				l.Value.isDone = true;
			}
			var destroy = s_PendingDestroy.ToList();
			s_PendingDestroy.Clear();
			foreach (Object o in destroy) DestroyNow(o);
			Input.EndFrame();
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject root in s_Roots.ToList())
				all.AddRange(root.GetComponentsInChildren<MonoBehaviour>(false));
			return all;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.m_Started || !mb.m_Awoken || !mb.enabledRaw || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
				mb.m_Started = true;
				Message(mb, "Start", null, false);
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.m_Started && mb.enabledRaw && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
					Message(mb, method, null, false);
		}
		#endregion

		#region Messages
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Methods.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract));
			return s_Methods[(type, name)] = list.ToArray();
		}

		internal static bool HasMethod(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Length > 0; }

		/// <summary>Calls a method by name; its result, or null. An exception is logged and the frame goes on.</summary>
		internal static object Invoke(MonoBehaviour mb, string name, object arg, bool hasArg, bool startCoroutine)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms[0];
			object[] args = m.GetParameters().Length == 1 ? new[] { arg } : new object[0];
			try
			{
				object r = m.Invoke(mb, args);
				if (startCoroutine && r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
				return r;
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void Message(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			Invoke(mb, name, arg, hasArg, true);
		}

		internal static void LogException(Exception e)
		{
			string stack = string.Join("\n", (e.StackTrace ?? "").Split('\n')
				.Where(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_") && !l.Contains(" UnityEngine.Engine.")));
			Log(e.GetType().Name + ": " + e.Message + "\n" + stack.TrimEnd());
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (!HasMethod(mb, name)) continue;
				received = true;
				Message(mb, name, value, hasValue);
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Sends an engine message (OnApplicationPause, OnApplicationQuit) to every live script.</summary>
		public static void Broadcast(string name, object arg = null)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (HasMethod(mb, name)) Message(mb, name, arg, arg != null);
		}
		#endregion

		#region Life cycle
		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (s_Loading > 0) s_PendingAwake.Add(mb);
			else if (mb.gameObject.activeInHierarchy) Awaken(mb);
		}

		static void FlushAwake()
		{
			var list = s_PendingAwake.ToList();
			s_PendingAwake.Clear();
			foreach (MonoBehaviour mb in list)
				if (!mb.m_Destroyed && !mb.m_Awoken && mb.gameObject.activeInHierarchy) Awaken(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			mb.m_Awoken = true;
			Message(mb, "Awake", null, false);
			if (mb.enabledRaw && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable", null, false);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_Awoken || mb.m_Destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
			Message(mb, mb.enabledRaw ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.m_Components.ToList())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				if (nowActive)
				{
					if (!mb.m_Awoken) { if (s_Loading > 0) s_PendingAwake.Add(mb); else Awaken(mb); }
					else if (mb.enabledRaw) Message(mb, "OnEnable", null, false);
				}
				else
				{
					if (mb.m_Awoken && mb.enabledRaw) Message(mb, "OnDisable", null, false);
					foreach (Coroutine co in mb.m_Coroutines) co.m_Done = true;
				}
			}
			foreach (Transform child in go.transform.m_Children.ToList())
				if (child.gameObject.m_Active) ActivationChanged(child.gameObject, nowActive);
		}

		internal static void Destroy(Object o, bool immediate)
		{
			if (!o) return;
			if (immediate) DestroyNow(o);
			else if (!s_PendingDestroy.Contains(o)) s_PendingDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToList()) DestroyComponent(c, go.activeInHierarchy);
				go.m_Destroyed = true;
				Transform p = go.transform.parent;
				if (!ReferenceEquals(p, null)) p.m_Children.Remove(go.transform);
				s_Roots.Remove(go);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				DestroyComponent(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.m_Components.Remove(comp);
				return;
			}
			o.m_Destroyed = true;
			s_Assets.Remove(o);
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_Awoken)
			{
				if (active && mb.enabledRaw) Message(mb, "OnDisable", null, false);
				Message(mb, "OnDestroy", null, false);
			}
			if (mb != null) foreach (Coroutine co in mb.m_Coroutines) co.m_Done = true;
			c.m_Destroyed = true;
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine(owner, routine, name);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return c;
			}
			owner.m_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static IEnumerator Delayed(MonoBehaviour mb, string method, float time)
		{
			yield return new WaitForSeconds(time);
			Message(mb, method, null, false);
		}

		static void Advance(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					LogException(e);
					Finish(c);
					return;
				}
				if (c.m_Done) return;
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				c.m_Waiting = null;
				c.m_WaitUntil = 0;
				if (y is WaitForSeconds) { c.m_WaitUntil = s_Time + ((WaitForSeconds)y).m_Seconds - 1e-9; c.m_Waiting = y; }
				else if (y is Coroutine)
				{
					Coroutine child = (Coroutine)y;
					if (child.m_Done) continue;
					child.m_Parent = c;
					c.m_Waiting = child;
				}
				else if (y is AsyncOperation)
				{
					if (((AsyncOperation)y).isDone) { c.m_Waiting = null; c.m_ReadyFrame = frameCount + 1; }
					else c.m_Waiting = y;
				}
				else if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				else if (y is WaitForFixedUpdate) c.m_Waiting = y;
				else c.m_ReadyFrame = frameCount + 1;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			Coroutine parent = c.m_Parent;
			if (parent != null && !parent.m_Done && parent.m_Waiting == c && Alive(parent))
			{
				parent.m_Waiting = null;
				Advance(parent);
			}
		}

		static bool Alive(Coroutine c)
		{
			return !c.m_Owner.m_Destroyed && c.m_Owner.gameObject.activeInHierarchy;
		}

		static void RunCoroutines(bool fixedStep)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				foreach (Coroutine c in mb.m_Coroutines.ToList())
				{
					if (c.m_Done) continue;
					if (!Alive(c)) { c.m_Done = true; continue; }
					object w = c.m_Waiting;
					bool ready;
					if (fixedStep) ready = w is WaitForFixedUpdate;
					else if (w == null) ready = frameCount >= c.m_ReadyFrame;
					else if (w is WaitForSeconds) ready = s_Time >= c.m_WaitUntil;
					else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
					else if (w is Coroutine) ready = ((Coroutine)w).m_Done;
					else ready = false;
					if (ready) Advance(c);
				}
				mb.m_Coroutines.RemoveAll(c => c.m_Done);
			}
		}
		#endregion

		#region Scenes and objects
		internal static AsyncOperation LoadAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			if (!s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				op.isDone = true;
				return op;
			}
			s_PendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		public static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject root in s_Roots.ToList())
				foreach (GameObject g in Tree(root)) yield return g;
		}
		static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform child in g.transform.m_Children.ToList())
				foreach (GameObject d in Tree(child.gameObject)) yield return d;
		}

		/// <summary>
		/// An active object by name; a path "A/B" finds a B under an A anywhere, "/A/B" from a root.
		/// </summary>
		internal static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject g in AllObjects())
			{
				if (!g || !g.activeInHierarchy || g.name != parts[0]) continue;
				if (name.StartsWith("/") && !ReferenceEquals(g.transform.parent, null)) continue;
				Transform t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.m_Children.FirstOrDefault(c => c && c.name == parts[i] && c.gameObject.activeInHierarchy);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return AllObjects().Where(g => g.activeInHierarchy).Cast<Object>();
			if (typeof(Component).IsAssignableFrom(type))
				return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components)
					.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).Cast<Object>();
			return s_Assets.Where(a => !a.m_Destroyed && type.IsInstanceOfType(a)).ToList();
		}

		/// <summary>A path from a root, "Root/Child/…", without making placeholders; null when absent.</summary>
		public static GameObject Lookup(string path)
		{
			string[] parts = path.Split('/');
			GameObject root = s_Roots.FirstOrDefault(r => r && r.name == parts[0]);
			Transform t = root != null ? root.transform : null;
			for (int i = 1; i < parts.Length && t != null; i++)
				t = t.m_Children.FirstOrDefault(c => c && c.name == parts[i]);
			return t != null ? t.gameObject : null;
		}

		static readonly MethodInfo s_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Instantiate(Object original)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original as GameObject ?? ((Component)original).gameObject;
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				s_Loading++;
				GameObject clone;
				try
				{
					clone = CloneTree(src, map);
					clone.transform.localPosition = src.transform.position;
					clone.transform.localRotation = src.transform.rotation;
					clone.transform.localScale = src.transform.lossyScale;
					clone.name = src.name + "(Clone)";
					foreach (Object o in map.Values)
						if (o is Component && !(o is Transform)) Remap(o, map);
				}
				finally { s_Loading--; }
				if (s_Loading == 0) FlushAwake();
				return original is GameObject ? clone : map[original];
			}
			// MemberwiseClone copies fields shallowly, so a cloned Material shares its vector
			// table with the original, and SetVector on either shows in both. Unity's Instantiate
			// gives the copy its own properties.
			Object asset = (Object)s_Clone.Invoke(original, null);
			asset.name = original.name + "(Clone)";
			s_Assets.Add(asset);
			return asset;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_Active = src.m_Active;
			go.m_Placeholder = src.m_Placeholder;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)s_Clone.Invoke(c, null);
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null)
				{
					mb.m_Awoken = mb.m_Started = false;
					mb.m_Coroutines = new List<Coroutine>();
				}
				go.Attach(copy);
				map[c] = copy;
				Added(copy);
			}
			foreach (Transform child in src.transform.m_Children.ToList())
			{
				if (child.m_Destroyed) continue;
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParentRaw(go.transform);
			}
			return go;
		}

		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			// Only fields holding an Object, an array or a List<T> are pointed at the copies, and
			// readonly fields are skipped. Any other reference field, such as a dictionary, stays
			// shared with the source component. Unity builds the copy from the component's
			// serialized fields instead.
			for (Type t = o.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					object v = f.GetValue(o);
					if (v is Object)
					{
						Object mapped;
						if (map.TryGetValue((Object)v, out mapped)) f.SetValue(o, mapped);
					}
					else if (v is Array && !(v is string))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							Object e = a.GetValue(i) as Object, mapped;
							if (!ReferenceEquals(e, null) && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
						}
						f.SetValue(o, a);
					}
					else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList list = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v)
						{
							Object mapped;
							list.Add(e is Object && map.TryGetValue((Object)e, out mapped) ? mapped : e);
						}
						f.SetValue(o, list);
					}
				}
			}
		}
		#endregion

		#region Physics
		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; !ReferenceEquals(t, null); t = t.parent)
				if (t.gameObject.GetComponentNoPlaceholder(typeof(Rigidbody)) != null) return true;
			return false;
		}

		internal static List<KeyValuePair<Collider, Bounds>> LiveColliders()
		{
			List<KeyValuePair<Collider, Bounds>> list = new List<KeyValuePair<Collider, Bounds>>();
			foreach (GameObject g in AllObjects())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.m_Components)
				{
					BoxCollider box = c as BoxCollider;
					// Only enabled BoxColliders with a non-zero size take part, so no other
					// collider shape raises trigger messages here. A new BoxCollider starts at
					// zero size and never triggers until a size is set, whereas Unity fits the box
					// to the mesh.
					if (box == null || box.m_Destroyed || !box.enabled || box.size == Vector3.zero) continue;
					list.Add(new KeyValuePair<Collider, Bounds>(box, box.bounds));
				}
			}
			return list;
		}

		static void Triggers()
		{
			var cols = LiveColliders();
			var bodies = cols.Select(c => HasBody(c.Key)).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (!(bodies[i] || bodies[j]) || !(cols[i].Key.isTrigger || cols[j].Key.isTrigger)) continue;
					if (cols[i].Key.gameObject == cols[j].Key.gameObject) continue;
					// Overlap is tested on the world-axis-aligned boxes from bounds, so a rotated
					// box counts as touching anything inside its enclosing box. Unity tests the
					// rotated shapes themselves.
					if (cols[i].Value.Intersects(cols[j].Value)) now.Add((cols[i].Key, cols[j].Key));
				}
			foreach (var p in now)
				TriggerMessage(p, s_Touching.Contains(p) || s_Touching.Contains((p.Item2, p.Item1)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in s_Touching)
				if (!now.Contains(p) && !now.Contains((p.Item2, p.Item1)) && p.Item1 && p.Item2 && p.Item1.enabled && p.Item2.enabled
					&& p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy)
					TriggerMessage(p, "OnTriggerExit");
			s_Touching = now;
		}

		static void TriggerMessage((Collider, Collider) p, string message)
		{
			foreach (MonoBehaviour mb in p.Item1.gameObject.GetComponents<MonoBehaviour>())
				if (p.Item1 && p.Item2 && !mb.m_Destroyed && HasMethod(mb, message)) Message(mb, message, p.Item2, true);
			foreach (MonoBehaviour mb in p.Item2.gameObject.GetComponents<MonoBehaviour>())
				if (p.Item1 && p.Item2 && !mb.m_Destroyed && HasMethod(mb, message)) Message(mb, message, p.Item1, true);
		}
		#endregion
	}
}
