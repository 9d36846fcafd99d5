// The host's part of running the game, as Unity's player does: loads the scene "GamePlay", runs the
// player loop at 60 frames a game second and takes the typed commands of the example.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using LormeTix.Bridge;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
	public Host(string prefsPath, int seed = 1)
	{
		// A launch starts with nothing of an earlier one in the same process (the tests start many).
		foreach (GameObject root in PlayerLoop.Roots.ToList())
		{
			UnityEngine.Object.DestroyImmediate(root);
		}
		PlayerPrefs.path = prefsPath;
		UnityEngine.Random.InitState(seed);
		Time.timeScale = 1f;
		Application.openedURLs.Clear();
		Input.SetMouse(Vector3.zero, false);
		PlayerLoop.sceneBuilder = GamePlayScene.Build;
		PlayerLoop.LoadSceneNow("GamePlay");
		Frames(1);
	}

	/// <summary>Runs one command line; returns what it prints.</summary>
	public string Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
		{
			return "";
		}
		switch (w[0])
		{
			case "call":
				return Call(w[1]);
			case "drag":
				Drag(w.Skip(1).Select(Target).ToArray());
				return "";
			case "tap":
				Tap(Target(w[1]));
				return "";
			case "key":
				Key(w[1]);
				return "";
			case "wait":
				Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
				return "";
			case "set":
				Set(w[1], w[2], string.Join(" ", w.Skip(3)));
				return "";
			case "show":
				return Show();
			default:
				return "unknown command: " + w[0] + "\n";
		}
	}

	/// <summary>Runs seconds of game time.</summary>
	public void Wait(float seconds)
	{
		for (float t = 0f; t < seconds - 1e-4f; t += PlayerLoop.FrameTime * Math.Max(Time.timeScale, 0.01f))
		{
			Frames(1);
		}
	}

	/// <summary>Invokes the public method on the scene's script that holds it, the current board's first; a handler whose button box is off is locked, as NGUI would deliver no click.</summary>
	public string Call(string method)
	{
		BoxCollider box;
		if (GamePlayScene.Locks.TryGetValue(method, out box) && !box.enabled)
		{
			return method + ": the button is locked\n";
		}
		foreach (MonoBehaviour mb in Scripts())
		{
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(mb, null);
				Frames(1);
				return "";
			}
		}
		throw new ArgumentException("no script holds " + method);
	}

	public void Key(string key)
	{
		Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key.ToUpperInvariant()));
		Frames(1);
	}

	public void Drag(params int[] cells) => Drag(cells.Select(Cell).ToArray());

	/// <summary>Touch down on the first object, move through the others (gliding to a neighbour, jumping to a far cell), lift. A scene object that is not a cell is clicked at the lift if its button still takes clicks.</summary>
	public void Drag(params GameObject[] objects)
	{
		Vector3 at = Screen(objects[0]);
		Input.SetMouse(at, true);
		Frames(3);
		foreach (GameObject o in objects.Skip(1))
		{
			Vector3 to = Screen(o);
			int steps = Vector3.Distance(at, to) < 1.5f * PixelsPerUnit ? 5 : 1;
			for (int s = 1; s <= steps; s++)
			{
				Input.SetMouse(Vector3.Lerp(at, to, s / (float)steps), true);
				Frames(2);
			}
			at = to;
		}
		Button button = Cells().Contains(objects[0]) ? null : objects[0].GetComponent<Button>();
		bool click = button != null && button.interactable;
		Input.SetMouse(at, false);
		if (click)
		{
			button.onClick.Invoke();
		}
		Frames(3);
	}

	public void Tap(int cell) => Tap(Cell(cell));

	/// <summary>Clicks the object's Button, the object being the selected one.</summary>
	public void Tap(GameObject go)
	{
		EventSystem.current.SetSelectedGameObject(go);
		Button b = go.GetComponent<Button>();
		if (b.interactable)
		{
			b.onClick.Invoke();
		}
		Frames(2);
	}

	/// <summary>Sets a field of the scene's script of that type, as the Inspector would.</summary>
	public void Set(string type, string field, string value)
	{
		MonoBehaviour mb = Scripts().First(s => s.GetType().Name == type);
		FieldInfo f = GamePlayScene.Field(mb.GetType(), field);
		f.SetValue(mb, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
	}

	/// <summary>Runs n frames, keeping the current level's cells in reading order as MakeLevel lists them.</summary>
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			PlayerLoop.Step();
			Remember();
		}
	}

	/// <summary>A cell by its number, or an active scene object by its name.</summary>
	static GameObject Target(string word)
	{
		int cell;
		if (int.TryParse(word, out cell))
		{
			return Cell(cell);
		}
		return Objects().FirstOrDefault(g => g.name == word && g.activeInHierarchy) ?? throw new ArgumentException(word + " is not on screen");
	}

	static IEnumerable<GameObject> Objects() => PlayerLoop.Roots.SelectMany(r => r.GetComponentsInTree<Transform>()).Select(t => t.gameObject);

	static float PixelsPerUnit => UnityEngine.Screen.height / (2f * Camera.main.orthographicSize);

	static Vector3 Screen(GameObject cell) => Camera.main.WorldToScreenPoint(cell.transform.position);

	/// <summary>The scene's scripts, active or not: the current board's controller first, then the others in scene order.</summary>
	static IEnumerable<MonoBehaviour> Scripts()
	{
		var all = PlayerLoop.Roots.SelectMany(r => r.GetComponentsInTree<MonoBehaviour>()).ToList();
		GameController board = Board();
		if (board != null)
		{
			all.Remove(board);
			all.Insert(0, board);
		}
		return all;
	}

	/// <summary>The board on screen: the level's, else the active board nearest the centre (the menu demo's, the VIP panel's), the one on top (made later) among equals.</summary>
	public static GameController Board()
	{
		MakeLevel ml = MakeLevel.instance;
		if (ml != null && ml.Map != null && ml.Map.activeInHierarchy && !GameSetting.instance.taptoplay.activeInHierarchy)
		{
			return ml.Map.GetComponentInChildren<GameController>();
		}
		return PlayerLoop.Roots.SelectMany(r => r.GetComponentsInTree<GameController>()).Where(g => g.isActiveAndEnabled).Reverse().OrderBy(g => Vector2.Distance(g.transform.position, Vector2.zero)).FirstOrDefault();
	}

	static GameController lastBoard;
	static List<GameObject> lastCells;

	/// <summary>Keeps MakeLevel's cells of the level it has built, so that they are known after it clears them on a win.</summary>
	static void Remember()
	{
		var made = MakeLevel.instance == null ? null : (List<GameObject>)GamePlayScene.Field(typeof(MakeLevel), "ObjsDot").GetValue(MakeLevel.instance);
		if (made != null && made.Count > 0 && made[0] != null && (lastCells == null || made.Count != lastCells.Count || made[0] != lastCells[0]))
		{
			lastBoard = made[0].GetComponentInParent<GameController>();
			lastCells = new List<GameObject>(made);
		}
	}

	/// <summary>The board's cells in reading order: MakeLevel's cells for a level, else its buttons by the number their names end in.</summary>
	public static List<GameObject> Cells()
	{
		GameController board = Board();
		if (board == lastBoard)
		{
			return lastCells;
		}
		var cells = new List<GameObject>();
		foreach (Button b in board.gameObject.GetComponentsInTree<Button>())
		{
			int n = Number(b.name);
			while (cells.Count <= n)
			{
				cells.Add(null);
			}
			if (n >= 0)
			{
				cells[n] = b.gameObject;
			}
		}
		return cells;
	}

	static int Number(string name)
	{
		int i = name.Length;
		while (i > 0 && char.IsDigit(name[i - 1]))
		{
			i--;
		}
		return i < name.Length ? int.Parse(name.Substring(i)) : -1;
	}

	public static GameObject Cell(int index) => Cells()[index];

	/// <summary>The screen as text.</summary>
	public string Show()
	{
		var sb = new StringBuilder();
		MakeLevel ml = MakeLevel.instance;
		UIInGameController ui = UIInGameController.instance;
		GameController board = Board();
		sb.AppendLine("Level: " + GamePlayScene.Field(typeof(MakeLevel), "mLevel").GetValue(ml).As<UILabel>().text + "   saved level: " + PlayerPrefs.GetInt("Level") + "   challenge: " + PlayerPrefs.GetInt("LevelChallenger"));
		sb.AppendLine("Hints: " + (GamePlayScene.Get(ui, "BGTextHint").activeInHierarchy ? ui.TextHint.text : "none") + "   saved: " + PlayerPrefs.GetInt("countHint"));
		sb.AppendLine("On: " + string.Join(" ", Objects().Where(g => g.activeInHierarchy && Panels.Contains(g.name)).Select(g => g.name)));
		if (board != null)
		{
			sb.AppendLine("Board: " + board.transform.parent.name + "   DotCount: " + board.DotCount + (board.flag_Win ? "   won" : ""));
			List<GameObject> cells = Cells();
			for (int row = 0; row * 8 < cells.Count; row++)
			{
				sb.Append("  ");
				for (int i = row * 8; i < Math.Min(cells.Count, row * 8 + 8); i++)
				{
					sb.Append(Describe(cells[i]).PadRight(6));
				}
				sb.AppendLine();
			}
			foreach (DotController line in board.AllColor.Where(l => l.gameObject.activeSelf))
			{
				sb.AppendLine("  line " + line.name.Trim() + ": " + string.Join(" ", line.DotComplete.Select(c => cells.IndexOf(c))));
			}
		}
		sb.AppendLine("Text: " + ui.TextPass.text + (ml.TipsText.gameObject.activeInHierarchy ? "   Tips: " + ml.TipsText.text : ""));
		sb.AppendLine("Opened: " + string.Join(" ", Application.openedURLs));
		sb.AppendLine("Sounds: " + string.Join(", ", MusicAndSoundsController.instance.AudioSourceSounds.played) + "   music: " + MusicAndSoundsController.instance.AudioSourceMusic.clip?.name + (MusicAndSoundsController.instance.AudioSourceMusic.mute ? " (muted)" : "") + "   background: " + GamePlayScene.Field(typeof(RandomBG), "SprBG").GetValue(RandomBG.instance).As<UI2DSprite>().sprite2D?.name);
		sb.AppendLine("Ads: " + BridgeController.instance.interstitialCount + " interstitial, " + BridgeController.instance.rewardedAdCount + " rewarded" + (GameSetting.instance.ButtonIcon.activeInHierarchy ? "   Icon at: " + GameSetting.instance.ButtonIcon.transform.position : ""));
		sb.AppendLine("Screen: " + string.Join(" ", GUI.labels));
		return sb.ToString();
	}

	static readonly HashSet<string> Panels = new HashSet<string> { "TapToPlay", "UIGamePlay", "PanelSetting", "VipObj", "ButtonVip", "GetMoreHint", "Pass", "PanelRate", "ObjReward", "ObjUnlock", "ObjVideo", "ButtonIcon", "ButtonBanner", "ObjTutInGame", "ObjTipsAgain", "ObjTipsMix", "ObjTipsSlide", "ObjTipsJump", "TipsUnlockChallenge", "ButtonHint", "rua(Clone)" };

	static readonly Dictionary<string, Color32> Colours = new Dictionary<string, Color32>
	{
		{ "r", new Color32(251, 68, 68, 255) }, { "g", new Color32(45, 235, 30, 255) }, { "b", new Color32(25, 255, 252, 255) },
		{ "o", new Color32(254, 124, 53, 255) }, { "p", new Color32(255, 47, 213, 255) }, { "y", new Color32(252, 228, 69, 255) },
	};

	static string Letter(Color c) => Colours.Where(kv => (Color)kv.Value == c).Select(kv => kv.Key).FirstOrDefault() ?? "";

	/// <summary>A cell as kind, tag and the colours filling it: "w1" an open white dot, "w0r" one filled red, "A1b" an again dot blue has passed.</summary>
	static string Describe(GameObject cell)
	{
		if (cell == null || cell.GetComponent<Button>() == null)
		{
			return cell != null && cell.name.StartsWith("No Dot") ? "x" : ".";
		}
		string n = cell.name;
		string kind = n.StartsWith("Again Dot Start") ? "D" : n.StartsWith("Dot Start") ? "*" : n.StartsWith("Again") ? "A" : n.StartsWith("Slide") ? "S" : n.StartsWith("Mix") ? "M" : n.StartsWith("Jump") ? "J" : n.Substring(0, 1).ToLowerInvariant();
		FixColor fix = cell.GetComponent<FixColor>();
		string fill = fix != null ? Letter(fix.Color2.color) + Letter(fix.Color1.color) : Letter(cell.GetComponent<Image>().color);
		return kind + cell.tag + fill;
	}
}

public static class HostExtensions
{
	public static T As<T>(this object o) => (T)o;

	public static List<T> GetComponentsInTree<T>(this GameObject root)
	{
		var found = new List<T>();
		var stack = new Stack<Transform>();
		stack.Push(root.transform);
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			found.AddRange(t.gameObject.GetComponents<T>());
			for (int i = t.childCount - 1; i >= 0; i--)
			{
				stack.Push(t.GetChild(i));
			}
		}
		return found;
	}
}
