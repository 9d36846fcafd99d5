// Test helper: starts the example's host (the scene "GamePlay" and its player loop) on a PlayerPrefs
// file of its own, and reads the current board.
using System.IO;
using System.Linq;
using LormeTix.Bridge;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>A launch with these saved preferences ("key=value" words); none is a first launch.</summary>
	public static Host Start(string prefs = "")
	{
		BridgeController.instance.SetPaidForTest(false);
		string path = System.IO.Path.GetTempFileName();
		File.WriteAllText(path, prefs.Replace(' ', '\n'));
		return new Host(path);
	}

	/// <summary>A saved game at the level, tapped to play, its board built; the field of the level's data is set first.</summary>
	public static Host Level(int level, string prefs = "", string field = null, string value = null)
	{
		Host host = Start("isFirstGame=1 isFirstPlay=1 music=1 volume=1 LevelChallenger=1 Level=" + level + " " + prefs);
		if (field != null)
		{
			LoadJsonData.instance.GetText("Level " + level, "1")[field] = value;
		}
		host.Call("_click_tapToPlay");
		host.Wait(2f);
		return host;
	}

	public static GameController Board => Host.Board();

	public static T Field<T>(object o, string name) => (T)GamePlayScene.Field(o.GetType(), name).GetValue(o);

	public static DotController Line(string colour) => Board.AllColor.First(l => l.gameObject.activeSelf && l.name.Trim() == colour);

	public static int[] Path(string colour) => Line(colour).DotComplete.Select(c => Host.Cells().IndexOf(c)).ToArray();

	public static bool On(string name) => PlayerLoop.Roots.SelectMany(r => r.GetComponentsInTree<Transform>()).Any(t => t.name == name && t.gameObject.activeInHierarchy);
}
