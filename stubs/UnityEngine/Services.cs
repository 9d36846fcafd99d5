// Stand-in for Unity's services the game calls: Input (set by the host), Screen, Camera, Debug (to
// standard output), Application.OpenURL (logs the address), PlayerPrefs (kept in a file the host
// names), Resources (files under the game's Resources folder, prefabs the host registers), scene
// loading, GUI.Label (records the text) and the EventSystem's selected object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		static bool mouseHeld;
		static GameObject mouseTarget, mouseOver;
		public static Vector3 mousePosition;

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		/// <summary>Host: the pointer (left button) for the frames that follow.</summary>
		public static void SetMouse(Vector3 screenPosition, bool held)
		{
			mousePosition = screenPosition;
			mouseHeld = held;
		}

		/// <summary>Host: the key is down during the next frame only.</summary>
		public static void PressKey(KeyCode key) => keysDown.Add(key);

		internal static void EndFrame() => keysDown.Clear();

		/// <summary>OnMouseDrag/OnMouseUp go to the collider the held pointer went down on, OnMouseExit to the one it leaves.</summary>
		internal static void SendMouseMessages()
		{
			GameObject over = null;
			if (Camera.main != null)
			{
				Vector2 p = Camera.main.ScreenToWorldPoint(mousePosition);
				over = Physics2D.Hit(p, go => go.components.OfType<Behaviour>().Any(b => Behaviour.FindMessage(b.GetType(), "OnMouseDrag") != null));
			}
			if (mouseOver != null && mouseOver != over)
			{
				SendTo(mouseOver, "OnMouseExit");
			}
			mouseOver = over;
			if (mouseHeld)
			{
				if (mouseTarget == null)
				{
					mouseTarget = over;
				}
				if (mouseTarget != null)
				{
					SendTo(mouseTarget, "OnMouseDrag");
				}
			}
			else if (mouseTarget != null)
			{
				SendTo(mouseTarget, "OnMouseUp");
				mouseTarget = null;
			}
		}

		internal static void SendTo(GameObject go, string message, object arg = null)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
			{
				if (b.awoken && (b.isActiveAndEnabled || arg != null))
				{
					b.Send(message, arg);
				}
			}
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();
		public float orthographicSize = 5f;

		public Camera() { cameras.Add(this); }

		public static Camera main => cameras.LastOrDefault(c => c != null);
		public float aspect => Screen.width / (float)Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect + c.x, (p.y / Screen.height - 0.5f) * 2f * orthographicSize + c.y, p.z + c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file = "PlayerPrefs.prefs";

		/// <summary>Host: the file the preferences are kept in; they are read from it again.</summary>
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							int eq = line.IndexOf('=');
							if (eq > 0)
							{
								values[line.Substring(0, eq)] = line.Substring(eq + 1);
							}
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
			File.WriteAllLines(file, Values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		static readonly Dictionary<string, List<GameObject>> prefabs = new Dictionary<string, List<GameObject>>();

		/// <summary>The game's Resources folder, copied beside the program.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Host: a prefab that LoadAll finds under the given folder name.</summary>
		public static void Register(string path, GameObject prefab)
		{
			if (!prefabs.ContainsKey(path))
			{
				prefabs[path] = new List<GameObject>();
			}
			prefabs[path].Add(prefab);
		}

		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null || !typeof(T).IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<GameObject> list;
			return prefabs.TryGetValue(path, out list) ? list.OfType<T>().ToArray() : new T[0];
		}
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>The labels drawn in the last frame's OnGUI.</summary>
		public static readonly List<string> labels = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>As in Unity, the scene changes at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => PlayerLoop.pendingScene = sceneName;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }

		void Awake()
		{
			current = this;
		}

		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
	}
}
