// Stand-in for the Unity engine (UnityEngine): the part of the player that runs a game. It loads
// scene 0 from the builder that the host registers, wakes the scripts, runs the frames, keeps the
// one log and prints what is on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Frames last this long in unscaled seconds.
		/// </summary>
		public const float FrameTime = 1f / 60;

		public static TextWriter Output = Console.Out;
		public static readonly List<string> Log = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(GameObject target, double at)> doomed = new List<(GameObject, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Routine> repeats = new List<Routine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static Action sceneBuilder;
		static bool building, loadPending;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public double at;
			public float rate;
			public int frame;
		}

		public static void Write(string line)
		{
			Log.Add(line);
			Output?.WriteLine(line);
		}

		/// <summary>
		/// Starts the game afresh: PlayerPrefs from prefsFile, the streaming-assets folder, then
		/// scene 0 from buildScene, which Application.LoadLevel(0) runs again.
		/// </summary>
		public static void Start(Action buildScene, string prefsFile, string streamingAssets)
		{
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			repeats.Clear();
			Log.Clear();
			loadPending = false;
			Time.Reset();
			ETCInput.Clear();
			EasyTouch.Clear();
			GooglePlayConnection.Clear();
			GooglePlayManager.Clear();
			GameCenterManager.Clear();
			Physics2D.Clear();
			PlayerPrefs.Open(prefsFile);
			Directory.CreateDirectory(streamingAssets);
			Application.streamingAssetsPath = streamingAssets;
			sceneBuilder = buildScene;
			LoadScene();
		}

		/// <summary>
		/// The program ends: every object is destroyed and its OnDestroy runs.
		/// </summary>
		public static void Quit()
		{
			foreach (GameObject go in Roots().ToList())
				Kill(go);
		}

		/// <summary>
		/// Takes an object and its children out of the scene: a prefab, which only Instantiate uses.
		/// </summary>
		public static void Prefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>
		/// One frame: Start, FixedUpdate and physics, Update, coroutines, invokes, animation
		/// events, then destroys and a pending level load.
		/// </summary>
		public static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour b in Scripts())
				StartOnce(b);
			if (Time.deltaTime > 0)
			{
				foreach (MonoBehaviour b in Scripts())
					if (Live(b))
						Call(b, "FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			foreach (MonoBehaviour b in Scripts())
			{
				if (!Live(b))
					continue;
				StartOnce(b);
				Call(b, "Update");
			}
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.Gone || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.frame < Time.frameCount && Time.now >= r.at - 1e-6 && !Step(r))
					routines.Remove(r);
			}
			foreach (Routine r in repeats.ToList())
			{
				if (r.owner.Gone)
					repeats.Remove(r);
				else if (r.owner.gameObject.activeInHierarchy && Time.now >= r.at - 1e-6)
				{
					r.at += r.rate;
					Call(r.owner, r.method);
				}
			}
			foreach (Animator a in Active().SelectMany(g => g.components.OfType<Animator>()).ToList())
				if (a.enabled)
					a.Advance(Time.deltaTime);
			foreach (var d in doomed.ToList())
			{
				if (d.at > Time.now + 1e-6)
					continue;
				doomed.Remove(d);
				Kill(d.target);
			}
			if (loadPending)
			{
				loadPending = false;
				foreach (GameObject go in Roots().Where(g => !g.keep).ToList())
					Kill(go);
				LoadScene();
			}
		}

		/// <summary>
		/// Every active object with what it shows, indented under its parent; objects in the
		/// world with their position.
		/// </summary>
		public static string Show()
		{
			StringBuilder screen = new StringBuilder();
			foreach (GameObject go in Roots().Where(g => g.active))
				Print(go, 0, screen);
			return screen.ToString();
		}

		static void Print(GameObject go, int depth, StringBuilder screen)
		{
			screen.Append(' ', depth * 2).Append(go.name);
			foreach (Component c in go.components)
				screen.Append(c.Describe());
			screen.AppendLine();
			foreach (Transform child in go.transform.children.Where(c => c.gameObject.active))
				Print(child.gameObject, depth + 1, screen);
		}

		internal static IEnumerable<GameObject> Active() => objects.Where(g => !g.destroyed && g.activeInHierarchy);

		static IEnumerable<GameObject> Roots() => objects.Where(g => g.transform.parent is null);

		static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();

		static bool Live(MonoBehaviour b) => b.enabled && !b.Gone && b.gameObject.activeInHierarchy;

		static void StartOnce(MonoBehaviour b)
		{
			if (b.started || !Live(b))
				return;
			b.started = true;
			Call(b, "Start");
		}

		static void LoadScene()
		{
			building = true;
			try
			{
				sceneBuilder();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in Roots().ToList())
				Wake(go);
		}

		internal static void LoadLevel(int index) => loadPending = true;

		/// <summary>
		/// Awake for each script of an object that has become active, and of its active children.
		/// </summary>
		internal static void Wake(GameObject go)
		{
			if (building || go.prefab || go.destroyed || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (b.awoken)
					continue;
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (Transform child in go.transform.children.ToList())
				Wake(child.gameObject);
		}

		/// <summary>
		/// OnDisable for each enabled script of an active object that is being deactivated, and of
		/// its active children.
		/// </summary>
		internal static void Disable(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToList())
				Call(b, "OnDisable");
			foreach (Transform child in go.transform.children.ToList())
				Disable(child.gameObject);
		}

		/// <summary>
		/// Calls a script's message method by name, private ones too, as Unity does; an exception
		/// is logged and the game goes on.
		/// </summary>
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			var key = (b.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method != null)
				Guard(() => method.Invoke(b, args));
		}

		/// <summary>
		/// Calls the method on every script of the object, as SendMessage and animation events do.
		/// </summary>
		internal static void Send(GameObject go, string name, params object[] args)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
				Call(b, name, args);
		}

		internal static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Write(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r))
				routines.Add(r);
		}

		/// <summary>
		/// Runs a coroutine to its next yield; false once it has ended.
		/// </summary>
		static bool Step(Routine r)
		{
			bool more = false;
			Guard(() => more = r.body.MoveNext());
			r.frame = Time.frameCount;
			r.at = Time.now + (more && r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			return more;
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
		{
			repeats.Add(new Routine { owner = owner, method = method, at = Time.now + time, rate = rate });
		}

		internal static void Destroy(Object obj, float t)
		{
			doomed.Add((obj as GameObject ?? ((Component)obj).gameObject, Time.now + t));
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
				Call(b, "OnDestroy");
			foreach (Transform child in go.transform.children.ToList())
				Kill(child.gameObject);
			go.destroyed = true;
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
		}

		/// <summary>
		/// Instantiate: copies the whole hierarchy with its components' field values, and points
		/// references inside the copy at the copy.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, null, map);
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value is Object o && map.TryGetValue(o, out Object mapped))
							f.SetValue(c, mapped);
						else if (value is Object[] array && array.Any(e => e is not null && map.ContainsKey(e)))
						{
							Object[] remapped = (Object[])array.Clone();
							for (int i = 0; i < remapped.Length; i++)
								if (remapped[i] is not null && map.TryGetValue(remapped[i], out mapped))
									remapped[i] = mapped;
							f.SetValue(c, remapped);
						}
					}
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			Wake(copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.SetParent(parent, false);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)c.Copy();
				copy.gameObject = go;
				if (copy is MonoBehaviour b)
					b.awoken = b.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform, map);
			return go;
		}
	}
}
