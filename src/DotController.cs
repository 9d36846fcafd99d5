using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One coloured line. DotComplete[0] is its start cell and the path runs through neighbouring cells
/// (closer than GameController.KcThang allows). A drag that begins on the path's end moves this
/// object with the touch, and each cell of its own board that its collider meets is passed or, when
/// it is already on the path, the line is cut back to it. A cell's tag counts the passes it still
/// owes ("2", "1", "0").
/// </summary>
public class DotController : MonoBehaviour
{
	public GameController GCtrll;

	public List<GameObject> DotComplete = new List<GameObject>();

	public GameObject DotImg;

	public Image Dot_img;

	public LineRenderer mLineRenderer;

	[HideInInspector]
	public bool isSelect;

	[HideInInspector]
	public bool JumpComeBack;

	[HideInInspector]
	public bool dontSetColor;

	[HideInInspector]
	public bool activeEffectWin;

	/// <summary>
	/// The line of a mix dot; it starts once two primary colours have entered the dot.
	/// </summary>
	public bool ImColorMix;

	/// <summary>
	/// One of the two lines of a jump pair; it goes on from its end when the other end is entered.
	/// </summary>
	public bool isJumper;

	[HideInInspector]
	public bool isCopy;

	[SerializeField]
	private JumpDot mJumpDot;

	public Color Red = new Color32(251, 68, 68, 255);

	public Color Green = new Color32(45, 235, 30, 255);

	public Color Blue = new Color32(25, 255, 252, 255);

	public Color Yellow = new Color32(252, 228, 69, 255);

	public Color Orange = new Color32(254, 124, 53, 255);

	public Color Pink = new Color32(255, 47, 213, 255);

	private Image mImg;

	private EffectController mEffect;

	private void Start()
	{
		this.mImg = base.GetComponent<Image>();
		this.mEffect = base.GetComponentInChildren<EffectController>();
	}

	private Color LineColor
	{
		get
		{
			switch (base.name.Trim())
			{
				case "Green":
					return this.Green;
				case "Blue":
					return this.Blue;
				case "Yellow":
					return this.Yellow;
				case "Orange":
					return this.Orange;
				case "Pink":
					return this.Pink;
				default:
					return this.Red;
			}
		}
	}

	private GameObject Last
	{
		get
		{
			return this.DotComplete[this.DotComplete.Count - 1];
		}
	}

	private void Update()
	{
		if (this.GCtrll == null)
		{
			return;
		}
		if (this.GCtrll.isReset)
		{
			this.GCtrll.isReset = false;
			foreach (DotController dotController in this.GCtrll.AllColor)
			{
				dotController.ComeBackTo(dotController.DotComplete[0], true);
			}
		}
		if (this.GCtrll.isClick)
		{
			this.Click(this.GCtrll.DotClick);
		}
		if (this.JumpComeBack)
		{
			this.JumpComeBack = false;
			int jump = this.DotComplete.FindLastIndex((GameObject x) => x.name.IndexOf("Jump") != -1);
			if (jump > 0)
			{
				this.ComeBackTo(this.DotComplete[jump - 1], true);
			}
		}
		// A drag that begins on the end of this line selects it; only one line is selected at a
		// time, and (99, 99) means no touch.
		TouchPos touchPos = TouchPos.instance;
		bool touching = touchPos.touchPos.x != 99f;
		if (!this.isSelect && touching && !touchPos.Selected && !this.GCtrll.flag_Win && this.GCtrll.KcThang > 0f && this.CanGrow() && Vector2.Distance(touchPos.firstTouchPos, this.Last.transform.position) < this.GCtrll.KcThang / 2f)
		{
			this.isSelect = true;
			touchPos.Selected = true;
		}
		if (this.isSelect)
		{
			if (touching)
			{
				base.transform.position = new Vector3(touchPos.touchPos.x, touchPos.touchPos.y, base.transform.position.z);
			}
			else
			{
				this.isSelect = false;
			}
		}
		if (!this.dontSetColor)
		{
			Color lineColor = this.LineColor;
			this.mLineRenderer.startColor = this.mLineRenderer.endColor = lineColor;
			this.Dot_img.color = lineColor;
			if (this.mImg != null)
			{
				this.mImg.color = lineColor;
			}
		}
		this.mLineRenderer.positionCount = this.DotComplete.Count;
		for (int i = 0; i < this.DotComplete.Count; i++)
		{
			this.mLineRenderer.SetPosition(i, this.DotComplete[i].transform.position);
		}
		if (this.GCtrll.flag_Win && !this.activeEffectWin)
		{
			this.activeEffectWin = true;
			base.StartCoroutine(this.EffectWin());
		}
	}

	/// <summary>
	/// A tap on a filled cell cuts the line that holds it back to it; a tap on a slide dot is left to
	/// SlideDot through isClickSlide. Replay taps each line's start.
	/// </summary>
	private void Click(GameObject cell)
	{
		this.GCtrll.isClick = false;
		DotController owner = null;
		foreach (DotController dotController in this.GCtrll.AllColor)
		{
			int index = dotController.DotComplete.LastIndexOf(cell);
			if (index > 0 || (index == 0 && (owner == null || this.GCtrll.replay)))
			{
				owner = dotController;
				if (index == 0 && this.GCtrll.replay)
				{
					break;
				}
			}
		}
		this.GCtrll.replay = false;
		if (owner == null)
		{
			return;
		}
		if (cell.name.IndexOf("Slide Dot") != -1 && cell.GetComponent<SlideDot>() != null)
		{
			this.GCtrll.isClickSlide = true;
			return;
		}
		owner.ComeBackTo(cell, true);
	}

	/// <summary>
	/// A line that has gone into a mix dot or a jump end stops there: the mix's or the jump's own
	/// line goes on.
	/// </summary>
	private bool CanGrow()
	{
		return this.DotComplete.Count == 1 || (this.Last.name.IndexOf("Mix") == -1 && this.Last.name.IndexOf("Jump") == -1);
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		GameObject cell = collision.gameObject;
		if (!this.isSelect || !base.enabled || this.GCtrll == null || this.GCtrll.flag_Win || cell.GetComponent<Button>() == null || cell == this.Last || cell.GetComponentInParent<GameController>() != this.GCtrll)
		{
			return;
		}
		if (cell.tag == "0")
		{
			if (this.DotComplete.Contains(cell))
			{
				this.ComeBackTo(cell, false);
			}
			return;
		}
		if (this.CanGrow() && Vector2.Distance(this.Last.transform.position, cell.transform.position) <= this.GCtrll.KcThang * 1.25f)
		{
			this.Enter(cell);
		}
	}

	/// <summary>
	/// Whether this line's colour may pass the cell: white, again, slide and jump dots take any
	/// colour, a mix dot two different primaries, a colour dot only its own colour.
	/// </summary>
	private bool Accepts(GameObject cell)
	{
		if (cell.tag != "1" && cell.tag != "2")
		{
			return false;
		}
		string key = base.name.Trim();
		if (cell.name.IndexOf("Mix") != -1)
		{
			return (key == "Red" || key == "Yellow" || key == "Blue") && (cell.tag == "2" || cell.GetComponent<Image>().color != this.LineColor);
		}
		return cell.name.IndexOf("White") != -1 || cell.name.IndexOf("Again") != -1 || cell.name.IndexOf("Slide") != -1 || cell.name.IndexOf("Jump") != -1 || cell.name.IndexOf(key) != -1;
	}

	/// <summary>
	/// Passes the cell; a slide dot carries the line on to its SlideTo cell, which must take it too.
	/// </summary>
	private void Enter(GameObject cell)
	{
		SlideDot slideDot = cell.GetComponent<SlideDot>();
		if (!this.Accepts(cell) || (slideDot != null && (slideDot.SlideTo == null || !this.Accepts(slideDot.SlideTo))))
		{
			return;
		}
		if (slideDot != null)
		{
			slideDot.combackTo = this.Last;
		}
		this.Pass(cell);
		if (slideDot != null)
		{
			this.Enter(slideDot.SlideTo);
		}
	}

	private void Pass(GameObject cell)
	{
		string tag = cell.tag;
		cell.tag = (int.Parse(tag) - 1).ToString();
		this.DotComplete.Add(cell);
		this.GCtrll.DotCount--;
		this.GCtrll.Ktra = true;
		FixColor fixColor = cell.GetComponent<FixColor>();
		SaveColor saveColor = cell.GetComponent<SaveColor>();
		if (fixColor != null)
		{
			fixColor.AddColor(tag, this.LineColor, base.name.Trim());
		}
		else
		{
			cell.GetComponent<Image>().color = this.LineColor;
		}
		if (saveColor != null)
		{
			saveColor.Color_str = base.name;
			saveColor.isSetColor = true;
			if (cell.tag == "0")
			{
				this.StartMix(cell);
			}
		}
		if (cell.name.IndexOf("Jump") != -1)
		{
			this.StartJump(cell);
		}
		this.Effect(cell, true);
	}

	private void Unpass(GameObject cell)
	{
		bool wasFull = cell.tag == "0";
		cell.tag = (int.Parse(cell.tag) + 1).ToString();
		this.GCtrll.DotCount++;
		FixColor fixColor = cell.GetComponent<FixColor>();
		SaveColor saveColor = cell.GetComponent<SaveColor>();
		if (fixColor != null)
		{
			fixColor.RemoveColor(cell.tag, this.LineColor, base.name.Trim());
		}
		if (saveColor != null)
		{
			saveColor.RemoveColor = base.name;
			if (wasFull)
			{
				cell.GetComponentInParent<MixDot>().ObjColor_DotCtrll.Stop();
			}
		}
		if (cell.name.IndexOf("Jump") != -1)
		{
			DotController other = this.JumpLine(cell);
			other.DotComplete[0].tag = "1";
			this.GCtrll.DotCount++;
			other.Stop();
		}
		this.Effect(cell, false);
	}

	/// <summary>
	/// The second primary fills the mix dot: its line takes the mixed colour and the drag goes on
	/// with it.
	/// </summary>
	private void StartMix(GameObject cell)
	{
		DotController mix = cell.GetComponentInParent<MixDot>().ObjColor_DotCtrll;
		string a = base.name.Trim();
		string b = "";
		foreach (DotController dotController in this.GCtrll.AllColor)
		{
			if (dotController != this && dotController.DotComplete.Count > 1 && dotController.Last == cell)
			{
				b = dotController.name.Trim();
			}
		}
		string mixed = (a == "Blue" || b == "Blue") ? ((a == "Red" || b == "Red") ? "Pink " : "Green ") : "Orange ";
		this.Follow(mix, mixed);
	}

	/// <summary>
	/// Entering one end of a jump pair fills the other end too, and the pair's line at that end goes
	/// on in this line's colour.
	/// </summary>
	private void StartJump(GameObject cell)
	{
		DotController other = this.JumpLine(cell);
		other.DotComplete[0].tag = "0";
		this.GCtrll.DotCount--;
		other.isCopy = true;
		this.Follow(other, base.name);
	}

	private void Follow(DotController next, string colour)
	{
		next.name = colour;
		next.GCtrll = this.GCtrll;
		next.gameObject.SetActive(true);
		next.transform.position = next.DotComplete[0].transform.position;
		if (this.isSelect)
		{
			this.isSelect = false;
			next.isSelect = true;
		}
	}

	/// <summary>
	/// The pair's line that starts on the pair's other end.
	/// </summary>
	private DotController JumpLine(GameObject cell)
	{
		foreach (DotController dotController in this.GCtrll.AllColor)
		{
			if (dotController.isJumper && dotController.DotComplete[0] == cell)
			{
				JumpDot jumpDot = dotController.mJumpDot;
				return (jumpDot.ObjJump1 == dotController.gameObject ? jumpDot.ObjJump2 : jumpDot.ObjJump1).GetComponent<DotController>();
			}
		}
		return null;
	}

	/// <summary>
	/// Takes a mix's or a jump's line back to its start and hides it.
	/// </summary>
	private void Stop()
	{
		this.ComeBackTo(this.DotComplete[0], true);
		this.isSelect = false;
		this.isCopy = false;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Cuts the line back so that the cell is its end, unfilling every cell after it. A slide dot
	/// is never an end: the cut goes back to the cell before it. With moveHead the line's head
	/// goes back to the new end.
	/// </summary>
	public void ComeBackTo(GameObject cell, bool moveHead)
	{
		int index = this.DotComplete.LastIndexOf(cell);
		if (index < 0)
		{
			return;
		}
		if (index > 0 && index < this.DotComplete.Count - 1 && cell.GetComponent<SlideDot>() != null && cell.GetComponent<SlideDot>().SlideTo == this.DotComplete[index + 1])
		{
			index--;
		}
		while (this.DotComplete.Count > index + 1)
		{
			GameObject last = this.Last;
			this.DotComplete.RemoveAt(this.DotComplete.Count - 1);
			this.Unpass(last);
		}
		if (moveHead)
		{
			base.transform.position = this.Last.transform.position;
		}
	}

	/// <summary>
	/// In and out sounds and effects; again, mix, slide and jump dots have their own.
	/// </summary>
	private void Effect(GameObject cell, bool isIn)
	{
		int id = cell.name.IndexOf("Again") != -1 ? 2 : (cell.name.IndexOf("Mix") != -1 ? 3 : 1);
		bool special = id != 1 || cell.name.IndexOf("Slide") != -1 || cell.name.IndexOf("Jump") != -1;
		if (!this.GCtrll.isTutorial)
		{
			if (!isIn)
			{
				MusicAndSoundsController.instance.isSoundOutDot = true;
			}
			else if (special)
			{
				MusicAndSoundsController.instance.isSoundInDotSpecial = true;
			}
			else
			{
				MusicAndSoundsController.instance.isSoundInDot = true;
			}
		}
		EffectPool.instance.SetEffectColor(this.LineColor);
		if (isIn)
		{
			EffectPool.instance.ActiveEffectIn(cell.transform, id);
		}
		else
		{
			EffectPool.instance.ActiveEffectOut(cell.transform, id);
		}
		if (this.mEffect != null)
		{
			this.mEffect.flag_In = isIn;
			this.mEffect.flag_Out = !isIn;
		}
	}

	/// <summary>
	/// The win effect runs along the path, one cell each 0.08 s.
	/// </summary>
	private IEnumerator EffectWin()
	{
		if (this.mEffect != null)
		{
			this.mEffect.flag_Win = true;
		}
		foreach (GameObject cell in this.DotComplete.ToArray())
		{
			EffectPool.instance.SetEffectColor(this.LineColor);
			EffectPool.instance.ActiveEffectWin(cell.transform);
			EffectPool.instance.ActiveEffectWin2(cell.transform, 1);
			yield return new WaitForSeconds(0.08f);
		}
		yield break;
	}
}
