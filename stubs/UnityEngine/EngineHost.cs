// Stands in for the Unity engine: the player loop and scene registry that the start (UnityPlayer) and tests drive.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		private class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float rate;
			public bool cancelled;
		}

		private static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		private static readonly List<Component> s_Ticking = new List<Component>();
		private static readonly List<Invocation> s_Invokes = new List<Invocation>();
		private static readonly List<Object> s_DestroyQueue = new List<Object>();
		private static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		private static string s_PendingLevel;
		private static AsyncOperation s_PendingLevelOp;

		/// <summary>Builds the named scene's root objects when a level loads (set by the start or tests).</summary>
		public static Action<string> SceneBuilder;

		/// <summary>Folder that Resources.Load reads.</summary>
		public static string ResourcesPath = "Resources";

		/// <summary>What Application.dataPath returns.</summary>
		public static string DataPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

		/// <summary>What Application.persistentDataPath returns.</summary>
		public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UnityPlayerData");

		/// <summary>The next OnGUI pass: a GUI/GUILayout button with this text returns true once.</summary>
		public static void PressGuiButton(string text) { GUI.s_PressedButton = text; }

		/// <summary>The next OnGUI pass: the IMGUI text field of that number (from 1, in drawing order) holds this text.</summary>
		public static void TypeGuiField(int number, string text) { GUI.s_TypedField = number; GUI.s_Typed = text; }

		/// <summary>The texts the last OnGUI pass drew (IMGUI windows, buttons, labels).</summary>
		public static List<string> GuiShown { get { return GUI.s_Shown; } }

		public static void SetMousePosition(Vector3 p) { Input.s_MousePosition = p; }

		public static void SetMouseButton(int button, bool down) { Input.SetButton(button, down); }

		/// <summary>Gives a tree the host built the blank placeholders a prefab description gets (see Resources).</summary>
		public static void FillPlaceholders(GameObject root)
		{
			List<Component> all = new List<Component>();
			foreach (Transform t in root.m_Transform.SelfAndDescendants()) all.AddRange(t.m_GameObject.m_Components);
			foreach (Component c in all) PrefabLoader.AddPlaceholders(c);
		}

		public static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null) roots.Add(go);
			return roots;
		}

		/// <summary>One frame of the player loop.</summary>
		public static void RunFrame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			RunStarts();
			while (Time.StepFixed())
			{
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
					if (Runs(mb)) Messages.Lifecycle(mb, "FixedUpdate");
				Physics.StepTriggers();
			}
			Time.EndFixed();
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (Runs(mb)) Messages.Lifecycle(mb, "Update");
			TickEngineComponents();
			RunInvokes();
			Coroutines.Poll();
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (Runs(mb)) Messages.Lifecycle(mb, "LateUpdate");
			GUI.BeginPass();
			// Each behaviour gets one OnGUI call per frame here, while Unity calls OnGUI several
			// times per frame, once for each GUI event such as layout and repaint.
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (Runs(mb)) Messages.Lifecycle(mb, "OnGUI");
			GUI.EndPass();
			EndOfFrame();
		}

		/// <summary>Destroys everything and clears the stand-in's state.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Roots()) DestroyNow(go);
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Ticking.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_DelayedDestroy.Clear();
			s_PendingLevel = null;
			s_PendingLevelOp = null;
			Coroutines.Clear();
			Time.Reset();
			Input.Reset();
			Physics.s_Touching.Clear();
			GUI.s_PressedButton = null;
			GUI.s_TypedField = 0;
			Resources.ClearCache();
			PlayerPrefs.Reload();
			Application.ResetLevel();
		}

		private static bool Runs(MonoBehaviour mb)
		{
			return mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
		}

		// Engine components that move on their own (Animation, NavMeshAgent...).
		private static void TickEngineComponents()
		{
			s_Ticking.RemoveAll(c => c.m_Destroyed);
			foreach (Component c in s_Ticking.ToArray())
			{
				if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) continue;
				Behaviour b = c as Behaviour;
				if ((object)b != null && !b.m_Enabled) continue;
				((IEngineTick)c).Tick();
			}
		}

		private static void RunStarts()
		{
			// objects made by a Start get theirs in the same frame (bounded, so a chain of spawns can't hang the frame)
			bool any = true;
			for (int round = 0; any && round < 32; round++)
			{
				any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !mb.m_Awoken || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy) continue;
					mb.m_Started = true;
					any = true;
					Messages.Lifecycle(mb, "Start");
				}
			}
		}

		private static void EndOfFrame()
		{
			for (int i = 0; i < s_DelayedDestroy.Count; i++)
			{
				if (s_DelayedDestroy[i].Value <= Time.time)
				{
					s_DestroyQueue.Add(s_DelayedDestroy[i].Key);
					s_DelayedDestroy.RemoveAt(i--);
				}
			}
			while (s_DestroyQueue.Count > 0)
			{
				Object o = s_DestroyQueue[0];
				s_DestroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			if (s_PendingLevel != null)
			{
				// an async load held by allowSceneActivation = false waits at 90%, as Unity's does
				if (s_PendingLevelOp != null && !s_PendingLevelOp.allowSceneActivation) s_PendingLevelOp.m_Progress = 0.9f;
				else LoadPendingLevel();
			}
		}

		internal static void RequestLevel(string name, AsyncOperation op)
		{
			s_PendingLevel = name;
			s_PendingLevelOp = op;
		}

		internal static bool LevelPending { get { return s_PendingLevel != null; } }

		private static void LoadPendingLevel()
		{
			string name = s_PendingLevel;
			AsyncOperation op = s_PendingLevelOp;
			s_PendingLevel = null;
			s_PendingLevelOp = null;
			foreach (GameObject root in Roots())
				if (!root.m_DontDestroyOnLoad) DestroyNow(root);
			Application.SetLoadedLevel(name);
			if (SceneBuilder != null) SceneBuilder(name);
			if (op != null) op.m_IsDone = true;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
					Messages.Lifecycle(mb, "OnLevelWasLoaded", Application.loadedLevel);
		}

		// ---- object registry ----

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed) yield return go;
		}

		// A script or engine type by full or short name; a component type wins over other types of that name.
		internal static Type FindType(string name)
		{
			Type found;
			if (s_Types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic) continue;
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || (t.FullName != name && t.Name != name)) continue;
					if (found == null || (!typeof(Component).IsAssignableFrom(found) && typeof(Component).IsAssignableFrom(t))) found = t;
				}
			}
			if (found != null) s_Types[name] = found;
			return found;
		}

		internal static GameObject FindGameObject(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool anchored = name[0] == '/';
			string path = anchored ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in LiveObjects())
			{
				if (go.m_IsAsset || go.name != first) continue;
				if (anchored && (object)go.m_Transform.m_Parent != null) continue;
				GameObject target = go;
				if (slash >= 0)
				{
					Transform t = go.m_Transform.Find(path.Substring(slash + 1));
					if ((object)t == null) continue;
					target = t.m_GameObject;
				}
				if (target.activeInHierarchy) return target;
			}
			return null;
		}

		internal static List<Object> FindSceneObjects(Type type, bool firstOnly)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				else
					foreach (Component c in go.m_Components)
						if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
				if (firstOnly && found.Count > 0) break;
			}
			return found;
		}

		// ---- components and activation ----

		internal static Component CreateComponent(Type type)
		{
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent: can't add component of type " + type);
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && go.FindComponent(t) == null && !t.IsAbstract) AddComponent(go, t);
			Component c = CreateComponent(type);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is IEngineTick && !go.m_IsAsset) s_Ticking.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && !go.m_IsAsset)
			{
				s_Behaviours.Add(mb);
				if (go.activeInHierarchy) Activate(mb);
			}
			return c;
		}

		// Puts a tree that was built as an asset into the scene (Instantiate).
		internal static void Promote(GameObject root)
		{
			foreach (Transform t in root.m_Transform.SelfAndDescendants())
			{
				GameObject go = t.m_GameObject;
				go.m_IsAsset = false;
				go.m_ActiveCached = false;
				s_Objects.Add(go);
				foreach (Component c in go.m_Components)
				{
					if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
					if (c is IEngineTick) s_Ticking.Add(c);
				}
			}
			RefreshActive(root);
		}

		private static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.Lifecycle(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
				Messages.Lifecycle(mb, "OnEnable");
		}

		// Sends Awake/OnEnable or OnDisable where activeInHierarchy changed below go.
		internal static void RefreshActive(GameObject go)
		{
			if ((object)go == null || go.m_IsAsset || go.m_Destroyed) return;
			foreach (Transform t in go.m_Transform.SelfAndDescendants())
			{
				GameObject g = t.m_GameObject;
				bool now = g.activeInHierarchy;
				if (now == g.m_ActiveCached) continue;
				g.m_ActiveCached = now;
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed) continue;
					if (now) Activate(mb);
					else
					{
						if (mb.m_Awoken && mb.m_Enabled) Messages.Lifecycle(mb, "OnDisable");
						Coroutines.StopAll(mb);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			// an agent switched on again starts without the stop it had before
			if (b.m_Enabled && b is NavMeshAgent) ((NavMeshAgent)b).Resume();
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb == null || mb.m_Destroyed || (object)mb.m_GameObject == null || mb.m_GameObject.m_IsAsset || !mb.m_GameObject.activeInHierarchy) return;
			if (!mb.m_Awoken) return;
			Messages.Lifecycle(mb, mb.m_Enabled ? "OnEnable" : "OnDisable");
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (t > 0f) s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!obj.m_DestroyQueued) s_DestroyQueue.Add(obj);
			obj.m_DestroyQueued = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				Transform parent = go.m_Transform.m_Parent;
				List<Transform> tree = new List<Transform>(go.m_Transform.SelfAndDescendants());
				foreach (Transform t in tree)
					foreach (Component c in t.m_GameObject.m_Components.ToArray())
						if (c is MonoBehaviour) Retire((MonoBehaviour)c, t.m_GameObject.m_ActiveCached);
				if ((object)parent != null) parent.m_Children.Remove(go.m_Transform);
				foreach (Transform t in tree)
				{
					foreach (Component c in t.m_GameObject.m_Components) c.m_Destroyed = true;
					t.m_GameObject.m_Destroyed = true;
				}
				s_Objects.RemoveAll(g => g.m_Destroyed);
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if ((object)mb != null)
				{
					Retire(mb, (object)mb.m_GameObject != null && mb.m_GameObject.m_ActiveCached);
					s_Behaviours.Remove(mb);
				}
				if ((object)comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
				comp.m_Destroyed = true;
				return;
			}
			obj.m_Destroyed = true;
		}

		private static void Retire(MonoBehaviour mb, bool wasActive)
		{
			if (mb.m_Destroyed) return;
			if (wasActive && mb.m_Awoken && mb.m_Enabled) Messages.Lifecycle(mb, "OnDisable");
			if (mb.m_Awoken) Messages.Lifecycle(mb, "OnDestroy");
			Coroutines.StopAll(mb);
			CancelInvoke(mb, null);
			mb.m_Destroyed = true;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			Invocation inv = new Invocation();
			inv.owner = owner;
			inv.method = method;
			inv.time = Time.time + time;
			inv.rate = rate;
			s_Invokes.Add(inv);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (Invocation inv in s_Invokes)
				if ((object)inv.owner == owner && (method == null || inv.method == method)) inv.cancelled = true;
			s_Invokes.RemoveAll(i => i.cancelled);
		}

		private static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (inv.cancelled) continue;
				if (inv.owner.m_Destroyed) { inv.cancelled = true; continue; }
				if (Time.time < inv.time) continue;
				if (inv.rate < 0f) inv.cancelled = true;
				else inv.time = inv.rate > 0f ? Mathf.Max(inv.time + inv.rate, Time.time - Time.deltaTime + inv.rate) : Time.time + Time.deltaTime;
				Messages.Invoke(inv.owner, inv.method, null, true);
			}
			s_Invokes.RemoveAll(i => i.cancelled);
		}
	}
}
