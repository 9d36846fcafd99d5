/*
 * Shows up to two colours on a dot, one Image and MeshRenderer pair per slot. AddColor fills a
 * slot, and RemoveColor clears one or shifts the remaining colour down. Mesh materials come from
 * MaterialController by colour name and a per-slot key. Update forces the dot's own image to white
 * for dots tagged "2" and for "Again Dot" objects tagged "1".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FixColor : MonoBehaviour
{
	[Tooltip("Color1: Vào sau")]
	public Image Color1;

	[Tooltip("Color2: Vào trước")]
	public Image Color2;

	[SerializeField]
	private MeshRenderer mMeshRenderer1;

	[SerializeField]
	private MeshRenderer mMeshRenderer2;

	private Image mColor;

	private string strColor1;

	private string strColor2;

	private void Start()
	{
		this.mColor = base.GetComponent<Image>();
		// The collider radius is set to 1 at start, replacing any value from the scene.
		base.GetComponent<CircleCollider2D>().radius = 1f;
	}

	private void Update()
	{
		if(base.name.IndexOf("Again Dot") != -1 && base.tag =="1" && mColor.color != Color.white){
			mColor.color = Color.white;
			Color1.color = Color.clear;
		}
		if(base.tag =="2" && mColor.color != Color.white){
			mColor.color = Color.white;
		}
	}

	public void AddColor(string tag, Color32 _color, string str_color)
	{
		if (tag == "2")
		{
			this.Color2.color = _color;
			// The second argument is the object name plus "#2", kept apart from the "#1" key of
			// the first slot.
			this.mMeshRenderer2.material = MaterialController.instance.GetMaterial(str_color, this.name + "#2");
			this.strColor2 = str_color;
			return;
		}
		if (tag == "1")
		{
			this.Color1.color = _color;
			this.mMeshRenderer1.material = MaterialController.instance.GetMaterial(str_color, this.name + "#1");
			this.strColor1 = str_color;
		}
	}

	public void RemoveColor(string tag, Color32 _color, string str_color)
	{
		// Removing with tag "2" empties both slots: the first image is cleared, the second turns
		// white, and both meshes get "White".
		if (tag == "2")
		{
			this.Color1.color = Color.clear;
			this.Color2.color = Color.white;
			this.mMeshRenderer1.material = MaterialController.instance.GetMaterial("White", this.name + "#1");
			this.mMeshRenderer2.material = MaterialController.instance.GetMaterial("White", this.name + "#2");
			return;
		}
		if (tag == "1")
		{
			// The colour is matched against both slots; for a match in the second, the first
			// slot's colour moves into it, e.g. first red and second blue, removing blue leaves
			// the second red and the first clear.
			if (_color == this.Color1.color)
			{
				this.Color1.color = Color.clear;
			}
			else if (_color == this.Color2.color)
			{
				this.Color2.color = this.Color1.color;
				this.Color1.color = Color.clear;
			}
			// Materials follow the same shift, matched by colour name rather than colour value.
			if (str_color == this.strColor1)
			{
				this.mMeshRenderer1.material = MaterialController.instance.GetMaterial("White", this.name + "#1");
				this.strColor1 = "";
				return;
			}
			if (str_color == this.strColor2)
			{
				this.mMeshRenderer1.material = MaterialController.instance.GetMaterial("White", this.name + "#1");
				this.mMeshRenderer2.material = MaterialController.instance.GetMaterial(this.strColor1, this.name + "#2");
				this.strColor2 = this.strColor1;
				this.strColor1 = "";
			}
		}
	}
}
