using UnityEngine;

/// <summary>
/// A jump pair: Jump1 is the second end MakeLevel moves to the pair's second cell, ObjBtnJump1
/// and ObjBtnJump2 are the two cells' buttons, and ObjJump1 and ObjJump2 carry the pair's
/// DotControllers.
/// </summary>
public class JumpDot : MonoBehaviour
{
	public GameObject Jump1;

	public GameObject ObjBtnJump1;

	public GameObject ObjBtnJump2;

	public GameObject ObjJump1;

	public GameObject ObjJump2;
}
