/*
 * Runs one board of DotController dots, driven by flags polled each Update. A click records the
 * selected dot and sets isClick for dot code to act on. When Ktra is set and DotCount has reached
 * zero, the board is won: progress is saved, a praise message is chosen, and either the next-level
 * sequence or a Reset back to the start runs. Hint and replay requests from GameSetting are also
 * served here. A replay feeds each plain dot's first cell in as a click and waits for that dot to
 * finish before the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other code reaches the board that woke last.
	/// </summary>
	public static GameController instance;

	public List<DotController> AllColor;

	public List<RectTransform> thamChieuKcThang;

	public List<Button> btnList = new List<Button>();

	[SerializeField]
	private GameObject Animal;

	public float KcThang;

	public List<GameObject> Hint;

	[HideInInspector]
	public bool flag_Win;

	[HideInInspector]
	public bool isClick;

	[HideInInspector]
	public bool replay;

	[HideInInspector]
	public bool Ktra;

	[HideInInspector]
	public bool isReset;

	[HideInInspector]
	public bool isClickSlide;

	/// <summary>
	/// Kiểm tra có là tutorial hay không
	/// </summary>
	public bool isTutorial;

	private TweenAlpha TwA_Animal;

	private CanvasGroup cg;

	[SerializeField]
	private TweenAlpha TwA;

	[SerializeField]
	private GameObject ObjHintTutorialVip;

	[HideInInspector]
	public bool isClickStartJump;

	[HideInInspector]
	public GameObject DotClick;

	[HideInInspector]
	public GameObject Dot_click;

	public int DotCount;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The VIP panel's demo board goes when the panel was closed: GameSetting sets
	/// flagDestroyTutorialVip then, and clears it before the next board is made.
	/// </summary>
	private void OnEnable()
	{
		if (this.ObjHintTutorialVip != null && GameSetting.instance.flagDestroyTutorialVip)
		{
			UnityEngine.Object.Destroy(base.transform.parent.gameObject);
		}
	}

	private void Start()
	{
		base.StartCoroutine(this.DelaySetKcThang());
		if (this.Animal != null)
		{
			this.TwA_Animal = this.Animal.GetComponent<TweenAlpha>();
		}
	}

	private IEnumerator DelaySetKcThang()
	{
		yield return new WaitForSeconds(0.6f);
		// Needs two entries in thamChieuKcThang; a null first entry gives 0.8, and a distance
		// under 0.77 is raised to 0.8, e.g. 0.5 becomes 0.8 while 0.78 stays.
		if (this.thamChieuKcThang[0] != null)
		{
			this.KcThang = Vector2.Distance(this.thamChieuKcThang[0].position, this.thamChieuKcThang[1].position);
			if (this.KcThang < 0.77f)
			{
				this.KcThang = 0.8f;
			}
		}
		else
		{
			this.KcThang = 0.8f;
		}
		// Tutorial boards get their CanvasGroup here, and WaitingNextLevel reuses it rather than
		// adding one.
		if(this.isTutorial)
        {
			cg = this.gameObject.AddComponent<CanvasGroup>();
        }
		yield break;
	}
	private void Update()
	{
		if (this.Ktra)
		{
			// Ktra is a one-shot request, cleared first so each request checks the board once.
			this.Ktra = false;
			if (this.DotCount <= 0)
			{
				MakeLevel.instance.ResetInformationMakeMapJson();
				if (!GameSetting.instance.taptoplay.activeInHierarchy)
				{
					MusicAndSoundsController.instance.isSoundWin = true;
				}
				GameSetting.instance.isClickNextLevel = false;
				this.flag_Win = true;
				if (GameSetting.instance.UIGamePlay.activeInHierarchy)
				{
					MakeLevel.instance.ReActiveTutorialInGame();
				}
				foreach (DotController dotController in this.AllColor)
				{
					// On a win every dot's scale tween plays once in reverse.
					dotController.DotImg.GetComponent<TweenScale>().style = UITweener.Style.Once;
					dotController.DotImg.GetComponent<TweenScale>().PlayReverse();
				}
				if (UIInGameController.instance.UIGamePlay.activeInHierarchy)
				{
					UIInGameController.instance.ButtonHint.SetActive(false);
				}
				// Boards outside tap-to-play, and VIP boards, go on to WaitingNextLevel;
				// tap-to-play without VIP resets instead.
				if (!GameSetting.instance.taptoplay.activeInHierarchy || GameSetting.instance.VipObj.activeInHierarchy)
				{
					if (!GameSetting.instance.VipObj.activeInHierarchy)
					{
						foreach (GameObject hint in this.Hint)
						{
							hint.SetActive(false);
						}
					}
					MakeLevel.instance.TipsText.gameObject.SetActive(false);
					// Level counters advance only outside VIP. Challenge mode keeps its own
					// counter and PlayerPrefs key, and the saved high level rises by one when the
					// current level passes it.
					if (!GameSetting.instance.isClickChanllenger && !GameSetting.instance.VipObj.activeInHierarchy)
					{
						MakeLevel.instance.currentLevel++;
						if (MakeLevel.instance.currentLevel > MakeLevel.instance.highLevel)
						{
							MakeLevel.instance.highLevel++;
							PlayerPrefs.SetInt("Level", MakeLevel.instance.highLevel);
						}
					}
					else if (!GameSetting.instance.VipObj.activeInHierarchy)
					{
						MakeLevel.instance.currentLevelChallenger++;
						if (MakeLevel.instance.currentLevelChallenger > MakeLevel.instance.highLevelChallenger)
						{
							MakeLevel.instance.highLevelChallenger++;
							PlayerPrefs.SetInt("LevelChallenger", MakeLevel.instance.highLevelChallenger);
						}
					}
					base.StartCoroutine(this.WaitingNextLevel());
				}
				else
				{
					base.StartCoroutine(this.Reset());
				}
				// Range with int bounds excludes the upper bound, so praise is 0, 1 or 2 and one of
				// the three messages is always chosen.
				int praise = UnityEngine.Random.Range(0, 3);
				if (praise == 0)
				{
					UIInGameController.instance.TextPass.text = "Perfect";
				}
				else if (praise == 1)
				{
					UIInGameController.instance.TextPass.text = "Excellent";
				}
				else if (praise == 2)
				{
					UIInGameController.instance.TextPass.text = "Great";
				}
			}
		}
		if (GameSetting.instance.isClickHint)
		{
			GameSetting.instance.isClickHint = false;
			// Each request reveals the first hidden hint in list order. Showing the first hint
			// also starts a replay, and showing the last hides the hint button; both checks go by
			// name.
			foreach (GameObject hint in this.Hint)
			{
				if (!hint.activeInHierarchy)
				{
					hint.SetActive(true);
					if (hint.name == this.Hint[0].name)
					{
						GameSetting.instance.isClickRePlay = true;
					}
					if (hint.name != this.Hint[this.Hint.Count - 1].name)
					{
						break;
					}
					UIInGameController.instance.ButtonHint.SetActive(false);
					break;
				}
			}
		}
		// A won board ignores replay requests until Active clears flag_Win.
		if (GameSetting.instance.isClickRePlay && !this.flag_Win)
		{
			if (!GameSetting.instance.taptoplay.activeInHierarchy)
			{
				MusicAndSoundsController.instance.isSoundButton = true;
			}
			GameSetting.instance.isClickRePlay = false;
			base.StartCoroutine(this.Replay());
		}
	}

	private IEnumerator Replay()
	{
		foreach (DotController dotController in this.AllColor)
		{
			// Only plain dots are replayed: mixed, jumper and copy dots, and inactive ones, are
			// skipped.
			if (dotController.isActiveAndEnabled && !dotController.ImColorMix && !dotController.isJumper && !dotController.isCopy)
			{
				this.DotClick = dotController.DotComplete[0];
				this.isClick = true;
				this.replay = true;
				yield return new WaitForSeconds(0.02f);
				// The loop waits until the click is handled (isClick false) and the dot's path is
				// back to a single cell.
				yield return new WaitWhile(() => this.isClick);
				yield return new WaitWhile(() => dotController.DotComplete.Count != 1);
			}
		}
	}

	private IEnumerator Reset()
	{
		if(ObjHintTutorialVip != null)
        {
			ObjHintTutorialVip.SetActive(false);
        }

		// The board fades out after 1 s, then waits for GameSetting.isMoved, then sends every dot
		// to its first cell and fades back in 6 s later.
		yield return new WaitForSeconds(1f);
		this.TwA.from = 1f;
		this.TwA.to = 0f;
		this.TwA.delay = 0.6f;
		this.TwA.duration = 0.1f;
		this.TwA.ResetToBeginning();
		this.TwA.PlayForward();
		yield return new WaitWhile(() => !GameSetting.instance.isMoved);
		// isMoved is cleared once seen, so the next reset waits for it again.
		GameSetting.instance.isMoved = false;
		foreach (DotController dotController in this.AllColor)
		{
			base.StartCoroutine(this.Active(dotController));
			dotController.ComeBackTo(dotController.DotComplete[0], true);
		}
		yield return new WaitForSeconds(6f);
		this.TwA.from = 0f;
		this.TwA.to = 1f;
		this.TwA.duration = 0.1f;
		this.TwA.ResetToBeginning();
		this.TwA.PlayForward();
		yield break;
	}

	private IEnumerator Active(DotController i)
	{
		// For 0.5 s the dot shows no colour and its line is drawn further back, after which its
		// flags and order are restored and the board is no longer marked won.
		i.dontSetColor = true;
		i.mLineRenderer.sortingOrder = -18;
		i.Dot_img.color = Color.clear;
		i.gameObject.GetComponent<Image>().color = Color.clear;
		i.DotImg.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
		i.DotImg.GetComponent<TweenScale>().PlayForward();
		i.DotImg.GetComponent<TweenScale>().ResetToBeginning();
		yield return new WaitForSeconds(0.5f);
		this.flag_Win = false;
		i.activeEffectWin = false;
		i.dontSetColor = false;
		i.mLineRenderer.sortingOrder = -1;
		yield break;
	}

	public void _AddListener()
	{
		
        foreach (Button U in btnList){
			// Each call adds one more _click1 listener to every button in btnList.
			U.onClick.AddListener(() => { _click1(); });
		}
	}
	
	void _click1(){
		Debug.Log(1);
		if(!flag_Win && !UIInGameController.instance.GetMoreHint.activeInHierarchy)
        {
			Debug.Log(2);
			Dot_click = DotClick = EventSystem.current.currentSelectedGameObject;
			// Only objects tagged "0" or with "Again" in the name count as clicks.
			if(DotClick.tag == "0" || DotClick.name.IndexOf("Again") != -1)
            {
				isClick = true;
				Debug.Log("isClick "+DotClick.name);
			}

		}
	}

	public void _click()
    {
		if (!flag_Win && !UIInGameController.instance.GetMoreHint.activeInHierarchy)
		{
			// Same as _click1 without logging.
			Dot_click = DotClick = EventSystem.current.currentSelectedGameObject;
			if (DotClick.tag == "0" || DotClick.name.IndexOf("Again") != -1)
			{
				isClick = true;
			}

		}
	}

	public void _click_reset()
	{
		this.isReset = true;
	}

	private IEnumerator WaitingNextLevel()
	{
		// Waits 0.08 s per cell of the longest DotComplete list, e.g. 10 cells gives 0.8 s;
		// AllColor must have at least one entry.
		int longest = this.AllColor[0].DotComplete.Count;
		float delay = 0f;
		foreach (DotController dotController in this.AllColor)
		{
			if (longest < dotController.DotComplete.Count)
			{
				longest = dotController.DotComplete.Count;
			}
		}
		yield return new WaitForSeconds(longest * 0.08f);

		if(GameSetting.instance.VipObj.activeInHierarchy){
			// VIP boards also run Reset alongside the rest of this sequence.
			base.StartCoroutine(Reset());
		}

		if (GameSetting.instance.isClickTaptoPlay && MakeLevel.instance.currentLevel == 16)
		{
			yield return new WaitForSeconds(0.1f);
			MakeLevel.instance.ObjReward.SetActive(true);
		}
		GameSetting.instance.isClickNextLevel = false;

		if (GameSetting.instance.isClickTaptoPlay)
		{
			try
			{
				// lấy giá trị "Animal" trong json
				string animal = LoadJsonData.instance.GetText("Level " + (MakeLevel.instance.currentLevel - 1), "1")["Animal"].ToString();
				UnityEngine.Debug.Log("OK!");
				MakeLevel.instance.MapDacBiet(animal);
			}
			catch
			{
				UnityEngine.Debug.Log("NO");
			}
		}
		// With an Animal, it fades in over 2 s, each dot line fades in 0.75 s, and the board's
		// CanvasGroup eases toward 0 every fixed step until below 0.001; delay 3 selects the exit
		// path further down.
		if (this.Animal != null)
		{
			this.TwA_Animal.duration = 2f;
			this.TwA_Animal.delay = 0f;
			this.TwA_Animal.PlayForward();
			this.TwA_Animal.ResetToBeginning();
			delay = 3f;
			CanvasGroup canvas;
			if(this.gameObject.GetComponent<CanvasGroup>() == null){
				canvas = this.gameObject.AddComponent<CanvasGroup>();
			}else
            {
				canvas = cg;
            }

			foreach (DotController dotController in this.AllColor)
			{
				if (dotController.isActiveAndEnabled)
				{
					TweenAlpha fade = dotController.mLineRenderer.gameObject.AddComponent<TweenAlpha>();
					fade.from = 1f;
					fade.to = 0f;
					fade.duration = 0.75f;
					fade.ResetToBeginning();
					fade.PlayForward();
				}
			}
			while (canvas.alpha > 0.001f)
			{
				canvas.alpha = iTween.FloatUpdate(canvas.alpha, 0f, 3f);
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitWhile(() => MakeLevel.instance.ObjReward.activeInHierarchy);
			if (!isTutorial)
			{
				// Auto-advance is scheduled after 12.5 s with an Animal, and after 10 s without
				// one.
				GameSetting.instance.AutoClickNextLevel(12.5f);
			}
		}
		else
		{
			GameSetting.instance.AutoClickNextLevel(10f);
			yield return new WaitWhile(() => MakeLevel.instance.ObjReward.activeInHierarchy);
		}
		// Tutorial boards end here; others show the Pass panel and wait for
		// GameSetting.isClickNextLevel.
		if (!isTutorial)
		{
			yield return new WaitForSeconds(1f);
			UIInGameController.instance.TwAPass.delay = 0f;
			UIInGameController.instance.TwAPass.duration = 0.3f;
			UIInGameController.instance.Pass.SetActive(true);
			UIInGameController.instance.TwAPass.PlayForward();
			yield return new WaitWhile(() => UIInGameController.instance.TwAPass.isActiveAndEnabled);
			// The rate panel shows on levels divisible by 15 but not by 20, e.g. 15, 30 and 45,
			// but not 60.
			if (GameSetting.instance.UIGamePlay.activeInHierarchy && MakeLevel.instance.currentLevel % 15 == 0 && MakeLevel.instance.currentLevel % 20 != 0)
			{
				yield return new WaitForSeconds(0.5f);
				UIInGameController.instance.ActivePanelRate();
			}
			yield return new WaitWhile(() => !GameSetting.instance.isClickNextLevel);
			GameSetting.instance.flag_NextLevel = true;
			yield return new WaitForSeconds(0.2f);
			// With no Animal the map zooms; otherwise the Animal and Pass panel fade out and this
			// board is disabled after 2 s.
			if (delay == 0f)
			{
				TweenScale zoom = MakeLevel.instance.Map.GetComponent<TweenScale>();
				zoom.to = Vector3.one * 0.015f;
				zoom.from = Vector3.one * 0.01f;
				zoom.PlayForward();
				zoom.ResetToBeginning();
			}
			else
			{
				this.TwA_Animal.PlayReverse();
				UIInGameController.instance.TwAPass.delay = 0f;
				UIInGameController.instance.TwAPass.duration = 2.5f;
				UIInGameController.instance.TwAPass.PlayReverse();
				yield return new WaitForSeconds(2f);
				base.gameObject.SetActive(false);
			}
			GameSetting.instance.ButtonBanner.SetActive(false);
			// The next board is built from the challenge or normal counter, then the background
			// transition runs.
			if (GameSetting.instance.isClickChanllenger)
			{
				MakeLevel.instance.Make_Level(MakeLevel.instance.currentLevelChallenger);
			}
			else
			{
				MakeLevel.instance.Make_Level(MakeLevel.instance.currentLevel);
			}
			RandomBG.instance.TransitionsEffectBG();
		}
		yield break;
	}
}
