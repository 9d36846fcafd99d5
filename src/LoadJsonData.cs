using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Reads the level data. Each file under Resources is parsed once and kept; GetText hands back
/// one entry of it, such as "Level 5", whose fields are read with the JsonData indexer.
/// </summary>
public class LoadJsonData : MonoBehaviour
{
	public static LoadJsonData instance;

	/// <summary>
	/// True on the very first launch only. It keeps its own saved key, so it does not depend on
	/// whether GameManeger has already written its first-launch defaults.
	/// </summary>
	public bool isFirstPlay;

	private Dictionary<string, JsonData> files = new Dictionary<string, JsonData>();

	private void Awake()
	{
		instance = this;
		this.isFirstPlay = PlayerPrefs.GetInt("isFirstPlay") != 1;
		if (this.isFirstPlay)
		{
			PlayerPrefs.SetInt("isFirstPlay", 1);
		}
	}

	/// <summary>
	/// Returns the entry key of the data file file (a name under Resources, without extension).
	/// A missing entry throws, and so does a missing field read from the returned JsonData, for
	/// example ["Animal"] on a level that names no animal; the callers rely on that.
	/// </summary>
	public JsonData GetText(string key, string file)
	{
		JsonData data;
		if (!this.files.TryGetValue(file, out data))
		{
			data = JsonMapper.ToObject(Resources.Load<TextAsset>(file).text);
			this.files[file] = data;
		}
		return data[key];
	}
}
