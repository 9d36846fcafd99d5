using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene behind a fade: alpha runs from 0 to 1 in the fade colour, the scene is loaded,
/// and alpha runs back to 0. The fading object outlives the load and removes itself at the end.
/// </summary>
public class AutoFade : MonoBehaviour
{
	private static AutoFade instance;

	/// <summary>
	/// How far the screen is covered by the fade: 0 clear, 1 covered.
	/// </summary>
	public float alpha;

	/// <summary>
	/// Starts a fade to scene. A call made while another fade is running is ignored.
	/// </summary>
	public static void LoadLevel(string scene, float fadeOutTime, float fadeInTime, Color color)
	{
		if (instance != null)
		{
			return;
		}
		GameObject obj = new GameObject("AutoFade");
		DontDestroyOnLoad(obj);
		instance = obj.AddComponent<AutoFade>();
		instance.StartCoroutine(instance.Fade(scene, fadeOutTime, fadeInTime));
	}

	private IEnumerator Fade(string scene, float fadeOutTime, float fadeInTime)
	{
		float time = 0f;
		this.alpha = 0f;
		while (time < fadeOutTime)
		{
			yield return null;
			time += Time.deltaTime;
			this.alpha = Mathf.Clamp01(time / fadeOutTime);
		}
		this.alpha = 1f;
		SceneManager.LoadScene(scene);
		time = 0f;
		while (time < fadeInTime)
		{
			yield return null;
			time += Time.deltaTime;
			this.alpha = 1f - Mathf.Clamp01(time / fadeInTime);
		}
		this.alpha = 0f;
		instance = null;
		Destroy(base.gameObject);
	}
}
