// Stands in for the Unity engine: frames, coroutines, scenes, input, physics queries and saved settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// What the player drives: the scene's objects, the scene builders by name, and the frames.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static List<Routine> routines = new List<Routine>();
		internal static int frameCount;

		public static void Frame() {
			frameCount++;
			Time.time += Time.deltaTime;
			foreach (GameObject gameObject in objects.ToArray())
				foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
					if (objects.Contains(gameObject) && gameObject.activeInHierarchy && script.enabled) {
						if (!script.started) {
							script.started = true;
							script.Send("Start");
						}
						script.Send("Update");
					}
			foreach (Routine routine in routines.ToArray())
				if (routines.Contains(routine) && routine.Ready())
					routine.Step();
			Input.mouseDown = Input.mouseUp = false;
			Input.keyDown = KeyCode.None;
		}

		internal static void StartCoroutine(IEnumerator steps) {
			Routine routine = new Routine { steps = steps };
			routines.Add(routine);
			routine.Step();
		}
	}

	class Routine {
		internal IEnumerator steps;
		int frame;

		// null waits for the next frame.
		internal bool Ready() => steps.Current is YieldInstruction wait ? wait.Done() : Engine.frameCount > frame;

		internal void Step() {
			if (steps.MoveNext())
				frame = Engine.frameCount;
			else
				Engine.routines.Remove(this);
		}
	}

	public class YieldInstruction {
		internal virtual bool Done() => true;
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		float end;
		public WaitForSeconds(float seconds) { end = Time.time + seconds; }
		internal override bool Done() => Time.time >= end;
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone;
		/// <summary>
		/// Fixed at 0.9 here, whereas Unity's progress rises as the scene loads.
		/// </summary>
		public float progress = 0.9f;
		internal override bool Done() => isDone;
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// Fixed at one sixtieth of a second, whereas Unity's value follows each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime = 1f / 60;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static Vector3 mousePosition;
		// Set by the player for one frame.
		public static bool mouseDown, mouseUp;
		public static KeyCode keyDown;

		/// <summary>
		/// Only button 0 is ever reported here, whereas Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public static class Application {
		public static string loadedLevelName;
		public static string persistentDataPath = AppContext.BaseDirectory;
		public static bool isEditor => false;

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

		public static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation operation = new AsyncOperation();
			Engine.StartCoroutine(Load(name, operation));
			return operation;
		}

		static IEnumerator Load(string name, AsyncOperation operation) {
			yield return null;
			SceneManagement.SceneManager.LoadScene(name);
			operation.isDone = true;
		}

		/// <summary>
		/// Prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("open " + url); }

		public static void Quit() {
			PlayerPrefs.Save();
			Debug.Log("quit");
			Engine.quit = true;
		}
	}

	// Ints kept in PlayerPrefs.txt, one "key value" a line.
	public static class PlayerPrefs {
		static Dictionary<string, int> prefs;
		static string path => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, int> Prefs() {
			if (prefs == null) {
				prefs = new Dictionary<string, int>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path)) {
						int space = line.LastIndexOf(' ');
						prefs[line.Substring(0, space)] = int.Parse(line.Substring(space + 1));
					}
			}
			return prefs;
		}

		public static int GetInt(string key) => Prefs().TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) { Prefs()[key] = value; }
		public static bool HasKey(string key) => Prefs().ContainsKey(key);
		public static void DeleteAll() { Prefs().Clear(); }
		public static void Save() { File.WriteAllLines(path, Prefs().Select(pref => pref.Key + " " + pref.Value)); }
	}

	public struct Ray2D {
		public Vector2 origin, direction;
		public Ray2D(Vector2 origin, Vector2 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// The nearest active, enabled box that the segment crosses.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
			RaycastHit2D hit = new RaycastHit2D();
			// Only BoxCollider2D boxes can be hit here, without rotation or scale, whereas Unity
			// tests every 2D collider shape with its transform.
			foreach (GameObject gameObject in Engine.objects)
				foreach (BoxCollider2D box in gameObject.GetComponents<BoxCollider2D>()) {
					float enter = 0, exit = distance;
					Vector3 center = gameObject.transform.position;
					Slab(origin.x, direction.x, center.x, box.size.x / 2, ref enter, ref exit);
					Slab(origin.y, direction.y, center.y, box.size.y / 2, ref enter, ref exit);
					if (gameObject.activeInHierarchy && box.enabled && enter <= exit) {
						hit.collider = box;
						distance = enter;
					}
				}
			return hit;
		}

		static void Slab(float origin, float direction, float center, float half, ref float enter, ref float exit) {
			float a = (center - half - origin) / direction, b = (center + half - origin) / direction;
			enter = Math.Max(enter, Math.Min(a, b));
			exit = Math.Min(exit, Math.Max(a, b));
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// Destroys the current scene's objects and coroutines, then builds the named scene.
		public static void LoadScene(string sceneName) {
			// Loading finishes inside this call, whereas Unity's LoadScene completes in the next
			// frame.
			foreach (GameObject gameObject in Engine.objects.ToArray())
				Object.Destroy(gameObject);
			Engine.routines.Clear();
			Application.loadedLevelName = sceneName;
			Debug.Log("scene " + sceneName);
			Engine.scenes[sceneName]();
		}
	}
}
