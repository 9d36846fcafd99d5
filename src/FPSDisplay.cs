/*
 * Caps the frame rate at 60 and draws a smoothed frame time and FPS readout in red at the top left
 * of the screen.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	private float deltaTime;

	private void Start()
	{
		Application.targetFrameRate = 60;
	}

	private void Update()
	{
		// Moving average: each frame the value moves 10% toward the latest delta, e.g. 0.02 with a
		// delta of 0.016 becomes 0.0196.
		this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;
	}

	private void OnGUI()
	{
		int width = Screen.width;
		int height = Screen.height;
		GUIStyle guistyle = new GUIStyle();
		Rect position = new Rect(0f, 0f, width, height * 2 / 100);
		guistyle.alignment = TextAnchor.UpperLeft;
		guistyle.fontSize = height * 2 / 100;
		guistyle.normal.textColor = Color.red;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", this.deltaTime * 1000f, 1f / this.deltaTime);
		GUI.Label(position, text, guistyle);
	}
}
