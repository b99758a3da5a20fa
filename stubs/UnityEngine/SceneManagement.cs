// Stand-in for Unity's SceneManager (not the engine): a single load destroys all but DontDestroyOnLoad objects,
// then runs the host's builder for that scene (StandIn.Host.RegisterScene).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal string m_Name;
		internal int m_Handle;
		public string name { get { return m_Name; } }
		public bool IsValid() { return m_Name != null; }
		public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
		public override bool Equals(object o) { return o is Scene s && s == this; }
		public override int GetHashCode() { return m_Handle; }
	}

	public static class SceneManager
	{
		static Scene s_Active;
		static int s_Handles;
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Queue = new List<(string, LoadSceneMode, AsyncOperation)>();
		static readonly List<string> s_BuildOrder = new List<string>();

		public static event Action<Scene, Scene> activeSceneChanged;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;

		public static Scene GetActiveScene() { return s_Active; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { s_Queue.Add((sceneName, mode, null)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			s_Queue.Add((sceneName, mode, op));
			return op;
		}

		// Loads queued scenes at the end of the frame, as the player does.
		internal static void EndOfFrame()
		{
			while (s_Queue.Count > 0)
			{
				var q = s_Queue[0];
				s_Queue.RemoveAt(0);
				Load(q.name, q.mode, q.op);
			}
		}

		internal static void Load(string name, LoadSceneMode mode, AsyncOperation op)
		{
			if (!Host.Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			if (!s_BuildOrder.Contains(name)) s_BuildOrder.Add(name);
			var scene = new Scene { m_Name = name, m_Handle = ++s_Handles };
			Scene old = s_Active;
			if (mode == LoadSceneMode.Single)
			{
				Host.UnloadScene();
				if (old.IsValid()) sceneUnloaded?.Invoke(old);
				s_Active = scene;
				Time.LevelLoaded();
			}
			Scene saved = s_Active;
			s_Active = scene;
			build?.Invoke();
			s_Active = saved;
			// Completes at once, inside the end-of-frame load, unlike Unity, where an async load's
			// progress advances over frames before it completes.
			op?.Complete();
			sceneLoaded?.Invoke(scene, mode);
			if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, scene);
		}

		internal static void Reset()
		{
			s_Active = default;
			s_Queue.Clear();
			s_BuildOrder.Clear();
		}
	}
}
