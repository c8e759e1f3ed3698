// Stand-in for the Unity engine (UnityEngine): not the engine, but a plain headless model of the
// part that the game's scripts call. GameObjects form a tree with active state and components;
// MonoBehaviours get Awake, OnEnable, Start, Update, OnDisable and OnDestroy in the engine's order;
// coroutines, Invoke by method name, Destroy, DontDestroyOnLoad and scene loading by name run on
// frames that the host advances (Engine.Step). Nothing is drawn: renderers, sprites, sounds and
// cameras only keep their values. PlayerPrefs are kept in a file under persistentDataPath, which
// the PERSISTENT_DATA_PATH environment variable points elsewhere.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the host drives: the scene table, the frame step, input and the log.</summary>
	public static class Engine
	{
		/// <summary>Scene name to the method that builds its objects (the host's scene table).</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string CurrentScene { get; private set; } = string.Empty;
		/// <summary>Every line that the stand-ins and the game printed, and every error they raised.</summary>
		public static readonly List<string> Output = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static bool Echo = true;
		/// <summary>Called after each frame with its scaled delta time (tweens hook in here).</summary>
		public static event Action<float> Ticked;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<Action> posted = new List<Action>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static AsyncOperation pendingLoad;
		static bool building;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		/// <summary>The live objects of the loaded scenes, in creation order.</summary>
		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed && !o.Root.isAsset).ToList();

		public static void Log(string line)
		{
			Output.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static void Error(string what, Exception e)
		{
			var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
			string line = what + ": " + inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace;
			Errors.Add(line);
			Log("ERROR " + line);
		}

		/// <summary>Removes every object and pending call, as a new process would start.</summary>
		public static void Reset()
		{
			foreach (var o in objects.ToList()) if (o.transform.parent == null) DestroyNow(o);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
			pendingScene = null; pendingLoad = null; keysDown.Clear(); keysUp.Clear(); posted.Clear();
			Output.Clear(); Errors.Clear(); Ticked = null;
			Time.time = 0f; Time.deltaTime = 0f; Time.timeScale = 1f;
			CurrentScene = string.Empty;
			PlayerPrefs.cache = null;
		}

		/// <summary>Loads a scene now, as the engine does for the first scene of a build.</summary>
		public static void Start(string scene)
		{
			pendingScene = scene;
			LoadPending();
		}

		/// <summary>Marks an object as an asset (a prefab): it is never awake and is only copied.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isAsset = true;
			return go;
		}

		/// <summary>Runs an action at the start of the next frame, as a plugin's native callback arrives.</summary>
		public static void Post(Action action) { posted.Add(action); }

		public static void PressKey(KeyCode key) { keysDown.Add(key); keysUp.Add(key); }

		/// <summary>Runs one frame: Start, Update, invokes, coroutines, tweens, then destroys and loads.</summary>
		public static void Step(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var a in posted.ToList())
			{
				posted.Remove(a);
				try { a(); }
				catch (Exception e) { Error("callback", e); }
			}
			foreach (var b in behaviours.ToList())
			{
				if (b.destroyed || !b.live || b.started) continue;
				b.started = true;
				// A Start that returns IEnumerator runs as a coroutine, as Unity runs it.
				if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			foreach (var b in behaviours.ToList())
				if (!b.destroyed && b.live && b.started) Send(b, "Update");
			foreach (var call in invokes.ToList())
			{
				if (!invokes.Contains(call) || call.owner.destroyed || Time.time < call.due) continue;
				if (call.rate > 0f) call.due += call.rate; else invokes.Remove(call);
				Send(call.owner, call.method);
			}
			foreach (var c in coroutines.ToList())
				if (!c.done && c.Ready()) c.Advance();
			coroutines.RemoveAll(c => c.done);
			Ticked?.Invoke(Time.deltaTime);
			keysDown.Clear(); keysUp.Clear();
			foreach (var o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingLoad != null && pendingLoad.allowSceneActivation)
			{
				pendingScene = pendingLoad.scene;
				var op = pendingLoad;
				pendingLoad = null;
				LoadPending();
				op.isDone = true;
			}
			else if (pendingScene != null) LoadPending();
		}

		/// <summary>Runs frames for the given number of seconds.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			if (!Scenes.TryGetValue(name, out var build))
			{
				Error("LoadLevel", new ArgumentException("Scene '" + name + "' is not in the build"));
				return;
			}
			foreach (var o in objects.ToList())
				if (!o.destroyed && o.transform.parent == null && !o.persistent) DestroyNow(o);
			CurrentScene = name;
			int first = objects.Count;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (var o in objects.Skip(first).ToList())
				if (!o.destroyed) Refresh(o);
		}

		internal static void LoadLevel(string name) { pendingScene = name; }

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			pendingLoad = new AsyncOperation { scene = name };
			return pendingLoad;
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b) behaviours.Add(b);
			if (!building) Refresh(c.gameObject);
		}

		/// <summary>Brings each behaviour of a subtree in line with its active state: Awake, OnEnable, OnDisable.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (var c in go.components.ToList())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				bool active = go.activeInHierarchy;
				if (active && !b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
				bool should = go.activeInHierarchy && b.enabled && b.awoken;
				if (should == b.live) continue;
				b.live = should;
				Send(b, should ? "OnEnable" : "OnDisable");
				if (!should && !go.activeInHierarchy) b.StopAllCoroutines();
			}
			foreach (var child in go.transform.children.ToList()) Refresh(child.gameObject);
		}

		internal static void Destroy(Object o)
		{
			if (!toDestroy.Contains(o)) toDestroy.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToList()) DestroyNow(c);
				go.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.live) { b.live = false; Send(b, "OnDisable"); }
					if (b.awoken) Send(b, "OnDestroy");
					b.StopAllCoroutines();
					invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
					behaviours.Remove(b);
				}
				c.destroyed = true;
				if (!(c is Transform)) c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		/// <summary>Calls a message by name on the runtime type (private ones too), as the engine does.</summary>
		internal static object Send(MonoBehaviour b, string name, params object[] args)
		{
			var m = Find(b.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (Exception e) { Error(b.GetType().Name + "." + name, e); return null; }
		}

		internal static MethodInfo Find(Type type, string name, int arity)
		{
			var key = (type, name + "/" + arity);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arity);
			methods[key] = m;
			return m;
		}

		/// <summary>Copies a GameObject tree with its components; references inside the tree point at the copy.</summary>
		internal static GameObject Clone(GameObject original, Vector3? position)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(original, map);
			copy.name = original.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			foreach (var c in map.Values.OfType<Component>().Where(x => !(x is Transform))) Remap(c, map);
			if (!building) Refresh(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, self = src.self };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			foreach (var c in src.components.Where(x => !(x is Transform)))
			{
				var k = c.Copy();
				k.go = go;
				go.components.Add(k);
				if (k is MonoBehaviour b) { b.awoken = b.live = b.started = false; behaviours.Add(b); }
				map[c] = k;
			}
			foreach (var child in src.transform.children.ToList())
				CloneTree(child.gameObject, map).transform.Attach(go.transform);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var to)) f.SetValue(c, to);
					else if (v is IList list && f.FieldType.IsGenericType)
					{
						var copy = (IList)Activator.CreateInstance(f.FieldType);
						foreach (var e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out var te) ? te : e);
						f.SetValue(c, copy);
					}
				}
		}
	}

	internal sealed class InvokeCall
	{
		public MonoBehaviour owner;
		public string method;
		public float due, rate;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Engine.Clone(GameObjectOf(original), null);
		/// <summary>
		/// The rotation argument is dropped and only the position is set, while Unity applies both.
		/// For either overload the result is the copied GameObject, even when a Component is
		/// passed, where Unity returns the matching component on the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(GameObjectOf(original), position);
		static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;
		public static void Destroy(Object obj) { if (obj) Engine.Destroy(obj); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			// A child object marks its whole root as kept across scene loads here, while Unity
			// keeps only root objects and logs a warning for others.
			if (go) go.Root.persistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, persistent, isAsset;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { go = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
		public bool activeSelf => self;
		public bool activeInHierarchy => !destroyed && self && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		/// <summary>
		/// Only an exact name is matched here, while Unity's Find also takes a path with '/'
		/// separators.
		/// </summary>
		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

		/// <summary>Calls the named method on every behaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			// Only methods that take one parameter are matched, and a message that no behaviour
			// has is silently skipped, while Unity by default logs an error when there is no
			// receiver.
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				if (Engine.Find(b.GetType(), methodName, 1) != null) Engine.Send(b, methodName, value);
		}

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public new string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentField;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentField;
			set
			{
				// The local position is kept, so the world position moves with the new parent,
				// while Unity's parent setter keeps the world position instead.
				Attach(value);
				if (go != null && !go.destroyed && value != null) Engine.Refresh(go);
			}
		}

		internal void Attach(Transform value)
		{
			parentField?.children.Remove(this);
			parentField = value;
			value?.children.Add(this);
		}

		public Vector3 position
		{
			// World position is the sum of local positions up the chain and ignores the parents'
			// rotation and scale, which Unity also applies.
			get => parentField == null ? localPosition : parentField.position + localPosition;
			set => localPosition = parentField == null ? value : value - parentField.position;
		}

		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		public bool enabled
		{
			get => enabledField;
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour && go != null) Engine.Refresh(go);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.Find(GetType(), methodName, 0);
			return Begin(m?.Invoke(this, null) as IEnumerator, methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (go == null || !go.activeInHierarchy)
			{
				Engine.Error(GetType().Name + ".StartCoroutine", new InvalidOperationException(
					"Coroutine couldn't be started because the game object '" + go?.name + "' is inactive!"));
				return null;
			}
			var c = new Coroutine { owner = this, methodName = methodName };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this) && c.methodName == methodName)) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (var c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this))) c.done = true;
		}

		public void Invoke(string methodName, float time) =>
			Engine.invokes.Add(new InvokeCall { owner = this, method = methodName, due = Time.time + time });

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new InvokeCall { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);

		public static void print(object message) => Engine.Log(message?.ToString());
	}

	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool done;
		object wait;
		float until;

		internal bool Ready()
		{
			switch (wait)
			{
				case WaitForSeconds _: return Time.time >= until;
				case AsyncOperation op: return op.isDone;
				case WWW w: return w.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}

		internal void Advance()
		{
			while (!done)
			{
				var top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Engine.Error(owner.GetType().Name + " coroutine", e); done = true; return; }
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
				wait = top.Current;
				if (wait is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	/// <summary>The device has no network here: every request ends at once with an error and a blank texture.</summary>
	public class WWW
	{
		public readonly string url;
		public WWW(string url) { this.url = url; Engine.Log("WWW " + url + ": no network"); }
		public bool isDone => true;
		public Texture2D texture => new Texture2D(8, 8);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// Numbers come from System.Random, so a given seed gives a different sequence than Unity's
		/// own generator.
		/// </summary>
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int i) => Math.Abs(i);
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
	public enum KeyCode { Escape = 27 }

	public static class Application
	{
		/// <summary>The game is built for Android; the stand-in reports that device.</summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static string persistentDataPath
		{
			get
			{
				var dir = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "messy-room");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadLevelAsync(name);
		public static void OpenURL(string url) => Engine.Log("OpenURL " + url);
	}

	/// <summary>Integer preferences kept in a file under persistentDataPath, so they last between starts.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only integers are kept, while Unity's class also stores floats and strings.
		/// </summary>
		internal static Dictionary<string, int> cache;
		static string cachePath;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, int> Values
		{
			get
			{
				var path = FilePath;
				if (cache != null && cachePath == path) return cache;
				cache = new Dictionary<string, int>();
				cachePath = path;
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						int eq = line.LastIndexOf('=');
						if (eq > 0) cache[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
					}
				return cache;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Each SetInt rewrites the whole file at once, while Unity writes its preferences to
			// disk only on Save or when the application quits.
			Save();
		}
		public static void Save() =>
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture)));
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
		/// <summary>
		/// Only the name escape is recognised, and any other name gives false, while Unity accepts
		/// every key name and throws ArgumentException for an unknown one.
		/// </summary>
		public static bool GetKeyDown(string key) => key == "escape" && GetKeyDown(KeyCode.Escape);
		/// <summary>
		/// A key given with Engine.PressKey is down and up on the same frame, while Unity reports
		/// the release on a later frame.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
		public static Vector3 mousePosition;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable fields, 640 by 1136 unless the host sets them, while Unity's
		/// values are read-only and come from the device.
		/// </summary>
		public static int width = 640;
		public static int height = 1136;
		public static int sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
		public static int antiAliasing;
		public static int shadowCascades;
		public static float shadowDistance;
		/// <summary>
		/// This is always 0 here, while Unity returns the current quality level.
		/// </summary>
		public static int GetQualityLevel() => 0;
	}

	public static class SystemInfo { public static string deviceModel => "Android stand-in"; }

	public enum AndroidActivityIndicatorStyle { Small = 2 }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() => Engine.Log("Handheld.StartActivityIndicator");
	}

	/// <summary>
	/// The Android bridge: no device here. The installed apps are the packages in installedPackages,
	/// empty unless a test adds one; a share is printed, not sent.
	/// </summary>
	public class AndroidJavaObject
	{
		public static readonly HashSet<string> installedPackages = new HashSet<string>();
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		/// <summary>
		/// No Java field is read; the result is a new bridge object named after the class and the
		/// field.
		/// </summary>
		public T GetStatic<T>(string field) where T : AndroidJavaObject => (T)new AndroidJavaObject(className + "." + field);

		public T CallStatic<T>(string method, params object[] args)
		{
			// No Java method runs. The result is true only for checkAppInstalled when its first
			// argument is in installedPackages, and false otherwise.
			object result = method == "checkAppInstalled" && args.Length > 0 && installedPackages.Contains(args[0] as string);
			Engine.Log("Android " + className + "." + method + "(" + string.Join(", ", args.Take(args.Length - 1)) + ") = " + result);
			return (T)result;
		}

		public void CallStatic(string method, params object[] args) =>
			Engine.Log("Android " + className + "." + method + "(" + string.Join(", ", args.Take(args.Length - 1)) + ")");
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => "(" + x + ", " + y + ")";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public float sqrMagnitude => x * x + y * y + z * z;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Quaternion
	{
		/// <summary>
		/// Only Euler angles are stored and nothing is computed from them, while Unity keeps a
		/// normalised x, y, z, w rotation. Identity here is all-zero angles.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public class Material : Object { public Color color = Color.white; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material materialField;
		public Material material { get => materialField ??= new Material(); set => materialField = value; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize;
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2 }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		/// <summary>
		/// A camera is picked by its object's active state and the MainCamera tag only, without its
		/// own enabled flag, which Unity also requires.
		/// </summary>
		public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>An orthographic camera: the screen's height spans twice orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// With the default 640 by 1136 screen and size 5, one pixel is 10/1136 world units,
			// and the screen centre (320, 568) maps to the camera's x and y. The camera's rotation
			// is ignored, and z is passed through unchanged, while Unity adds it to the camera's z
			// as a distance in front of it.
			float unit = 2f * orthographicSize / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = string.Empty; }
}
