// Stand-in for the Unity engine (UnityEngine.dll): the frame loop, scene loading, prefabs,
// coroutines, messages, time, input, PlayerPrefs and the Application calls. `Engine` is this
// stand-in's own door for the host program, which plays Unity's part. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool buildingAsset, buildingScene, cloning;
		internal static int frame, pendingScene = -1, loadedLevel;
		internal static double time, fixedTime, realTime;
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>The project's layer names, by index, as the host declares them.</summary>
		public static string[] Layers = { "Default" };
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitRequested;

		public static IEnumerable<GameObject> Objects => objects.ToArray();
		public static string LoadedScene => scenes.Count > loadedLevel ? scenes[loadedLevel].name : "";

		/// <summary>Destroys the scene and forgets scenes, prefabs, PlayerPrefs, time and input.</summary>
		public static void Reset()
		{
			ClearScene();
			foreach (GameObject g in prefabs.Values.ToArray()) Kill(g);
			scenes.Clear(); prefabs.Clear();
			PlayerPrefs.DeleteAll(); PlayerPrefs.file = null; OpenedURLs.Clear(); axes.Clear(); pressed.Clear(); keysDown.Clear();
			QuitRequested = false; frame = 0; pendingScene = -1; loadedLevel = 0; time = fixedTime = realTime = 0;
			Time.timeScale = 1f; Time.deltaTime = 0f; AudioListener.volume = 1f; QualitySettings.level = 0;
			Random.InitState(0);
		}

		/// <summary>Destroys every object of the loaded scene.</summary>
		static void ClearScene()
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			objects.Clear(); scripts.Clear(); doomed.Clear(); Physics.contacts.Clear();
		}

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Builds an asset: it is not in any scene, and its scripts never wake.</summary>
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			buildingAsset = true;
			try { return prefabs[path] = build(); }
			finally { buildingAsset = false; }
		}

		public static void Press(KeyCode key) => pressed.Add(key);
		public static void SetAxis(string name, float value) => axes[name] = value;

		/// <summary>Runs one frame of dt unscaled seconds.</summary>
		public static void Step(float dt = 0.02f)
		{
			frame++;
			keysDown = pressed;
			pressed = new HashSet<KeyCode>();
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			realTime += dt;
			StartPending();
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-9)
			{
				fixedTime += Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = frameDelta;
			}
			StartPending();
			Each("Update");
			foreach (MonoBehaviour m in scripts.ToArray())
				foreach (Coroutine c in m.routines.ToArray())
					if (m && m.gameObject.activeInHierarchy && frame > c.yieldedFrame && time >= c.resumeAt - 1e-6) Advance(m, c);
			StartPending();
			Each("LateUpdate");
			foreach (var d in doomed.ToArray())
				if (d.at <= time + 1e-6) { doomed.Remove(d); Kill(d.obj); }
			keysDown.Clear();
			if (pendingScene >= 0) Load();
		}

		static void Load()
		{
			ClearScene();
			loadedLevel = pendingScene;
			pendingScene = -1;
			buildingScene = true;
			try { scenes[loadedLevel].build(); }
			finally { buildingScene = false; }
			foreach (GameObject g in objects.ToArray()) Wake(g);
		}

		internal static void LoadLevel(int index) => pendingScene = index;
		internal static void LoadLevel(string name) => pendingScene = scenes.FindIndex(s => s.name == name);

		internal static void Register(GameObject g) { if (!g.asset) objects.Add(g); }
		internal static void Add(MonoBehaviour m) { if (!m.gameObject.asset) scripts.Add(m); }
		internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToArray();

		internal static IEnumerable<GameObject> Subtree(GameObject g) =>
			new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Subtree(c.gameObject)));

		/// <summary>Awake and OnEnable for the object's scripts that have not woken, once it is active.</summary>
		internal static void Wake(GameObject g)
		{
			if (buildingScene || cloning || g.asset || !g.activeInHierarchy) return;
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
			{
				if (m.awoken) continue;
				m.awoken = true;
				Call(m, "Awake", null, out _);
				if (m.enabled) Call(m, "OnEnable", null, out _);
			}
			foreach (Transform c in g.transform.children.ToArray()) Wake(c.gameObject);
		}

		static void StartPending()
		{
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m && m.awoken && !m.started && m.isActiveAndEnabled) { m.started = true; Call(m, "Start", null, out _); }
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m && m.started && m.isActiveAndEnabled) Call(m, message, null, out _);
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a method of any visibility by name; an exception is logged, as Unity does.</summary>
		internal static bool Call(MonoBehaviour m, string name, object arg, out object result)
		{
			result = null;
			MethodInfo mi = Find(m.GetType(), name);
			if (mi == null) return false;
			try { result = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static Coroutine Run(MonoBehaviour m, IEnumerator routine, string name)
		{
			var c = new Coroutine { name = name };
			c.stack.Push(routine);
			m.routines.Add(c);
			Advance(m, c);
			return c;
		}

		static void Advance(MonoBehaviour m, Coroutine c)
		{
			while (true)
			{
				bool more;
				try { more = c.stack.Peek().MoveNext(); }
				catch (Exception e) { Debug.LogError(e); more = false; c.stopped = true; }
				if (c.stopped || (!more && c.stack.Pop() != null && c.stack.Count == 0)) { m.routines.Remove(c); return; }
				if (!more) continue;
				object current = c.stack.Peek().Current;
				if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.yieldedFrame = frame;
				// Only WaitForSeconds is timed here. Any other yielded value, WaitForEndOfFrame
				// and WaitForFixedUpdate included, resumes in a later frame's coroutine pass, not
				// at the point where Unity would resume it.
				c.resumeAt = current is WaitForSeconds w ? time + w.seconds : 0;
				return;
			}
		}

		internal static void Destroy(Object obj, float t) => doomed.Add((obj, time + t));

		static void Kill(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject g)
			{
				foreach (GameObject s in Subtree(g).ToArray())
				{
					s.destroyed = true;
					foreach (Component c in s.components) c.destroyed = true;
					objects.Remove(s);
					scripts.RemoveAll(m => m.gameObject == s);
				}
				g.transform.parent?.children.Remove(g.transform);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour m) scripts.Remove(m);
			}
			obj.destroyed = true;
		}

		/// <summary>Clones the whole hierarchy; references inside it point at the clones.</summary>
		internal static GameObject Clone(GameObject original, Vector3? position = null, Quaternion? rotation = null)
		{
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = buildingAsset;
			buildingAsset = false;
			cloning = true;
			GameObject root = Copy(original, map);
			buildingAsset = wasBuilding;
			cloning = false;
			root.name = original.name + "(Clone)";
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			foreach (var pair in map.Where(p => p.Key is Behaviour)) ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
			Wake(root);
			return root;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var g = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0])
				{ tag = original.tag, layer = original.layer };
			g.SetActive(original.activeSelf);
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			if (original.transform is RectTransform r) ((RectTransform)g.transform).sizeDelta = r.sizeDelta;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = g;
				g.components.Add(copy);
				if (copy is MonoBehaviour m) Add(m);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children)
			{
				GameObject c = Copy(child.gameObject, map);
				c.transform.parent = g.transform;
				c.transform.localPosition = child.localPosition;
				c.transform.localRotation = child.localRotation;
			}
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return o && map.TryGetValue(o, out Object clone) ? clone : value;
			if (value is Array a && !a.GetType().GetElementType().IsValueType)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.time;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	/// <summary>
	/// Only Escape exists here, unlike Unity's full KeyCode list, so Host's key command accepts no
	/// other key.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>True during the frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
		/// <summary>
		/// Returns the value the host set, at once, or 0 for an unknown axis. Unity, by contrast,
		/// smooths keyboard axes and throws for an axis missing from the Input settings.
		/// </summary>
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float v) ? v : 0f;
	}

	public static class Random
	{
		static System.Random generator = new System.Random(0);
		public static void InitState(int seed) => generator = new System.Random(seed);
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * generator.Next(0, (1 << 24) + 1) / (float)(1 << 24);
	}

	/// <summary>Ints and strings by key; the host may keep them in a file (one key a line).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
		public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(p => p.Key, StringComparer.Ordinal).ToArray();

		public static void Load(string path)
		{
			file = path;
			if (File.Exists(path))
				foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
					values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : (object)f[2];
		}

		public static void Save()
		{
			// Writes a tab-separated text file, unlike Unity, which keeps PlayerPrefs in platform
			// storage. Nothing is written until Load has named a file.
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
		}
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.prefabs.TryGetValue(path, out GameObject g) ? g : null;
		/// <summary>
		/// The type argument is ignored here, unlike Unity, which returns only an asset of that
		/// type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) => Load(path);
	}

	public static class Application
	{
		/// <summary>
		/// Stored but never read; frames run only when the host calls Step.
		/// </summary>
		public static int targetFrameRate;
		public static string loadedLevelName => Engine.LoadedScene;
		public static int loadedLevel => Engine.loadedLevel;
		public static void LoadLevel(int index) => Engine.LoadLevel(index);
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		/// <summary>
		/// Records the URL for the host to print, where Unity would open it.
		/// </summary>
		public static void OpenURL(string url) => Engine.OpenedURLs.Add(url);
		/// <summary>
		/// Only sets a flag that the host checks; in a built player, Unity closes the application.
		/// </summary>
		public static void Quit() => Engine.QuitRequested = true;
	}

	public static class QualitySettings
	{
		internal static int level;
		/// <summary>
		/// Only stores the index; unlike Unity, no quality settings change.
		/// </summary>
		public static void SetQualityLevel(int index) => level = index;
		public static int GetQualityLevel() => level;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		/// <summary>
		/// Does nothing, unlike Unity, which draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
