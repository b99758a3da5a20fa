// Stand-in for Unity's runtime statics (not the engine): Time, Input, Screen, Application, PlayerPrefs, Resources,
// Debug, QualitySettings, attributes and enums. The host (StandIn.Host) sets what the device would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		static float s_Delta, s_Unscaled, s_SavedDelta;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float fixedTime { get; private set; }
		public static float deltaTime { get { return s_Delta; } }
		public static float unscaledDeltaTime { get { return s_Unscaled; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return Host.RealTime; } }
		static float s_LevelLoad;
		internal static void LevelLoaded() { s_LevelLoad = time; }
		internal static void BeginFrame(float unscaled)
		{
			frameCount++;
			s_Unscaled = unscaled;
			s_Delta = unscaled * timeScale;
			time += s_Delta;
			unscaledTime += unscaled;
		}
		internal static void BeginFixed() { s_SavedDelta = s_Delta; s_Delta = fixedDeltaTime; fixedTime += fixedDeltaTime; }
		internal static void EndFixed() { s_Delta = s_SavedDelta; }
		internal static void Reset()
		{
			time = unscaledTime = fixedTime = s_Delta = s_Unscaled = s_LevelLoad = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_FrameKeys = new HashSet<KeyCode>();
		static readonly bool[] s_Mouse = new bool[3], s_PrevMouse = new bool[3], s_FrameMouse = new bool[3];
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// The host presses or releases a mouse button or key; the press is seen from the next frame on.
		public static void SetMouseButton(int button, bool down) { s_Mouse[button] = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }

		public static bool GetMouseButton(int button) { return s_FrameMouse[button]; }
		public static bool GetMouseButtonDown(int button) { return s_FrameMouse[button] && !s_PrevMouse[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_FrameMouse[button] && s_PrevMouse[button]; }
		public static bool GetKey(KeyCode key) { return s_FrameKeys.Contains(key); }

		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++) { s_PrevMouse[i] = s_FrameMouse[i]; s_FrameMouse[i] = s_Mouse[i]; }
			s_FrameKeys.Clear(); s_FrameKeys.UnionWith(s_Keys);
		}
		internal static void Reset()
		{
			for (int i = 0; i < 3; i++) s_Mouse[i] = s_PrevMouse[i] = s_FrameMouse[i] = false;
			s_Keys.Clear(); s_FrameKeys.Clear();
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		internal static void Reset() { width = 720; height = 1280; orientation = ScreenOrientation.Portrait; sleepTimeout = SleepTimeout.SystemSetting; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Fixed at false, unlike Unity, which reports true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Fixed at true, whereas Unity reports false when the editor is not in play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isShowingSplashScreen { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		static string s_DataPath;
		public static string persistentDataPath
		{
			get
			{
				// A folder under the system temp path named after the process id, created on first
				// read, unlike Unity, which gives a fixed per-application folder on the device.
				if (s_DataPath == null) { s_DataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId); Directory.CreateDirectory(s_DataPath); }
				return s_DataPath;
			}
			set { s_DataPath = value; Directory.CreateDirectory(value); }
		}
		internal static void Reset() { platform = RuntimePlatform.Android; isShowingSplashScreen = false; targetFrameRate = -1; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Starts empty and nothing here reads the saved file back, unlike Unity, which restores
		/// stored preferences between runs.
		/// </summary>
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void Save()
		{
			// Writes one line per key to a text file as key, tab, type letter, tab, value, unlike
			// Unity, which uses each platform's own preference store.
			File.WriteAllLines(FilePath, s_Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\n", "\\n")));
		}
		internal static void Reset() { s_Values.Clear(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.Resources.TryGetValue(path, out Object o) ? o : null; }
		/// <summary>
		/// The returned operation is already complete, unlike Unity, where the unload runs
		/// asynchronously over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
		// Scene objects of the type, inactive ones too (the host keeps no loaded assets to add).
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Host.SceneObjects().SelectMany(g => g.m_Components.Prepend<Object>(g)).OfType<T>().ToArray(); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		/// <summary>
		/// Settable here, unlike Unity, where this flag is read-only.
		/// </summary>
		public static bool isDebugBuild { get; set; } = true;
		static void Write(LogType type, object message)
		{
			string line = (type == LogType.Log ? "" : type + ": ") + message;
			Host.Log.Add(line);
			if (Host.LogToConsole) Console.WriteLine(line);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// The Gizmos draw calls do nothing here, unlike Unity, which draws the shapes in the scene
		/// view.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Starts at 2 and changing it only stores the number, unlike Unity, which starts from the
		/// project's setting and applies that level's settings.
		/// </summary>
		static int s_Level = 2;
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = index; }
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		public RuntimeInitializeLoadType loadType { get; }
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
	public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public abstract class PropertyAttribute : Attribute { }
	public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			SerializedFields.FillDefaults(o);
			o.name = "";
			Messages.Invoke(o, "Awake", null);
			Messages.Invoke(o, "OnEnable", null);
			return o;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public string oldName { get; }
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
	}
}
