using UnityEngine;

/// <summary>
/// The quality-check switch. With isQC set in the scene, each board built is played from its
/// hints by Auto when G is pressed, at 0.3 speed.
/// </summary>
public class QC : MonoBehaviour
{
	public static QC instance;

	public bool isQC;

	private void Awake()
	{
		instance = this;
	}
}
