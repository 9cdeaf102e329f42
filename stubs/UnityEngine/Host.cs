// Stand-in for the game engine's runtime (UnityEngine): the frame loop, scene loading, Invoke,
// coroutines, Time, Application, Resources, PlayerPrefs, Debug, Screen, Input and WWW. EngineHost is the
// host-side class (not engine API) that the example program and the tests drive. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Every frame advances time by exactly this 0.02 s times timeScale, so deltaTime never
		/// varies; in the engine it follows the real length of each frame.
		/// </summary>
		const float FrameTime = 0.02f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<GameObject> pendingWake = new List<GameObject>();
		static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool inFrame;
		static int building;
		static float fixedTime;
		internal static string pendingLoad;
		public static readonly List<string> openedURLs = new List<string>();
		/// <summary>When set, each frame lasts its 0.02 s of real time, as in the engine (the example sets it; tests run frames at once).</summary>
		public static bool realTime;
		/// <summary>The device's network, as Application.internetReachability reports it.</summary>
		public static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }
		class Routine { public MonoBehaviour owner; public string name; public Coroutine handle; public object wait; public float until; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; if (!sceneOrder.Contains(name)) sceneOrder.Add(name); }
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; if (asset is GameObject go) Prefab(go); }
		internal static Object LoadResource(string path) => resources.TryGetValue(path, out Object o) ? o : null;
		internal static int SceneIndex(string name) => sceneOrder.IndexOf(name);
		internal static string SceneName(int index) => index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null;

		public static GameObject Prefab(GameObject root) { root.transform.parent = null; root.prefab = true; return root; }

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>Destroys every object and forgets scenes, resources, saved values and time (for tests).</summary>
		public static void Reset()
		{
			objects.Clear(); scenes.Clear(); sceneOrder.Clear(); resources.Clear(); pendingWake.Clear();
			destroyQueue.Clear(); invokes.Clear(); routines.Clear(); openedURLs.Clear();
			pendingLoad = null; building = 0; inFrame = false; fixedTime = 0; reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			PlayerPrefs.DeleteAll();
			Input.touches = new Touch[0]; Input.mouseDown = false;
			Application.loadedLevelName = null;
			SetScreen(1280, 720);
		}

		internal static void Created(GameObject go)
		{
			objects.Add(go);
			if (building > 0 || !inFrame) pendingWake.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !g.IsPrefab).ToList();
		static IEnumerable<MonoBehaviour> Behaviours() => SceneObjects().Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed && b.enabled && b.awoken).ToList();

		/// <summary>Awake, then OnEnable, for the scripts of an active hierarchy that have not had them.</summary>
		internal static void Wake(GameObject go)
		{
			// Outside a frame or while a scene is being built, Awake and OnEnable wait for the
			// next flush, whereas the engine runs a new object's Awake inside Instantiate itself.
			if (building > 0 || !inFrame) { if (!pendingWake.Contains(go)) pendingWake.Add(go); return; }
			if (go.destroyed || go.IsPrefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed || !(c is MonoBehaviour mb)) continue;
				if (!c.awoken) { c.awoken = true; Call(mb, "Awake"); }
				if (mb.enabled && !c.enabledCalled && go.activeInHierarchy) { c.enabledCalled = true; Call(mb, "OnEnable"); }
			}
			foreach (Transform child in go.transform) Wake(child.gameObject);
		}

		internal static void Deactivating(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Transform child in go.transform) if (child.gameObject.active) Deactivating(child.gameObject);
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				routines.RemoveAll(r => r.owner == mb);
				if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
			}
		}

		static void FlushWake()
		{
			bool was = inFrame;
			inFrame = true;
			while (pendingWake.Count > 0)
			{
				GameObject go = pendingWake[0];
				pendingWake.RemoveAt(0);
				Wake(go);
			}
			inFrame = was;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo mi)) return mi;
			for (Type t = type; t != null && mi == null; t = t.BaseType)
				mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = mi;
		}

		/// <summary>Calls a script method by name, as the engine's messages do; errors are logged, not thrown.</summary>
		internal static object Call(MonoBehaviour target, string name, object[] args = null)
		{
			if (!target) return null;
			MethodInfo mi = FindMethod(target.GetType(), name);
			if (mi == null) return null;
			ParameterInfo[] ps = mi.GetParameters();
			object[] values = ps.Select((p, i) => args != null && i < args.Length ? Convert(args[i], p.ParameterType) : (p.HasDefaultValue ? p.DefaultValue : null)).ToArray();
			try
			{
				object result = mi.Invoke(target, values);
				if (result is IEnumerator e && (name == "Start" || name.StartsWith("On"))) return StartCoroutine(target, e, name);
				return result;
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.Parse(type, value.ToString());
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is Component comp) return Clone(comp.gameObject, position, rotation) is GameObject g ? g.components[comp.gameObject.components.IndexOf(comp)] : null;
			if (!(original is GameObject go)) return original.ShallowCopy();
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(go, map);
			copy.transform.position = position ?? go.transform.position;
			copy.transform.rotation = rotation ?? go.transform.rotation;
			copy.transform.localScale = go.transform.lossyScale;
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			Wake(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(go.name) { tag = go.tag, layer = go.layer, active = go.active };
			map[go] = copy;
			map[go.transform] = copy.transform;
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localRotation = go.transform.localRotation;
			copy.transform.localScale = go.transform.localScale;
			foreach (Component c in go.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				// ShallowCopy keeps every field of the original, private and non-serialized ones
				// included; the engine's Instantiate copies only serialized fields, so such fields
				// can hold values here that a real clone would not have.
				var nc = (Component)c.ShallowCopy();
				nc.gameObject = copy;
				nc.awoken = nc.started = nc.enabledCalled = false;
				copy.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in go.transform) CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		/// <summary>Points references into the copied hierarchy at the copies; arrays and lists get their own copy.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			if (c is Transform) return;
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Array a)
					{
						var na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) na.SetValue(ne, i);
						f.SetValue(c, na);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out Object ne) ? ne : e);
						f.SetValue(c, nl);
					}
				}
		}

		internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				Deactivating(go);
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.Where(c => !(c is Transform)).ToList()) DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				go.transform.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
					if (mb.awoken) Call(mb, "OnDestroy");
					routines.RemoveAll(r => r.owner == mb);
					invokes.RemoveAll(i => i.target == mb);
				}
				if (c is Transform) return;
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
		internal static void CancelInvoke(MonoBehaviour target, string method) => invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
		internal static bool IsInvoking(MonoBehaviour target, string method) => invokes.Any(i => i.target == target && i.method == method);

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var r = new Routine { owner = owner, name = name, handle = new Coroutine { routine = routine } };
			Advance(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) => routines.RemoveAll(r => r.owner == owner && (name == null || r.name == name));

		static void Advance(Routine r)
		{
			try { r.handle.done = !r.handle.routine.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); r.handle.done = true; }
			if (r.handle.done) return;
			r.wait = r.handle.routine.Current;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
		}

		static bool Ready(Routine r) => r.wait switch
		{
			WaitForSeconds _ => Time.time >= r.until - 1e-4f,
			WWW www => www.isDone,
			Coroutine c => c.done,
			_ => true,
		};

		/// <summary>Runs one frame: Start, fixed steps, Update, invokes, coroutines, LateUpdate, OnGUI, then the
		/// end of the frame (destroys and a pending scene load).</summary>
		public static void Frame()
		{
			if (realTime) { while (clock.Elapsed.TotalSeconds < FrameTime) System.Threading.Thread.Sleep(1); clock.Restart(); }
			FlushWake();
			inFrame = true;
			GUI.drawnLabels.Clear();
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				fixedTime += Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "FixedUpdate");
				Physics2D.Step(SceneObjects().Where(g => g.activeInHierarchy).ToList());
				Time.deltaTime = frameDelta;
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "Update");
			foreach (Invocation inv in invokes.Where(i => i.time <= Time.time + 1e-4f).OrderBy(i => i.time).ToList())
			{
				while (invokes.Contains(inv) && inv.time <= Time.time + 1e-4f)
				{
					if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
					Call(inv.target, inv.method);
				}
			}
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r) || !Ready(r)) continue;
				Advance(r);
				if (r.handle.done) routines.Remove(r);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "LateUpdate");
			// OnGUI runs once a frame here; the engine calls it at least once per GUI event, such
			// as layout and repaint.
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "OnGUI");
			foreach (var d in destroyQueue.Where(d => d.time <= Time.time + 1e-4f).ToList()) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			Input.mouseDown = false;
			inFrame = false;
			if (pendingLoad != null) { string scene = pendingLoad; pendingLoad = null; LoadNow(scene); }
		}

		/// <summary>Runs a host action (a button press) as script code runs inside a frame.</summary>
		public static void Act(Action action)
		{
			FlushWake();
			inFrame = true;
			try { action(); } finally { inFrame = false; }
		}

		/// <summary>The scene's objects that are active in the hierarchy, in creation order.</summary>
		public static List<GameObject> ActiveObjects() => SceneObjects().Where(g => g.activeInHierarchy).ToList();

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		public static void Wait(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 1e-4));

		/// <summary>Loads a scene at once: every object not kept is destroyed, then the registered builder runs.</summary>
		public static void LoadNow(string scene)
		{
			if (!scenes.TryGetValue(scene, out Action build)) { Debug.LogError("Scene '" + scene + "' is not registered"); return; }
			FlushWake();
			foreach (GameObject go in objects.Where(g => !g.destroyed && !g.IsPrefab && !g.IsKept && g.transform.parent == null).ToList()) DestroyNow(go);
			destroyQueue.RemoveAll(d => d.obj.destroyed);
			Application.loadedLevelName = scene;
			building++;
			try { build(); } finally { building--; }
			FlushWake();
			bool was = inFrame;
			inFrame = true;
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnLevelWasLoaded", new object[] { SceneIndex(scene) });
			inFrame = was;
		}

		/// <summary>A finger held at (x, y), sliding to (toX, toY) if given, for that many fixed steps; then lifted.</summary>
		public static void Touch(float x, float y, int frames, float? toX = null, float? toY = null)
		{
			for (int i = 0; i < frames; i++)
			{
				float t = frames > 1 ? i / (float)(frames - 1) : 0;
				var p = new Vector2(x + ((toX ?? x) - x) * t, y + ((toY ?? y) - y) * t);
				Vector2 delta = i == 0 ? Vector2.zero : p - Input.touches[0].position;
				Input.touches = new[] { new Touch { position = p, deltaPosition = delta, phase = i == 0 ? TouchPhase.Began : delta.x != 0 || delta.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary } };
				Input.mousePosition = p;
				Frame();
			}
			Input.touches = new Touch[0];
			Frame();
		}

		public static void Click(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseDown = true;
			Frame();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Logged(string message, LogType type) => logMessageReceived?.Invoke(message, "", type);
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel => EngineHost.SceneIndex(loadedLevelName);
		public static NetworkReachability internetReachability => EngineHost.reachability;
		public static void LoadLevel(string name) => EngineHost.pendingLoad = name;
		public static void LoadLevel(int index) => EngineHost.pendingLoad = EngineHost.SceneName(index);
		/// <summary>
		/// Only records and logs the URL; the engine hands it to the device's browser.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.openedURLs.Add(url); Debug.Log("OpenURL " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path) => EngineHost.LoadResource(path);
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary, so Save does nothing and everything is gone when
		/// the process ends; the engine writes them to the device's storage.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();
		public static void Save() { }
	}

	public static class Debug
	{
		static void Write(object message, LogType type)
		{
			string text = message?.ToString() ?? "Null";
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Logged(text, type);
		}
		public static void Log(object message) => Write(message, LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogException(Exception ex) => Write(ex, LogType.Exception);
		/// <summary>
		/// Draws nothing; the engine draws the ray only in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position, deltaPosition; public int fingerId; public TouchPhase phase; }

	public static class Input
	{
		internal static bool mouseDown;
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only the left button (0) ever reports a press here, and only in the frame that Click
		/// runs; the engine reports every button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Fetches a URL with HttpClient; http_proxy (read at each request) can point it at this machine.</summary>
	public class WWW
	{
		readonly Task fetch;
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone => fetch.IsCompleted;

		public WWW(string url) { fetch = Task.Run(() => Fetch(url)); }

		async Task Fetch(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
			try
			{
				using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
				HttpResponseMessage response = await client.GetAsync(url);
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception ex) { error = ex.Message; }
		}
	}
}
