using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the materials of the again dots' colour rings: one material per key, made from
/// baseMaterial the first time the key is asked for and re-coloured on every later request.
/// </summary>
public class MaterialController : MonoBehaviour
{
	public static MaterialController instance;

	public Material baseMaterial;

	private Dictionary<string, Material> materials = new Dictionary<string, Material>();

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Returns the key's material in the named colour. Names are the lines' colours ("Red",
	/// "Green", "Blue", "Yellow", "Orange", "Pink") or "White"; anything else, such as the empty
	/// name FixColor keeps for an empty slot, gives white.
	/// </summary>
	public Material GetMaterial(string colourName, string key)
	{
		Material material;
		if (!this.materials.TryGetValue(key, out material))
		{
			material = new Material(this.baseMaterial);
			material.name = key;
			this.materials[key] = material;
		}
		material.color = this.GetColor(colourName);
		return material;
	}

	/// <summary>
	/// The same values as the hint lines of MakeLevel.SinhHints.
	/// </summary>
	private Color GetColor(string colourName)
	{
		switch ((colourName ?? "").Trim())
		{
			case "Red":
				return new Color32(251, 68, 68, 255);
			case "Green":
				return new Color32(45, 235, 30, 255);
			case "Blue":
				return new Color32(25, 255, 252, 255);
			case "Orange":
				return new Color32(254, 124, 53, 255);
			case "Pink":
				return new Color32(255, 47, 213, 255);
			case "Yellow":
				return new Color32(252, 228, 69, 255);
			default:
				return Color.white;
		}
	}
}
