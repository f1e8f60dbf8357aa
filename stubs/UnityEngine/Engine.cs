// Stands in for Unity (UnityEngine): the player loop, coroutines, scenes, time, input, saved
// preferences, the log, gizmos and resources, with only the members that the game's scripts call.
// Engine, SceneManager.SetBuildScenes and Input.PressKey/ReleaseKey are the stand-in's own: with
// them the example and the tests play the part of the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// One frame as Unity runs it: Start where not yet run, Update, the coroutines, LateUpdate;
		/// a scene whose activation was allowed is switched to at the end.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Running())
			{
				if (!behaviour.live || behaviour.started)
				{
					continue;
				}
				behaviour.started = true;
				if (behaviour.Send("Start") is IEnumerator routine)
				{
					Step(new Coroutine { owner = behaviour, stack = new Stack<IEnumerator>(new[] { routine }) });
				}
			}
			Send("Update");
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				coroutines.Remove(coroutine);
				Step(coroutine);
			}
			Send("LateUpdate");
			Input.pressed.Clear();
			SceneManager.ActivatePending();
		}

		public static void DrawGizmos()
		{
			Send("OnDrawGizmos");
		}

		/// <summary>
		/// Destroys every object, kept ones too, and starts time, input and scenes afresh.
		/// </summary>
		public static void Reset()
		{
			objects.Where(g => g.transform.parent == null).ToList().ForEach(Destroy);
			coroutines.Clear();
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.held.Clear();
			Input.pressed.Clear();
			SceneManager.SetBuildScenes();
		}

		internal static void Refresh(GameObject root)
		{
			foreach (Transform t in root.transform.Subtree(true).ToList())
			{
				t.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Refresh());
			}
		}

		internal static void Destroy(GameObject target)
		{
			if (!target)
			{
				return;
			}
			target.transform.children.ToList().ForEach(c => Destroy(c.gameObject));
			foreach (Component component in target.components)
			{
				if (component is MonoBehaviour behaviour && behaviour.live)
				{
					behaviour.live = false;
					behaviour.Send("OnDisable");
				}
				component.destroyed = true;
			}
			target.destroyed = true;
			target.transform.parent?.children.Remove(target.transform);
			objects.Remove(target);
		}

		private static List<MonoBehaviour> Running()
		{
			return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.live && b.enabled).ToList();
		}

		private static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in Running())
			{
				if (behaviour.live)
				{
					behaviour.Send(message);
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield: a nested IEnumerator runs at once, null waits a frame
		/// and WaitForSeconds waits in scaled time; a destroyed owner stops it.
		/// </summary>
		private static void Step(Coroutine coroutine)
		{
			if (!coroutine.owner)
			{
				return;
			}
			if (Time.frameCount < coroutine.nextFrame || Time.time < coroutine.resumeAt)
			{
				coroutines.Add(coroutine);
				return;
			}
			while (coroutine.stack.Count > 0)
			{
				IEnumerator top = coroutine.stack.Peek();
				if (!top.MoveNext())
				{
					coroutine.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					coroutine.stack.Push(nested);
					continue;
				}
				coroutine.nextFrame = Time.frameCount + 1;
				coroutine.resumeAt = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
				coroutines.Add(coroutine);
				return;
			}
		}

		private class Coroutine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack;
			public int nextFrame;
			public float resumeAt;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		internal string sceneName;

		public bool allowSceneActivation { get; set; }
	}

	public static class Time
	{
		internal static int frameCount;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		C,
		V
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		/// <summary>
		/// The key is down for the next frame and held until released.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			held.Add(key);
			pressed.Add(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			held.Remove(key);
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			values.TryGetValue(key, out int value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Console.WriteLine(format, args);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			Console.WriteLine("DrawLine {0} {1} {2}", start, end, color);
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius)
		{
			Console.WriteLine("DrawSphere {0} {1} {2}", center, radius, color);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Reads path.asset under src/Assets/Resources, found from where the program runs, and makes
		/// an instance of the script that it names by the guid in that script's .meta file.
		/// </summary>
		public static Object Load(string path)
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string src = Path.Combine(dir.FullName, "src");
				string asset = Path.Combine(src, "Assets", "Resources", path + ".asset");
				if (!Directory.Exists(src))
				{
					continue;
				}
				if (!File.Exists(asset))
				{
					return null;
				}
				string text = File.ReadAllText(asset);
				string guid = Regex.Match(text, @"m_Script:.*guid: (\w+)").Groups[1].Value;
				string meta = Directory.EnumerateFiles(src, "*.cs.meta", SearchOption.AllDirectories)
					.First(f => File.ReadAllText(f).Contains("guid: " + guid));
				string className = Path.GetFileName(meta).Replace(".cs.meta", "");
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
				Object loaded = (Object)Activator.CreateInstance(type);
				loaded.name = Regex.Match(text, @"m_Name: (\S+)").Groups[1].Value;
				return loaded;
			}
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }

		public int buildIndex { get; internal set; }
	}

	public enum LoadSceneMode
	{
		Single
	}

	public static class SceneManager
	{
		private static List<(string name, Action build)> scenes = new List<(string, Action)>();
		private static Scene active = new Scene { name = "", buildIndex = -1 };
		private static AsyncOperation pending;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCountInBuildSettings
		{
			get { return scenes.Count; }
		}

		/// <summary>
		/// The build's scenes in order, each a name and the code that fills it.
		/// </summary>
		public static void SetBuildScenes(params (string name, Action build)[] buildScenes)
		{
			scenes = buildScenes.ToList();
			active = new Scene { name = "", buildIndex = -1 };
			pending = null;
		}

		public static Scene GetActiveScene()
		{
			return active;
		}

		/// <summary>
		/// Destroys the old scene's objects but those kept by DontDestroyOnLoad, fills the new one,
		/// then raises sceneLoaded.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(Engine.Destroy);
			active = new Scene { name = scenes[sceneBuildIndex].name, buildIndex = sceneBuildIndex };
			scenes[sceneBuildIndex].build();
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(scenes.FindIndex(s => s.name == sceneName));
		}

		/// <summary>
		/// The scene is switched to at the end of the first frame in which allowSceneActivation is
		/// true.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			pending = new AsyncOperation { sceneName = sceneName, allowSceneActivation = true };
			return pending;
		}

		internal static void ActivatePending()
		{
			if (pending != null && pending.allowSceneActivation)
			{
				string sceneName = pending.sceneName;
				pending = null;
				LoadScene(sceneName);
			}
		}
	}
}
