// Stand-in for the Unity player (not the engine): the host's side. A test or the example builds objects, feeds
// input, registers scenes and resources, and steps this player loop; Unity would do all of this itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	public static class Host
	{
		internal const int PhaseFixed = 0, PhaseUpdate = 1, PhaseEndOfFrame = 2;
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<(Object obj, float at)> s_Destroys = new List<(Object, float)>();
		static readonly List<Component> s_PendingStart = new List<Component>();
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		static float s_FixedAccumulator;

		public static bool BuildingAsset { get; private set; }
		// Seconds of game time per frame when Step is given none.
		public static float FrameTime = 1f / 60f;
		// The player's own clock (realtimeSinceStartup).
		public static float RealTime { get; internal set; }
		// Every exception thrown by game code during the loop; the loop goes on, as Unity's does.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool LogToConsole = true;
		public static readonly List<string> Log = new List<string>();

		// Builds a prefab or other asset: objects made inside are not in any scene and get no messages until cloned.
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			bool was = BuildingAsset;
			BuildingAsset = true;
			try
			{
				var go = new GameObject(name);
				build?.Invoke(go);
				return go;
			}
			finally { BuildingAsset = was; }
		}
		public static void AddResource(string path, Object asset) { Resources[path] = asset; }
		public static void RegisterScene(string name, Action build = null) { Scenes[name] = build; }

		// Runs [RuntimeInitializeOnLoadMethod] methods of the given assemblies, then loads the first scene if named.
		public static void Start(string firstScene, params Assembly[] assemblies)
		{
			var methods = assemblies.SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>())).Where(p => p.attribute != null).ToList();
			foreach (var p in methods) if (p.attribute.loadType == RuntimeInitializeLoadType.BeforeSceneLoad) p.method.Invoke(null, null);
			if (firstScene != null) SceneManager.Load(firstScene, LoadSceneMode.Single, null);
			foreach (var p in methods) if (p.attribute.loadType == RuntimeInitializeLoadType.AfterSceneLoad) p.method.Invoke(null, null);
		}

		// Forgets every object, scene, resource, pref and clock: a fresh player for the next test.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_Destroys.Clear();
			s_PendingStart.Clear();
			Scenes.Clear();
			Resources.Clear();
			Exceptions.Clear();
			Log.Clear();
			s_FixedAccumulator = 0;
			RealTime = 0;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
			SceneManager.Reset();
			Social.Reset();
			Random.InitState(0);
		}

		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToList(); }

		internal static void Created(GameObject go)
		{
			if (go.m_IsAsset) return;
			foreach (GameObject g in go.SelfAndDescendants(true))
			{
				g.m_Scene = SceneManager.GetActiveScene();
				if (!s_Objects.Contains(g)) s_Objects.Add(g);
			}
			if (go.activeInHierarchy) Activate(go);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.m_GameObject.activeInHierarchy) Wake(c);
		}

		static void Activate(GameObject go)
		{
			foreach (GameObject g in go.SelfAndDescendants(false).ToList())
				foreach (Component c in g.m_Components.ToList()) if (g.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.m_Destroyed) return;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				if (c is MonoBehaviour) Message(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.m_EnabledCalled && c.m_GameObject.activeInHierarchy && !c.m_Destroyed)
			{
				c.m_EnabledCalled = true;
				if (c is MonoBehaviour) Message(c, "OnEnable");
				if (!c.m_Started && !s_PendingStart.Contains(c)) s_PendingStart.Add(c);
			}
		}

		static void Sleep(Component c)
		{
			if (c.m_EnabledCalled)
			{
				c.m_EnabledCalled = false;
				if (c is MonoBehaviour) Message(c, "OnDisable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.m_IsAsset) return;
			if (active) { Activate(go); return; }
			foreach (GameObject g in go.SelfAndDescendants(true).ToList())
				foreach (Component c in g.m_Components.ToList())
				{
					Sleep(c);
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_GameObject == null || !b.m_GameObject.activeInHierarchy) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		static void Message(Component c, string name)
		{
			MethodInfo m = Messages.Find(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return;
			object r = Messages.Call(c, m, null);
			if (r is System.Collections.IEnumerator e && c is MonoBehaviour mb && c.m_GameObject.activeInHierarchy) mb.StartCoroutine(e);
		}

		internal static void Exception(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static void ScheduleDestroy(Object obj, float t) { s_Destroys.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToList()) Sleep(c);
				foreach (Component c in go.m_Components.ToList()) DestroyNow(c);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				go.m_Destroyed = true;
				s_Objects.Remove(go);
			}
			else if (obj is Component c)
			{
				Sleep(c);
				if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
				if (c.m_Awoken && c is MonoBehaviour) Message(c, "OnDestroy");
				c.m_Destroyed = true;
				s_PendingStart.Remove(c);
				if (!(c is Transform)) c.m_GameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
			}
			else obj.m_Destroyed = true;
		}

		// Destroys every scene object not marked DontDestroyOnLoad (a single scene load).
		internal static void UnloadScene()
		{
			foreach (GameObject go in s_Objects.ToList())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
		}

		static IEnumerable<Behaviour> Live()
		{
			foreach (GameObject go in s_Objects.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToList())
						if (c is Behaviour b && b.enabled && c.m_Started && !c.m_Destroyed && go.activeInHierarchy) yield return b;
		}

		static void RunStarts()
		{
			while (s_PendingStart.Count > 0)
			{
				Component c = s_PendingStart[0];
				s_PendingStart.RemoveAt(0);
				if (c.m_Destroyed || c.m_Started || !(c is Behaviour b) || !b.isActiveAndEnabled) continue;
				c.m_Started = true;
				if (c is MonoBehaviour) Message(c, "Start");
			}
		}

		static void RunCoroutines(int phase)
		{
			foreach (GameObject go in s_Objects.ToList())
				foreach (Component comp in go.m_Components.ToList())
					if (comp is MonoBehaviour mb)
						foreach (Coroutine c in mb.m_Coroutines.ToList())
							if (!c.m_Done && Coroutines.Ready(c, phase)) Coroutines.Advance(c);
		}

		static void RunInvokes()
		{
			foreach (GameObject go in s_Objects.ToList())
				foreach (Component comp in go.m_Components.ToList())
					if (comp is MonoBehaviour mb && !mb.m_Destroyed)
						foreach (Invocation i in mb.m_Invokes.ToList())
						{
							if (Time.time < i.At || !mb.m_Invokes.Contains(i)) continue;
							if (i.Rate < 0) mb.m_Invokes.Remove(i); else i.At += Mathf.Max(i.Rate, 0.0001f);
							if (go.activeInHierarchy) Messages.Invoke(mb, i.Method, null);
						}
		}

		// Steps one frame of the player loop.
		public static void Step() { Step(FrameTime); }
		public static void Step(float unscaledDelta)
		{
			RealTime += unscaledDelta;
			Input.BeginFrame();
			Time.BeginFrame(unscaledDelta);
			s_FixedAccumulator += unscaledDelta * Time.timeScale;
			RunStarts();
			while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.BeginFixed();
				foreach (Behaviour b in Live()) Message(b, "FixedUpdate");
				RunCoroutines(PhaseFixed);
				Time.EndFixed();
			}
			RunStarts();
			foreach (Behaviour b in Live()) Message(b, "Update");
			RunCoroutines(PhaseUpdate);
			RunInvokes();
			RunStarts();
			foreach (Behaviour b in Live()) Message(b, "LateUpdate");
			RunCoroutines(PhaseEndOfFrame);
			foreach (var d in s_Destroys.ToList())
				if (d.at <= Time.time + 1e-5f) { s_Destroys.Remove(d); DestroyNow(d.obj); }
			SceneManager.EndOfFrame();
		}

		// Steps frames until the given seconds of unscaled time have passed.
		public static void Run(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / FrameTime - 1e-4f);
			for (int i = 0; i < frames; i++) Step();
		}

		// Steps frames until the condition holds or the seconds run out; returns whether it held.
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}

		// Engine events the host delivers: each goes to every script on the object that has the message.
		public static void Send(GameObject target, string message, object arg = null)
		{
			foreach (Component c in target.m_Components.ToList())
				if (c is MonoBehaviour mb && mb.enabled && target.activeInHierarchy) Messages.Invoke(c, message, arg);
		}
		public static void Send(Component target, string message, object arg = null) { Send(target.gameObject, message, arg); }

		// Sends OnApplicationPause to every script, as the player does when the app goes to the background or back.
		public static void Pause(bool paused)
		{
			foreach (GameObject go in s_Objects.ToList()) Send(go, "OnApplicationPause", paused);
		}
	}
}
