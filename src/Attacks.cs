using System;
using UnityEngine;

/// <summary>
/// One challenge board: MakeLevel instantiates Level when the challenge mode reaches it.
/// </summary>
[Serializable]
public class Attacks
{
	public GameObject Level;
}
