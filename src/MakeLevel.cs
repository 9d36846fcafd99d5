/*
 * Builds and swaps the playable board for the current level. In normal mode it parses a level's
 * JSON text into grid cells, hint paths and colored dots; in challenge mode it instantiates a
 * ready-made prefab. Make_Level is the entry point: with no board shown it builds at once,
 * otherwise DelayDestroy hides the old board, builds the new one and destroys the old one later. A
 * build runs SinhMap, which calls SinhNut per cell and then SinhHints; ReActiveGrid then pads,
 * scales and freezes the layout, and AddSlideTo links slide cells to their neighbors. These steps
 * share the per-board lists ObjsDot, ObjsHint, ObjsColor and ScriptsSlideDot, which
 * ResetInformationMakeMapJson must empty before each rebuild so that a cell's list position
 * matches its place on the board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class MakeLevel : MonoBehaviour {
	/// <summary>
	/// Set to this component in Awake; with more than one in a scene, the last to wake is the one
	/// kept.
	/// </summary>
	public static MakeLevel instance;

	/// <summary>
	/// Highest normal-mode level read from JSON; higher levels show the coming-soon tween instead
	/// of a board, and the D key stops here.
	/// </summary>
	int totalMapPlay = 735;

	public static int numTipsAgain;
	public static int numTipsMix;
	public static int numTipsSlide;
	public static int numTipsJump;
	public static int resetChallenge;
	public static int resetPlay;
	public bool flag_makeLevel ;
	public bool flagReset;
	/// <summary>
	/// Both this and highLevel start from the saved "Level" value in Start.
	/// </summary>
	public int currentLevel;
	public int highLevel;

	/// <summary>
	/// Challenge-mode counterpart, saved under "LevelChallenger"; these levels are 1-based indexes
	/// into list_AttackChallenger.
	/// </summary>
	public int currentLevelChallenger; 
	public int highLevelChallenger ;

	public GameObject ObjReward , ObjUnlock;

	/// <summary>
	/// Board prefabs for challenge mode; entry level-1 is instantiated as the board for that level.
	/// </summary>
	[SerializeField] private List <Attacks> list_AttackChallenger;
	private Attacks attacks;

	public GameObject Map;
	public Canvas CanvasMap;

	public TweenAlpha TwAComingSoon;

	[SerializeField] private RectTransform TipsReTrsf;
	public Text TipsText;

	[SerializeField] private GameObject ObjTipsAgain;
	[SerializeField] private GameObject ObjTipsMix;
	[SerializeField] private GameObject ObjTipsSlide;
	[SerializeField] private GameObject ObjTipsJump;

	[SerializeField] private UILabel mLevel;
	[SerializeField] private GameObject MapThang , MapCheo ;
	/// <summary>
	/// Prefabs instantiated by SinhNut for the map codes, for example "0" gives Objnull, "1" nodot,
	/// lowercase letters the colored dots, "A" AgainDot, "S" _SlideDot, "M" _MixDot and "J"
	/// _JumpDot.
	/// </summary>
	[SerializeField] private GameObject Objnull , nodot , wDot , bDot  ,gDot , pDot , rDot , yDot , oDot , AgainDot , _SlideDot , _MixDot , _JumpDot ,
	ObjColor , ObjColorAgain , ObjHint;
	/// <summary>
	/// In-memory copies of the saved tip counters; Tips compares each with 3 and increments it
	/// together with its PlayerPrefs key.
	/// </summary>
	int current_numTipsAgain;
	int current_numTipsMix;
	int current_numTipsSlide;
	int current_numTipsJump;

	[SerializeField] private Map scriptMap;
	/// <summary>
	/// Per-board lists filled while building and emptied by ResetInformationMakeMapJson. ObjsDot
	/// gets one entry per handled map code, so its indexes are board cell numbers, which hint
	/// strings and AddSlideTo address directly.
	/// </summary>
	[SerializeField] private List <GameObject> ObjsDot, ObjsHint, ObjsColor;
	/// <summary>
	/// Slide cells of the current board, read by AddSlideTo to set each one's target cell.
	/// </summary>
	[SerializeField] private List <SlideDot> ScriptsSlideDot ; 

	/// <summary>
	/// True for diagonal boards (Type contains "cheo"); it switches slide angles to multiples of 60
	/// and spreads the rows over two grids.
	/// </summary>
	public bool isCheo ;

	/// <summary>
	/// True when Type also contains "lat"; each cell and the whole board are then mirrored
	/// vertically.
	/// </summary>
	bool isLat;

	/// <summary>
	/// Pending first halves of jump pairs, one slot per digit 1 to 4: the first "J" with a digit
	/// creates the pair and parks it here, the second moves it into its own grid and clears the
	/// slot.
	/// </summary>
	GameObject _Jump1, _Jump2, _Jump3, _Jump4;
	/// <summary>
	/// Read position in the map string, shared by SinhMap and SinhNut; it runs ahead of the cell
	/// number because "J" and "S" are each followed by a digit.
	/// </summary>
	int index;
	/// <summary>
	/// Hint text of the board being built; it must be set before SinhMap, which passes it to
	/// SinhHints at its end.
	/// </summary>
	string strHints;
	GameObject objNode;

	/// <summary>
	/// Running 60-second tutorial countdown, stopped and restarted by each Make_Level.
	/// </summary>
	Coroutine CoroutineTut;

	[SerializeField] private TweenScale TwsTut;
	[SerializeField] private TweenPosition TwpTut;
	[SerializeField] private GameObject ObjTutInGame;
	/// <summary>
	/// Board scale from the level's "Scale" field, parsed with the invariant culture so a dot
	/// decimal separator works under any device locale.
	/// </summary>
	float scaleValue;
	/// <summary>
	/// Raw "Padding" field; ReActiveGrid reads two three-digit numbers from it, at positions 1 to 3
	/// and 5 to 7.
	/// </summary>
	string strPadding;

	/// <summary>
	/// Both animal lists are filled in Start from Resources folders and searched by name in
	/// EffectMapDacBiet.
	/// </summary>
	[SerializeField] private List<GameObject> ListSprAnimal;
	[SerializeField] private List<SkeletonAnimation> ListAnimAnimal;
	/// <summary>
	/// Sprite shown first by EffectMapDacBiet and hidden once the matching animation appears.
	/// </summary>
	GameObject ObjSprite;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// Saved progress and tip counts are loaded before any board is made; PlayerPrefs.GetInt
		// yields 0 for keys never written, so a new player starts at level 0 here.
		highLevel = currentLevel = PlayerPrefs.GetInt("Level");
		highLevelChallenger = currentLevelChallenger= PlayerPrefs.GetInt("LevelChallenger");

		current_numTipsAgain = PlayerPrefs.GetInt("numTipsAgain");
		current_numTipsMix = PlayerPrefs.GetInt("numTipsMix");
		current_numTipsSlide = PlayerPrefs.GetInt("numTipsSlide");
		current_numTipsJump = PlayerPrefs.GetInt("numTipsJump");




		UIInGameController.instance.UnlockChallenge ();

		GameObject[] ListSprite, ListAnim;
		// Every GameObject under the Resources folders "SkelotonAnimation" and "Sprites" is
		// loaded; animation prefabs are kept through their SkeletonAnimation component.
		ListAnim = Resources.LoadAll<GameObject>("SkelotonAnimation");
		ListSprite = Resources.LoadAll<GameObject>("Sprites");

		foreach (GameObject spitem in ListAnim) {
			ListAnimAnimal.Add (spitem.GetComponent <SkeletonAnimation> ());
		}
			
		foreach (GameObject spitem in ListSprite) {
			ListSprAnimal.Add (spitem);
		}

	}

	void Update () {
		// Keyboard shortcuts, with the mode picked by GameSetting.instance.isClickChanllenger. A
		// steps back one level (not below 1), D forward, and R rebuilds the current level. Each of
		// these first calls ResetInformationMakeMapJson so the new board's lists start empty, and
		// the new level is saved after Make_Level starts.
		if (Input.GetKeyDown (KeyCode.A)) {
			ResetInformationMakeMapJson ();

			if (GameSetting.instance.isClickChanllenger == false) {
				currentLevel--;
				if (currentLevel < 1) {
					currentLevel = 1;
				}
				Make_Level (currentLevel);
				PlayerPrefs.SetInt ("Level", currentLevel);
			} else {
				currentLevelChallenger--;
				if (currentLevelChallenger < 1) {
					currentLevelChallenger = 1;
				}
				Make_Level (currentLevelChallenger);
				PlayerPrefs.SetInt ("LevelChallenger", currentLevelChallenger);
			}
		} else if (Input.GetKeyDown (KeyCode.D)) {
			ResetInformationMakeMapJson ();

			if (GameSetting.instance.isClickChanllenger == false) {
				currentLevel++;
				if (currentLevel > totalMapPlay) {
					currentLevel = totalMapPlay;
				}
				Make_Level (currentLevel);
				PlayerPrefs.SetInt ("Level", currentLevel);
			} else {
				currentLevelChallenger++;
				// Challenge levels are 1-based, so the list count is the last one that can be
				// built.
				if (currentLevelChallenger > list_AttackChallenger.Count) {
					currentLevelChallenger = list_AttackChallenger.Count;
				}
				Make_Level (currentLevelChallenger);
				PlayerPrefs.SetInt ("LevelChallenger", currentLevelChallenger);
			}
		} else if (Input.GetKeyDown (KeyCode.R)) {
			ResetInformationMakeMapJson ();

			if (GameSetting.instance.isClickChanllenger == false) {
				Make_Level (currentLevel);
			} else {
				Make_Level (currentLevelChallenger);
			}
		} else if (Input.GetKeyDown (KeyCode.H)) {
			GameSetting.instance.isClickHint = true;
		} else if (Input.GetKeyDown (KeyCode.B)) {
			MusicAndSoundsController.instance.isSoundButton = true;
			AutoFade.LoadLevel ("GamePlay", 0.5f, 0.5f, Color.clear);
		} else if (Input.GetKeyDown (KeyCode.Q)) {
			MusicAndSoundsController.instance.isSoundButton = true;
			// Q sets saved progress in both modes back to level 1 without rebuilding the board now
			// shown.
			currentLevel = highLevel = 1;
			PlayerPrefs.SetInt ("Level", 1);

			currentLevelChallenger = highLevelChallenger = 1;
			PlayerPrefs.SetInt ("LevelChallenger", 1);
		} else if (Input.GetKeyDown (KeyCode.Y)) {
			// Y and U change the main camera's orthographic size by 0.1 per press.
			Camera.main.orthographicSize += 0.1f;
		} else if (Input.GetKeyDown (KeyCode.U)) {
			Camera.main.orthographicSize -= 0.1f;
		}
	}

	/// <summary>
	/// Turns a map string into board cells. Mode 1 (straight) reads 7 rows of 8 codes into Grid1.
	/// Any other mode (diagonal) reads 7 rows of 8, sending rows 1, 3, 5 and 7 to Grid1 and rows 2,
	/// 4 and 6 to Grid2. After "J" or "S", the next character is their digit, which SinhNut reads,
	/// so index skips it: "1S2w" yields code 1, S with digit 2, then w at position 3. A string too
	/// short for 56 codes makes Substring throw. Hints come last because their cell numbers index
	/// the filled ObjsDot.
	/// </summary>
	private void SinhMap (string str , int id) {
		index = 0;

		string temp;

		if (id == 1) {
			for (int i = 0; i < 7; i++) {
			
				for (int j = 0; j < 8; j++) {
					temp = str.Substring (index, 1);
					SinhNut (str , temp, scriptMap.Grid1.transform, index);
					index++;

					if (temp == "J" || temp == "S") {
						index++;
					}
				}
			}
		} else {		
			for (int i = 0; i < 8; i++) {
				temp = str.Substring (index, 1);
				SinhNut (str , temp, scriptMap.Grid1.transform, index);
				index++;

				if (temp == "J" || temp == "S") {
					index++;
				}
			}
		
		
			for (int i = 0; i < 8; i++) {
				temp = str.Substring (index, 1);
				SinhNut (str , temp, scriptMap.Grid2.transform, index);
				index++;

				if (temp == "J" || temp == "S") {
					index++;
				}
			}
		
		
			for (int i = 0; i < 8; i++) {
				temp = str.Substring (index, 1);
				SinhNut (str , temp, scriptMap.Grid1.transform, index);
				index++;

				if (temp == "J" || temp == "S") {
					index++;
				}
			}
		
		
			for (int i = 0; i < 8; i++) {
				temp = str.Substring (index, 1);
				SinhNut (str , temp, scriptMap.Grid2.transform, index);
				index++;

				if (temp == "J" || temp == "S") {
					index++;
				}
			}
		
		
			for (int i = 0; i < 8; i++) {
				temp = str.Substring (index, 1);
				SinhNut (str , temp, scriptMap.Grid1.transform, index);
				index++;

				if (temp == "J" || temp == "S") {
					index++;
				}
			}
		
		
			for (int i = 0; i < 8; i++) {
				temp = str.Substring (index, 1);
				SinhNut (str , temp, scriptMap.Grid2.transform, index);
				index++;

				if (temp == "J" || temp == "S") {
					index++;
				}
			}
		
		
			for (int i = 0; i < 8; i++) {
				temp = str.Substring (index, 1);
				SinhNut (str , temp, scriptMap.Grid1.transform, index);
				index++;

				if (temp == "J" || temp == "S") {
					index++;
				}
			}
		}

		SinhHints (strHints);
	}

	/// <summary>
	/// Builds hint objects from a "-"-separated list. Each piece is a color letter followed by
	/// two-digit cell numbers; "R0102" makes a red hint whose path is cells 1 and 2 of ObjsDot.
	/// Later hints of the same color that are not active in the hierarchy are then nested under an
	/// earlier one. The remaining top-level hints and the first two cells are handed to the game
	/// controller.
	/// </summary>
	private void SinhHints (string str) {
		int temp = 0 ;
		string tempStr;
		List<string> Hints = new List<string> ();
		// Each pass splits off the text before the first "-"; when no "-" is left, the rest is
		// added as the last hint and IndexOf's -1 ends the loop.
		while (temp != -1) {
			temp = str.IndexOf ("-");

			if (temp != -1) {
				tempStr = str.Substring (0, temp);
				str = str.Replace (tempStr + "-", "");
				Hints.Add (tempStr);
			} else
				Hints.Add (str);
		}

		// One hint object per piece, all under Grid1 and in piece order, so ObjsHint[i] belongs to
		// Hints[i] until merging starts.
		for (int i = 0; i < Hints.Count; i++) {
			ObjsHint.Add(  Instantiate (ObjHint, scriptMap.Grid1.transform));
		}
			
		SetPosHint scPosHint;

		for (int i = 0; i < Hints.Count; i++) {
			scPosHint = ObjsHint[i].GetComponent <SetPosHint>();
			tempStr = Hints [i].Substring (0, 1);
			// The first letter picks the object's name and color; any other letter leaves both as
			// the prefab had them.
			switch (tempStr) {
				case "R":
					ObjsHint[i].name = "Red Hint";			
					scPosHint.SetColor (new Color32 (251, 68, 68, 255));
					break;
				case "G":
					ObjsHint[i].name = "Green Hint";		
					scPosHint.SetColor (new Color32 (45, 235, 30, 255));
					break;
				case "B":
					ObjsHint[i].name = "Blue Hint";
					scPosHint.SetColor (new Color32 (25, 255, 252, 255));
					break;
				case "O":
					ObjsHint[i].name = "Orange Hint";
					scPosHint.SetColor (new Color32 (254, 124, 53, 255));
					break;
				case "P":
					ObjsHint[i].name = "Pink Hint";
					scPosHint.SetColor (new Color32 (255, 47, 213, 255));
					break;
				case "Y":
					ObjsHint[i].name = "Yellow Hint";
					scPosHint.SetColor (new Color32 (252, 228, 69, 255));
					break;
			}

			tempStr = Hints [i].Substring (1);
			string tmpStr2;
			// A piece of length 1 + 2n holds n cell numbers, and integer division by 2 gives
			// exactly n: "R0102" has length 5, so the two pairs 01 and 02 are read.
			for (int j = 0; j < Hints[i].Length / 2; j++) {
				tmpStr2 = tempStr.Substring (0, 2);
				tempStr = tempStr.Remove (0, 2);
				// Cell numbers are ObjsDot indexes, so they count board cells, not string
				// positions; a number past the last cell makes the index throw.
				scPosHint.PosHint.Add (ObjsDot [int.Parse (tmpStr2)].GetComponent <RectTransform> ());
			}
		}

		// Merges same-color hints: a later hint that is not active in the hierarchy becomes a
		// child of hint k, is activated and leaves ObjsHint. Removal shifts later entries down one
		// place, so the entry moved into position i is not checked in this pass; the bound check
		// keeps i inside the shrinking list.
		for (int k = 0; k < Hints.Count - 1; k++) {
			for (int i = k + 1; i < Hints.Count; i++) {
				if (ObjsHint.Count - 1 >= i) {
					if (!ObjsHint [i].activeInHierarchy && ObjsHint [k].name == ObjsHint [i].name ) {
						ObjsHint [i].transform.SetParent (ObjsHint [k].transform);
						ObjsHint [i].SetActive (true);
						ObjsHint.Remove (ObjsHint [i]);

					}
				}
			}
		}

		// Same merge again over the shortened list, reaching entries the first pass skipped.
		for (int k = 0; k < Hints.Count - 1; k++) {
			for (int i = k + 1; i < Hints.Count; i++) {
				if (ObjsHint.Count - 1 >= i) {
					if (!ObjsHint [i].activeInHierarchy && ObjsHint [k].name == ObjsHint [i].name) {
						ObjsHint [i].transform.SetParent (ObjsHint [k].transform);
						ObjsHint [i].SetActive (true);
						ObjsHint.Remove (ObjsHint [i]);
					}
				}
			}
		}

		// Only top-level hints reach the controller; nested ones move with their parent's
		// transform.
		foreach (GameObject item in ObjsHint) {
			scriptMap.GcTrll.Hint.Add (item);
		}

		// The first two cells are passed to thamChieuKcThang, so a board needs at least two cells.
		scriptMap.GcTrll.thamChieuKcThang.Add (ObjsDot[0].GetComponent <RectTransform> ());
		scriptMap.GcTrll.thamChieuKcThang.Add (ObjsDot[1].GetComponent <RectTransform> ());
	}

	/// <summary>
	/// Creates the object for one map code under the given grid and registers it. Every handled
	/// code adds exactly one ObjsDot entry, which keeps list index equal to cell number. str0 and
	/// index1 are the whole map string and this code's position, used by "S" and "J" to read the
	/// digit after them. DotCount grows by 1 for plain dots, slides and D/X/V/L cells, and by 2 for
	/// "A", "M" and each new jump pair. Uppercase B/G/P/R/Y/O endpoints leave it unchanged.
	/// </summary>
	private void SinhNut (string str0 ,string str ,Transform Trsf , int index1) {
		if (str == "0") {
			objNode = Instantiate (Objnull, Trsf);
			ObjsDot.Add(  objNode);
		}
			else if (str == "1") {
			objNode = Instantiate (nodot, Trsf);
			ObjsDot.Add(  objNode);
		}

		else if (str == "w") {
			// Lowercase letters are plain colored dots, named with their string position and made
			// clickable through btnList.
			objNode = Instantiate (wDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			scriptMap.GcTrll.DotCount++;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		}

		else if (str == "b") {
			objNode = Instantiate (bDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			scriptMap.GcTrll.DotCount++;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		}

		else if (str == "g") {
			objNode = Instantiate (gDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			scriptMap.GcTrll.DotCount++;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		}

		else if (str == "p") {
			objNode = Instantiate (pDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			scriptMap.GcTrll.DotCount++;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		}

		else if (str == "r") {
			objNode = Instantiate (rDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			scriptMap.GcTrll.DotCount++;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		}

		else if (str == "y") {
			objNode = Instantiate (yDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			scriptMap.GcTrll.DotCount++;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		}

		else if (str == "o") {
			objNode = Instantiate (oDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			scriptMap.GcTrll.DotCount++;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		} 

		else if (str == "A") {
			// An again cell counts twice in DotCount.
			objNode = Instantiate (AgainDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			scriptMap.GcTrll.DotCount += 2;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		} 

		else if (str == "S") {
			// The digit after "S" sets the slide direction: digit times 60 degrees on diagonal
			// boards, times 90 on straight ones, so "S1" gives 60 or 90. valueOfBitMap stores this
			// entry's ObjsDot index, which is its cell number, for AddSlideTo.
			objNode = Instantiate (_SlideDot, Trsf);
			objNode.name += index;
			ObjsDot.Add(  objNode);
			str = str0.Substring (index1+1, 1);
			SlideDot scSlideDot = objNode.GetComponent <SlideDot> ();
			ScriptsSlideDot.Add (scSlideDot);

			if (isCheo) {
				scSlideDot.rotationValue = int.Parse (str) * 60;
			} else {
				scSlideDot.rotationValue = int.Parse (str) * 90;
			}
			scSlideDot.valueOfBitMap = ObjsDot.Count - 1;
			scSlideDot.FixRotation ();
			scriptMap.GcTrll.DotCount++;
			scriptMap.GcTrll.btnList.Add (objNode.GetComponent <Button>());
		} else if (str == "M") {
			// A mix cell records its inner button as the cell and its color controller in
			// AllColor; the whole node goes into ObjsColor so ReActiveGrid can move it.
			objNode = Instantiate (_MixDot, Trsf);
			MixDot script = objNode.GetComponent <MixDot> ();
			script.ObjColor_DotCtrll.GCtrll = scriptMap.GcTrll;
			script.ObjButton.name += index;
			ObjsDot.Add(  script.ObjButton);
			scriptMap.GcTrll.DotCount += 2;
			scriptMap.GcTrll.btnList.Add (script.ObjButton.GetComponent <Button> ());
			scriptMap.GcTrll.AllColor.Add (script.ObjColor_DotCtrll);
			ObjsColor.Add (objNode);
		} 

		else if (str == "J") {
			// Jump codes come in pairs sharing a digit from 1 to 4. The first of a pair
			// instantiates _JumpDot, records its first button as this cell, wires both controllers
			// and buttons, and parks script.Jump1 in the slot for that digit. The second moves the
			// parked Jump1 into the current grid as its newest child, the next slot in that grid's
			// layout, and records its button as this cell. A digit outside 1 to 4 creates nothing
			// and adds no ObjsDot entry.
			str = str0.Substring (index1 + 1, 1);

			if (str == "1") {
				if (_Jump1 == null) {
					objNode = Instantiate (_JumpDot, Trsf);
					objNode.name += index;
					JumpDot script = objNode.GetComponent <JumpDot> ();
					_Jump1 = script.Jump1;
					ObjsDot.Add(  script.ObjBtnJump1);
					script.ObjJump1.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
					script.ObjJump2.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
					scriptMap.GcTrll.DotCount += 2;
					scriptMap.GcTrll.btnList.Add (script.ObjBtnJump1.GetComponent <Button> ());
					scriptMap.GcTrll.btnList.Add (script.ObjBtnJump2.GetComponent <Button> ());

					scriptMap.GcTrll.AllColor.Add (script.ObjJump1.GetComponent <DotController>());
					scriptMap.GcTrll.AllColor.Add (script.ObjJump2.GetComponent <DotController>());

					ObjsColor.Add (script.Jump1);
					ObjsColor.Add (objNode);
				} else {
					ObjsDot.Add(  _Jump1.GetComponentInChildren<Button>().gameObject);
					_Jump1.transform.SetParent (Trsf);
					_Jump1 = null;
				}
			} else if (str == "2") {
				if (_Jump2 == null) {
					objNode = Instantiate (_JumpDot, Trsf);
					objNode.name += index;
					JumpDot script = objNode.GetComponent <JumpDot> ();
					_Jump2 = script.Jump1;
					ObjsDot.Add(  script.ObjBtnJump1);
					script.ObjJump1.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
					script.ObjJump2.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
					scriptMap.GcTrll.DotCount += 2;
					scriptMap.GcTrll.btnList.Add (script.ObjBtnJump1.GetComponent <Button> ());
					scriptMap.GcTrll.btnList.Add (script.ObjBtnJump2.GetComponent <Button> ());

					scriptMap.GcTrll.AllColor.Add (script.ObjJump1.GetComponent <DotController>());
					scriptMap.GcTrll.AllColor.Add (script.ObjJump2.GetComponent <DotController>());

					ObjsColor.Add (script.Jump1);
					ObjsColor.Add (objNode);
				} else {
					ObjsDot.Add(  _Jump2.GetComponentInChildren<Button>().gameObject);
					_Jump2.transform.SetParent (Trsf);
					_Jump2 = null;
				}
			} else if (str == "3") {
				if (_Jump3 == null) {
					objNode = Instantiate (_JumpDot, Trsf);
					objNode.name += index;
					JumpDot script = objNode.GetComponent <JumpDot> ();
					_Jump3 = script.Jump1;
					ObjsDot.Add(  script.ObjBtnJump1);
					script.ObjJump1.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
					script.ObjJump2.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
					scriptMap.GcTrll.DotCount += 2;
					scriptMap.GcTrll.btnList.Add (script.ObjBtnJump1.GetComponent <Button> ());
					scriptMap.GcTrll.btnList.Add (script.ObjBtnJump2.GetComponent <Button> ());

					scriptMap.GcTrll.AllColor.Add (script.ObjJump1.GetComponent <DotController>());
					scriptMap.GcTrll.AllColor.Add (script.ObjJump2.GetComponent <DotController>());

					ObjsColor.Add (script.Jump1);
					ObjsColor.Add (objNode);
				} else {
					ObjsDot.Add(  _Jump3.GetComponentInChildren<Button>().gameObject);
					_Jump3.transform.SetParent (Trsf);
					_Jump3 = null;
				}
			} else if (str == "4") {
				if (_Jump4 == null) {
					objNode = Instantiate (_JumpDot, Trsf);
					objNode.name += index;
					JumpDot script = objNode.GetComponent <JumpDot> ();
					_Jump4 = script.Jump1;
					ObjsDot.Add(  script.ObjBtnJump1);
					script.ObjJump1.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
					script.ObjJump2.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
					scriptMap.GcTrll.DotCount += 2;
					scriptMap.GcTrll.btnList.Add (script.ObjBtnJump1.GetComponent <Button> ());
					scriptMap.GcTrll.btnList.Add (script.ObjBtnJump2.GetComponent <Button> ());

					scriptMap.GcTrll.AllColor.Add (script.ObjJump1.GetComponent <DotController>());
					scriptMap.GcTrll.AllColor.Add (script.ObjJump2.GetComponent <DotController>());

					ObjsColor.Add (script.Jump1);
					ObjsColor.Add (objNode);
				} else {
					ObjsDot.Add(  _Jump4.GetComponentInChildren<Button>().gameObject);
					_Jump4.transform.SetParent (Trsf);
					_Jump4 = null;
				}
			}
		}

		else if (str == "B" || str == "G" || str == "P" || str == "R" || str == "Y" || str == "O") {
			// Uppercase B/G/P/R/Y/O are color endpoints: the line object takes the color name with
			// a trailing space, its DotController joins AllColor, and the button is recorded as
			// the cell.
			string color = "Red ";
			if (str == "B")
				color = "Blue ";
			else if (str == "G")
				color = "Green ";
			else if (str == "P")
				color = "Pink ";
			else if (str == "R")
				color = "Red ";
			else if (str == "Y")
				color = "Yellow ";
			else if (str == "O")
				color = "Orange ";
			objNode = Instantiate (ObjColor, Trsf);
			GameObject line = objNode.GetComponentInChildren<LineRenderer> ().gameObject;
			GameObject btn = objNode.GetComponentInChildren <Button> ().gameObject;		
			ObjsDot.Add(  btn);
			line.name = color;
			line.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
			btn.name += index;
			scriptMap.GcTrll.btnList.Add (btn.GetComponent <Button>());
			scriptMap.GcTrll.AllColor.Add (line.GetComponent <DotController> ());
			ObjsColor.Add (line);
		} else if (str == "D" || str == "X" || str == "V" || str == "L") {
			// Color-again endpoints use their own letters: L blue, X green, D red, V yellow.
			// Besides naming the line, they set the button's second color from the DotController's
			// matching color and add one to DotCount.
			string color = "Red ";
			if (str == "L")
				color = "Blue ";
			else if (str == "X")
				color = "Green ";
			else if (str == "D")
				color = "Red ";
			else if (str == "V")
				color = "Yellow ";
			objNode = Instantiate (ObjColorAgain, Trsf);
			GameObject line = objNode.GetComponentInChildren<LineRenderer> ().gameObject;
			GameObject btn = objNode.GetComponentInChildren <Button> ().gameObject;
			FixColor fix = btn.GetComponent <FixColor> ();
			ObjsDot.Add(  btn);
			line.name = color;
			line.GetComponent <DotController> ().GCtrll = scriptMap.GcTrll;
			btn.name += index;
			scriptMap.GcTrll.btnList.Add (btn.GetComponent <Button>());
			scriptMap.GcTrll.AllColor.Add (line.GetComponent <DotController> ());
			ObjsColor.Add (line);
			scriptMap.GcTrll.DotCount++;
			if (str == "L") {
				fix.Color2.color = line.GetComponent <DotController> ().Blue;
			} else if (str == "X") {
				fix.Color2.color = line.GetComponent <DotController> ().Green;
			} else if (str == "D") {
				fix.Color2.color = line.GetComponent <DotController> ().Red;
			} else if (str == "V") {
				fix.Color2.color = line.GetComponent <DotController> ().Yellow;
			}
		}
			

		// On flipped boards each new cell is mirrored on Y, which cancels the board's negative Y
		// scale set in ReActiveGrid.
		if (isLat) {
			objNode.transform.localScale = new Vector3 (1, -1, 1);
		}
	}

	/// <summary>
	/// Used in QC mode: after 0.02 s of scaled time, about 0.067 s real at the 0.3 time scale the
	/// caller sets, this adds an Auto component to the board. It gives Auto every color
	/// controller's object and every hint's SetPosHint, and marks the controller as in tutorial.
	/// </summary>
	private IEnumerator WaitAddAuto () {
		yield return new WaitForSeconds (0.02f);
		scriptMap.gameObject.AddComponent <Auto> ();
		Auto scriptAuto = scriptMap.gameObject.GetComponent <Auto> ();
		scriptAuto.Dot = new List<GameObject> ();
		scriptAuto.Hint = new List<SetPosHint> ();
		scriptMap.GcTrll.isTutorial = true;
		foreach (DotController item in scriptMap.GcTrll.AllColor) {
			scriptAuto.Dot.Add (item.gameObject);
		}
		foreach (GameObject item in scriptMap.GcTrll.Hint) {
			scriptAuto.Hint.Add (item.GetComponent <SetPosHint> ());
		}
	}

	/// <summary>
	/// Shows the board for a level in the current mode. With a board already present it hands over
	/// to DelayDestroy and then runs only the shared tail below. Otherwise it reads the level's
	/// Type, Hint, Scale, Map and Padding fields and builds the board at once, or instantiates the
	/// challenge prefab. Levels past totalMapPlay or past the challenge list show the coming-soon
	/// tween and hide the hint button. Rebuilding relies on ResetInformationMakeMapJson having
	/// emptied the per-board lists.
	/// </summary>
	public void Make_Level (int level)
	{
		// Stays true while a board is being made; it goes back to false only once a board is
		// shown.
		flag_makeLevel = true;
		if (Map != null)
		{
			StartCoroutine (DelayDestroy (Map ,level));
		}
		else
		{
			bool isComingSoon = false;

			if (GameSetting.instance.isClickChanllenger == false) {
				// chơi bình thường
				if (level <= totalMapPlay) {
					// Type decides the layout: containing "cheo" means diagonal, also containing
					// "lat" means flipped, and anything else is straight.
					string getMap = LoadJsonData.instance.GetText ("Level " + level, "1") ["Type"].ToString ();
					if (getMap.IndexOf ("cheo") != -1) {
						if (getMap.IndexOf ("lat") != -1) {
							isLat = true;
						} else
							isLat = false;
						isCheo = true;
						Map = Instantiate (MapCheo);
						scriptMap = Map.GetComponent <Map> ();
						// strHints must be set before SinhMap, which builds the hints at its end;
						// strPadding is needed only later, by ReActiveGrid.
						strHints = LoadJsonData.instance.GetText ("Level " + level, "1") ["Hint"].ToString ().Replace (" ", "");
						scaleValue = float.Parse (LoadJsonData.instance.GetText ("Level " + level, "1") ["Scale"].ToString (), CultureInfo.InvariantCulture);
						SinhMap (LoadJsonData.instance.GetText ("Level " + level, "1") ["Map"].ToString ().Replace (" ", ""), 2);
						strPadding = LoadJsonData.instance.GetText ("Level " + level, "1") ["Padding"].ToString ().Replace (" ", "");
					} else {
						isCheo = false;
						Map = Instantiate (MapThang);
						scriptMap = Map.GetComponent <Map> ();
						strHints = LoadJsonData.instance.GetText ("Level " + level, "1") ["Hint"].ToString ().Replace (" ", "");
						scaleValue = float.Parse (LoadJsonData.instance.GetText ("Level " + level, "1") ["Scale"].ToString (), CultureInfo.InvariantCulture);
						SinhMap (LoadJsonData.instance.GetText ("Level " + level, "1") ["Map"].ToString ().Replace (" ", ""), 1);
						strPadding = LoadJsonData.instance.GetText ("Level " + level, "1") ["Padding"].ToString ().Replace (" ", "");
					}
					if (QC.instance.isQC) {
						Time.timeScale = 0.3f;
						StartCoroutine (WaitAddAuto ());
					}
				} else
					isComingSoon = true;
			} else {
				// chơi chế độ chal
				if (list_AttackChallenger.Count >= level) {
					// Challenge boards are instantiated at the prefab's own position, and level is
					// 1-based.
					Map = Instantiate (list_AttackChallenger [level-1].Level, list_AttackChallenger [level-1].Level.transform.position, Quaternion.identity);
				} else
					isComingSoon = true;
			}

			if (!isComingSoon) {
				Map.SetActive (true);

				// Only parsed boards get padding, scaling and layout freezing.
				if (level <= totalMapPlay && !GameSetting.instance.isClickChanllenger) {
					StartCoroutine (ReActiveGrid());
				}

				mLevel.text = level+"";

				// Entry animation: scale from zero to 0.01 and rotation from 180 to 0 degrees
				// about Z, both over 0.5 s; Vector3.zero times 0.006 is still zero.
				TweenScale twScale = Map.GetComponent <TweenScale> ();
				twScale.to = Vector3.one * 0.010f;
				twScale.from = Vector3.zero * 0.006f;
				twScale.duration = 0.5f;

				TweenRotation twRotation = Map.GetComponent <TweenRotation> ();
				twRotation.to.z = 0;
				twRotation.from.z = 180;
				twRotation.duration = 0.5f;

				CanvasMap = Map.GetComponent <Canvas> ();
				flag_makeLevel = false;
				UIInGameController.instance.ButtonHint.SetActive (true);

				Tips (level);
			} else {
				TwAComingSoon.PlayForward ();
				TwAComingSoon.ResetToBeginning ();
				mLevel.text = level+"";
				UIInGameController.instance.ButtonHint.SetActive (false);
			}
		}



		// Wires the controller's listeners and the slide targets. When a rebuild has cleared
		// scriptMap, this is skipped here and DelayDestroy does it once the new board exists. The
		// level check also applies in challenge mode.
		if (level <= totalMapPlay && scriptMap != null) {
			scriptMap.GcTrll._AddListener ();
			AddSlideTo ();
		}

		// Restarts the countdown, so the in-game tutorial appears only after a full minute without
		// a new Make_Level.
		if (CoroutineTut != null) {
			StopCoroutine (CoroutineTut);
		}
		CoroutineTut = StartCoroutine (CountDownActiveTutorialInGame ());
	}

	/// <summary>
	/// Waits 60 s of scaled time. If the gameplay UI is still shown, it reveals the in-game
	/// tutorial, replays the move tween from its start, and re-enables the scale tween 2 s later.
	/// </summary>
	private IEnumerator CountDownActiveTutorialInGame () {
		yield return new WaitForSeconds (60);
		if (GameSetting.instance.UIGamePlay.activeInHierarchy) {
			ObjTutInGame.SetActive (true);
			TwsTut.enabled = false;
			TwpTut.PlayForward ();
			TwpTut.ResetToBeginning ();
			yield return new WaitForSeconds (2);
			TwsTut.enabled = true;
		}
	}

	/// <summary>
	/// Stops the countdown started by Make_Level and hides the tutorial.
	/// </summary>
	public void ReActiveTutorialInGame () {
		StopCoroutine (CoroutineTut);
		ObjTutInGame.SetActive (false);
	}

	/// <summary>
	/// Points each slide cell at the neighbor it slides into, on a board eight cells wide. On
	/// straight boards, 0° is +1, 90° is −8 (the row above), 180° is −1 and 270° is +8. On diagonal
	/// boards the up and down offsets depend on whether the row (cell / 8) is even: 60° from cell
	/// 20, in row 2, goes to 12, but from cell 28, in row 3, to 21. Angles matching no case leave
	/// SlideTo unset, and a target off the board makes the index throw.
	/// </summary>
	private void AddSlideTo () {
			if (isCheo) {
			foreach (SlideDot item in ScriptsSlideDot) {
				bool dongChan = (item.valueOfBitMap / 8) % 2 == 0;
				if (item.rotationValue == 0) {
					item.SlideTo = ObjsDot [item.valueOfBitMap + 1];
					item.TrfArrow.localPosition = new Vector3 (0, -45, 0);
					item.TrfArrow.localScale = 35 * Vector3.one;
				} else if (item.rotationValue == 60) {
					item.SlideTo = ObjsDot [item.valueOfBitMap - (dongChan == true ? 8 : 7)];
					item.TrfArrow.localPosition = new Vector3 (-2, -61.3f, 0);
					item.TrfArrow.localScale = 35 * Vector3.one;
				} else if (item.rotationValue == 120) {
					item.SlideTo = ObjsDot [item.valueOfBitMap - (dongChan == true ? 9 : 8)];
					item.TrfArrow.localPosition = new Vector3 (2, -55, 0);
					item.TrfArrow.localScale = 35 * Vector3.one;
				} else if (item.rotationValue == 180) {
					item.SlideTo = ObjsDot [item.valueOfBitMap - 1];
					item.TrfArrow.localPosition = new Vector3 (0, -50, 0);
					item.TrfArrow.localScale = 35 * Vector3.one;
				} else if (item.rotationValue == 240) {
					// 240° from even-row cell 20 goes to 27, and from odd-row cell 28 to 36.
					item.SlideTo = ObjsDot [item.valueOfBitMap + (dongChan == true ? 7 : 8)];
					item.TrfArrow.localPosition = new Vector3 (-2, -50, 0);
					item.TrfArrow.localScale = 35 * Vector3.one;
				} else if (item.rotationValue == 300) {
					item.SlideTo = ObjsDot [item.valueOfBitMap + (dongChan == true ? 8 : 9)];
					item.TrfArrow.localPosition = new Vector3 (4.3f, -60.5f, 0);
					item.TrfArrow.localScale = 35 * Vector3.one;
				}
			}
		} else {
			foreach (SlideDot item in ScriptsSlideDot) {
				if (item.rotationValue == 0) {
					item.SlideTo = ObjsDot [item.valueOfBitMap + 1];
				} else if (item.rotationValue == 90) {
					item.SlideTo = ObjsDot [item.valueOfBitMap - 8];
				} else if (item.rotationValue == 180) {
					item.SlideTo = ObjsDot [item.valueOfBitMap - 1];
				} else if (item.rotationValue == 270) {
					item.SlideTo = ObjsDot [item.valueOfBitMap + 8];
				}
				item.TrfArrow.localPosition = new Vector3 (0, -50, 0);
				item.TrfArrow.localScale = 35 * Vector3.one;
			}
		}
	}

	/// <summary>
	/// Lays out a parsed board, then freezes it. RectOffset takes left, right, top, bottom, so top
	/// becomes left padding and bottom becomes top padding. Padding digits 040 and 120 give
	/// GridLayoutGroup1 left 40 and top 120, and on a diagonal board GridLayoutGroup2 left 140 and
	/// top 170. The board is scaled by scaleValue and flipped on Y when isLat. After 0.6 s of
	/// scaled time the grid layouts are disabled, so the cells keep their positions when
	/// reparented.
	/// </summary>
	private IEnumerator ReActiveGrid () {
			int top = int.Parse (strPadding.Substring (1, 3));
			int bottom = int.Parse (strPadding.Substring (5, 3));
			if (isCheo) {
			try {
				// Diagonal boards whose "Animal" is "rua" shift the first grid down by 50 instead
				// of the second. Any other animal, or a missing field (the catch), gets the default
				// layout.
				string getAnimal = LoadJsonData.instance.GetText ("Level " + currentLevel, "1") ["Animal"].ToString ();
				if (getAnimal == "rua") {
					scriptMap.GridLayoutGroup1.padding = new RectOffset (top, 0, bottom + 50, 0);
					scriptMap.GridLayoutGroup2.padding = new RectOffset (top + 100,0, bottom, 0);
				} else {
					scriptMap.GridLayoutGroup1.padding = new RectOffset (top, 0, bottom, 0);
					scriptMap.GridLayoutGroup2.padding = new RectOffset (top + 100,0, bottom + 50, 0);
				}
				} catch {
					scriptMap.GridLayoutGroup1.padding = new RectOffset (top, 0, bottom, 0);
				scriptMap.GridLayoutGroup2.padding = new RectOffset (top + 100,0, bottom + 50, 0);
			}
		} else {
			scriptMap.GridLayoutGroup1.padding = new RectOffset (top, 0, bottom, 0);
			scriptMap.GridLayoutGroup2.padding = new RectOffset (top,0, bottom, 0);
		}
		if (isLat) {
			scriptMap.GcTrll.transform.localScale = new Vector3 (scaleValue, -scaleValue, scaleValue);
		} else {
			scriptMap.GcTrll.transform.localScale = Vector3.one * scaleValue;
		}
		yield return new WaitForSeconds (0.6f);
		scriptMap.Grid1.GetComponent <GridLayoutGroup> ().enabled =false;
		scriptMap.Grid2.GetComponent <GridLayoutGroup> ().enabled =false;
			// Moves every color object from the grids to the controller's transform, keeping world
			// positions. SetParent appends as last child, so the later passes leave Jump and Mix
			// objects (bounced through Grid1 and back), then Slide and Again cells, last in
			// sibling order, drawn above earlier siblings. These passes match on object names
			// containing those words.
			foreach (GameObject item in ObjsColor) {
			item.transform.SetParent (scriptMap.GcTrll.transform);
		}
			foreach (GameObject item in ObjsColor) {
			if (item.name.IndexOf ("Jump") != -1) {
				item.transform.SetParent (scriptMap.Grid1.transform);
				item.transform.SetParent (scriptMap.GcTrll.transform);
			}
		}
			foreach (GameObject item in ObjsColor) {
			if (item.name.IndexOf ("Mix") != -1) {
				item.transform.SetParent (scriptMap.Grid1.transform);
				item.transform.SetParent (scriptMap.GcTrll.transform);
			}
		}
			foreach (GameObject item in ObjsDot) {
			if (item.name.IndexOf ("Slide") != -1 || item.name.IndexOf ("Again") != -1) {
				item.transform.SetParent (scriptMap.GcTrll.transform);
			}
		}
	}

	/// <summary>
	/// Board swap used when a board already exists. After 0.4 s the old board is hidden, and after
	/// 0.1 s more the new one is built as in Make_Level and shown with its entry tween and a
	/// banner. Only 1.5 s later is the old board destroyed and tips shown, and listeners and slide
	/// targets are wired after that same wait.
	/// </summary>
	private IEnumerator DelayDestroy (GameObject Obj, int level)
	{
		bool isComingSoon = false;

		yield return new WaitForSeconds (0.4f);
		Obj.SetActive (false);
		yield return new WaitForSeconds (0.1f);

		if (GameSetting.instance.isClickChanllenger == false) {
			// chơi bình thường
			if (level <= totalMapPlay) {
				string getMap = LoadJsonData.instance.GetText ("Level " + level, "1") ["Type"].ToString ();
				if (getMap.IndexOf ("cheo") != -1) {
					if (getMap.IndexOf ("lat") != -1) {
						isLat = true;
					} else
						isLat = false;
					isCheo = true;
					Map = Instantiate (MapCheo);
					scriptMap = Map.GetComponent <Map> ();
					strHints = LoadJsonData.instance.GetText ("Level " + level, "1") ["Hint"].ToString ().Replace (" ", "");
					scaleValue = float.Parse (LoadJsonData.instance.GetText ("Level " + level, "1") ["Scale"].ToString (), CultureInfo.InvariantCulture);
					SinhMap (LoadJsonData.instance.GetText ("Level " + level, "1") ["Map"].ToString ().Replace (" ", ""), 2);
					strPadding = LoadJsonData.instance.GetText ("Level " + level, "1") ["Padding"].ToString ().Replace (" ", "");
				} else {
					isCheo = false;
					Map = Instantiate (MapThang);
					scriptMap = Map.GetComponent <Map> ();
					strHints = LoadJsonData.instance.GetText ("Level " + level, "1") ["Hint"].ToString ().Replace (" ", "");
					scaleValue = float.Parse (LoadJsonData.instance.GetText ("Level " + level, "1") ["Scale"].ToString (), CultureInfo.InvariantCulture);
					SinhMap (LoadJsonData.instance.GetText ("Level " + level, "1") ["Map"].ToString ().Replace (" ", ""), 1);
					strPadding = LoadJsonData.instance.GetText ("Level " + level, "1") ["Padding"].ToString ().Replace (" ", "");
				}
				if (QC.instance.isQC) {
					Time.timeScale = 0.3f;
					StartCoroutine (WaitAddAuto ());
				}
			} else
				isComingSoon = true;
		} else {
			// chơi chế độ chal
			if (list_AttackChallenger.Count >= level) {
				Map = Instantiate (list_AttackChallenger [level-1].Level, list_AttackChallenger [level-1].Level.transform.position, Quaternion.identity);
			} else
				isComingSoon = true;
		}

		if (!isComingSoon) {
			CanvasMap = Map.GetComponent <Canvas> ();

			TweenScale twScale = Map.GetComponent <TweenScale> ();
			twScale.to = Vector3.one * 0.010f;
			twScale.from = Vector3.zero * 0.006f;
			twScale.duration = 0.5f;

			TweenRotation twRotation = Map.GetComponent <TweenRotation> ();
			twRotation.to.z = 0;
			twRotation.from.z = 180;
			twRotation.duration = 0.5f;

			Map.SetActive (true);

			if (level <= totalMapPlay && !GameSetting.instance.isClickChanllenger) {
				StartCoroutine (ReActiveGrid());
			}

			mLevel.text = level+"";
			flag_makeLevel = false;
			UIInGameController.instance.ButtonHint.SetActive (true);
			GameSetting.instance.ShowBanner ();

			yield return new WaitForSeconds (1.5f);

			// DestroyImmediate removes the old board at once rather than at the end of the frame.
			DestroyImmediate (Obj);

			Tips (level);
		} else {
			TwAComingSoon.PlayForward ();
			TwAComingSoon.ResetToBeginning ();
			mLevel.text = level+"";
			UIInGameController.instance.ButtonHint.SetActive (false);
		}

		if (level <= totalMapPlay && scriptMap != null) {
			scriptMap.GcTrll._AddListener ();
			AddSlideTo ();
		}
	}

	/// <summary>
	/// Shows at most one tip, and only after tap-to-play, for the first matching rule: again for
	/// level 20 or 29 to 31, mix for 75 to 77, slide for 97 to 99, jump for 117 to 119. Each tip
	/// appears at most three times in total, counted both in PlayerPrefs and in its current_ field.
	/// When no rule matches, the tip objects stay as they were.
	/// </summary>
	private void Tips (int level) {
		if (GameSetting.instance.isClickTaptoPlay) {
			if (current_numTipsAgain < 3 && (level >= 29 && level <= 31 || level == 20)) {
				TipsText.text = "Let's go through it 2 times";

				ObjTipsAgain.SetActive (true);
				ObjTipsMix.SetActive (false);
				ObjTipsSlide.SetActive (false);
				ObjTipsJump.SetActive (false);

				TipsText.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("numTipsAgain" , PlayerPrefs.GetInt("numTipsAgain")+1);
				current_numTipsAgain++;
			} else if (current_numTipsMix < 3 && level >= 75 && level <= 77) {
				TipsText.text = "Mix 2 colors to create new color";

				ObjTipsAgain.SetActive (false);
				ObjTipsMix.SetActive (true);
				ObjTipsSlide.SetActive (false);
				ObjTipsJump.SetActive (false);

				TipsText.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("numTipsMix" , PlayerPrefs.GetInt("numTipsMix")+1);
				current_numTipsMix++;
			} else if (current_numTipsSlide < 3 && level >= 97 && level <= 99) {
				TipsText.text = "Slide in the direction of the arrow";

				ObjTipsAgain.SetActive (false);
				ObjTipsMix.SetActive (false);
				ObjTipsSlide.SetActive (true);
				ObjTipsJump.SetActive (false);

				TipsText.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("numTipsSlide" , PlayerPrefs.GetInt("numTipsSlide")+1);
				current_numTipsSlide++;
			} else if (current_numTipsJump < 3 && level >= 117 && level <= 119) {
				TipsText.text = "Move to another location";

				ObjTipsAgain.SetActive (false);
				ObjTipsMix.SetActive (false);
				ObjTipsSlide.SetActive (false);
				ObjTipsJump.SetActive (true);

				TipsText.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("numTipsJump" , PlayerPrefs.GetInt("numTipsJump")+1);
				current_numTipsJump++;
			} 
		}
	}

	/// <summary>
	/// Empties the per-board lists and flags so the next build numbers cells from 0; SinhNut only
	/// appends, so this must run before any rebuild. Clearing scriptMap also makes Make_Level leave
	/// listener wiring to DelayDestroy.
	/// </summary>
	public void ResetInformationMakeMapJson () {
		scriptMap = null;
		ObjsDot.Clear();
		ObjsHint.Clear();
		ObjsColor.Clear();
		ScriptsSlideDot.Clear();

		isLat = false;
		isCheo = false;
		_Jump3 = _Jump1 = _Jump2 = null;
	}

	/// <summary>
	/// Restarts the current mode from level 1. It writes a reset marker ("resetChallenge" or
	/// "resetPlay"), saves level 1, reverses the coming-soon tween, and rebuilds level 1 after one
	/// second through MakeLevel1.
	/// </summary>
	public void _click_Reset () {
		MusicAndSoundsController.instance.isSoundButton = true;
		TwAComingSoon.PlayReverse ();
		if (GameSetting.instance.isClickChanllenger == true) {
			
			PlayerPrefs.SetInt ("resetChallenge", 1);
			currentLevelChallenger = highLevelChallenger = 1;
			PlayerPrefs.SetInt ("LevelChallenger", 1);
			StartCoroutine (MakeLevel1());
		} else {
			PlayerPrefs.SetInt ("resetPlay", 1);
			currentLevel = highLevel = 1;
			PlayerPrefs.SetInt ("Level", 1);
			StartCoroutine (MakeLevel1());
		}
	}
	/// <summary>
	/// Clears board state after 1 s, then builds level 1; with a board present, Make_Level still
	/// goes through DelayDestroy.
	/// </summary>
	IEnumerator MakeLevel1 ()
	{
		yield return new WaitForSeconds (1.0f);
		ResetInformationMakeMapJson ();
		Make_Level (1);
	}
	/// <summary>
	/// Starts the reveal for the animal whose prefab name equals nameMap.
	/// </summary>
	public void MapDacBiet (string nameMap) {
		StartCoroutine (EffectMapDacBiet (nameMap));
	}
	/// <summary>
	/// After 1 s this adds the first sprite whose name matches under the board. After another 1 s
	/// it adds the first matching Spine animation and plays "idle" once, falling back to
	/// "animation" if setting "idle" throws, then hides the sprite.
	/// </summary>
	IEnumerator EffectMapDacBiet (string nameMap) {
		yield return new WaitForSeconds (1.0f);

		foreach (GameObject item in ListSprAnimal) {
			if (item.name == nameMap) {
				ObjSprite = Instantiate (item, Map.transform);
				break;
			}
		}

		yield return new WaitForSeconds (1.0f);

		foreach (SkeletonAnimation item in ListAnimAnimal) {
			if (item.name == nameMap) {
				SkeletonAnimation skeAnim = Instantiate (item.gameObject, Map.transform).GetComponent <SkeletonAnimation>();
				try {
					skeAnim.state.SetAnimation (0, "idle", false);
				} catch {
					skeAnim.state.SetAnimation (0, "animation", false);
				}

				ObjSprite.SetActive (false);
				break;
			}
		}

	}
}
