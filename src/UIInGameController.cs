/*
 * Runs the in-game hint UI. The hint count lives in the countHint field and in PlayerPrefs under
 * "countHint", and every change is written back. When the hint badge is hidden, tapping the hint
 * button opens a get-more-hints panel. That panel grants hints through purchases or rewarded ads,
 * then slides back out through ExitGetMoreHint. The class also unlocks the challenge button and
 * shows a rating prompt. Awake publishes the static instance. Start must run before any handler,
 * because it fetches the tweens they use.
 */
using LormeTix.Bridge;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIInGameController : MonoBehaviour
{

	#region OBJECT
	public static UIInGameController instance;

	public static int isRated;

	public GameObject GetMoreHint;

	public GameObject Pass;

	public GameObject ButtonHint;

	public GameObject UIGamePlay;

	public UILabel TextPass;

	[SerializeField]
	BoxCollider BoxChallenge;

	[SerializeField]
	GameObject BGTextHint, TipsUnlockChallenge;

	public UILabel TextHint;

	[SerializeField]
	UILabel Challenge1, TextWatchVideo;

	[SerializeField]
	UISprite Challenge2;

	[SerializeField]
	List<UI2DSprite> ReActiveFreeHint;

	[HideInInspector]
	public TweenAlpha TwAPass;

	TweenScale TwSGetMoreHint;

	int countHint;

	[SerializeField]
	TweenPosition TwpGetMoreHint;
	#endregion

	[SerializeField]
	GameObject PanelRate;

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		TwAPass = Pass.GetComponent<TweenAlpha>();
		TwSGetMoreHint = GetMoreHint.GetComponent<TweenScale>();
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run the badge stays
		// hidden.
		countHint = PlayerPrefs.GetInt("countHint");
		if (countHint > 0)
		{
			BGTextHint.SetActive(true);
			TextHint.text = "x" + countHint;
		}
	}

	public void UnlockChallenge()
	{
		// && binds tighter than ||, so this reads as (collider disabled and highLevel > 20) or
		// either reset flag equal to 1. For example, highLevel 25 with the collider already
		// enabled passes only through a reset flag.
		if (!BoxChallenge.enabled && MakeLevel.instance.highLevel > 20 || PlayerPrefs.GetInt("resetChallenge") == 1 || PlayerPrefs.GetInt("resetPlay") == 1)
		{
			Challenge1.color = Challenge2.color = Color.white;
			BoxChallenge.enabled = true;
			TipsUnlockChallenge.SetActive(false);
		}
	}

	public void DoneBuyHint()
	{
		StartCoroutine(ExitGetMoreHint());
		countHint = PlayerPrefs.GetInt("countHint");
		if (countHint > 0)
		{
			BGTextHint.SetActive(true);
			TextHint.text = "x" + countHint;
		}
	}

	public void _click_ExitHint()
	{
		MusicAndSoundsController.instance.isSoundButton = true;
		StartCoroutine(ExitGetMoreHint());
	}


	public void _click_FreeHint()
	{
		// The reward callback sets isClickHint, the same flag that spending a hint sets, so an ad
		// pays for one hint use without touching the count.
		UnityEvent onRewarded = new UnityEvent();
		onRewarded.AddListener(() =>
		{
			GameSetting.instance.isClickHint = true;
			StartCoroutine(ExitGetMoreHint());
		});
		BridgeController.instance.ShowRewardedAd(onRewarded, null);
		MusicAndSoundsController.instance.isSoundButton = true;
	}

	public void _click_BuyHint1()
	{
		MusicAndSoundsController.instance.isSoundButton = true;
		UnityStringEvent onPurchased = new UnityStringEvent();
		onPurchased.AddListener((string result) =>
		{
			// Rereads the stored value instead of the field; a stored 2 becomes 5.
			countHint = PlayerPrefs.GetInt("countHint") + 3;
			PlayerPrefs.SetInt("countHint", countHint);
			TextHint.text = "x" + countHint;
			BGTextHint.SetActive(true);
			StartCoroutine(ExitGetMoreHint());
		});
		BridgeController.instance.PurchaseProduct("poly_new_hint_3", onPurchased);
	}

	public void _click_BuyHint2()
	{
		MusicAndSoundsController.instance.isSoundButton = true;
		UnityStringEvent onPurchased = new UnityStringEvent();
		onPurchased.AddListener((string result) =>
		{
			countHint = PlayerPrefs.GetInt("countHint") + 7;
			PlayerPrefs.SetInt("countHint", countHint);
			TextHint.text = "x" + countHint;
			BGTextHint.SetActive(true);
			StartCoroutine(ExitGetMoreHint());
		});
		BridgeController.instance.PurchaseProduct("poly_new_hint_7", onPurchased);
	}

	public void _click_Hint()
	{
		MusicAndSoundsController.instance.isSoundButton = true;
		// The badge's visibility serves as the "has hints" test: hidden means no hints, so the
		// purchase panel opens.
		if (!BGTextHint.activeInHierarchy)
		{
			TwpGetMoreHint.PlayForward();
			TwpGetMoreHint.ResetToBeginning();
			GetMoreHint.SetActive(true);
			UIGamePlay.SetActive(false);
		}
		else
		{
			GameSetting.instance.isClickHint = true;
			// Spending the last hint (1 → 0) hides the badge, so the next tap opens the panel
			// instead.
			countHint--;
			PlayerPrefs.SetInt("countHint", countHint);
			if (countHint < 1)
			{
				BGTextHint.SetActive(false);
			}
			TextHint.text = "x" + countHint;
		}
		MakeLevel.instance.ReActiveTutorialInGame();
	}


	public void _click_Accept()
	{
		Debug.Log("_click_Accept");
		MusicAndSoundsController.instance.isSoundButton = true;
		MakeLevel.instance.ObjReward.SetActive(false);
		// Adds one to the field rather than to the stored value, then saves the field.
		countHint += 1;
		TextHint.text = "x" + countHint;
		BGTextHint.SetActive(true);
		PlayerPrefs.SetInt("countHint", countHint);
	}

	public void _click_x3Hint()//Xem VIDEO
	{
		Debug.Log("_click_x3Hint");
		MusicAndSoundsController.instance.isSoundButton = true;
		MakeLevel.instance.ObjReward.SetActive(false);
		UnityEvent onRewarded = new UnityEvent();
		onRewarded.AddListener(() =>
		{
			// Runs only when the ad reports a reward; closing the ad early grants nothing.
			countHint += 3;
			TextHint.text = "x" + countHint;
			BGTextHint.SetActive(true);
			PlayerPrefs.SetInt("countHint", countHint);
		});
		BridgeController.instance.ShowRewardedAd(onRewarded, null);
	}

	IEnumerator ExitGetMoreHint()
	{
		TwpGetMoreHint.PlayReverse();
		// Polls every frame and resumes once the tween component stops being active and enabled,
		// which relies on the tween disabling itself when the reverse play ends.
		yield return new WaitWhile(() => TwpGetMoreHint.isActiveAndEnabled);
		GetMoreHint.SetActive(false);
		UIGamePlay.SetActive(true);
		// Restores the badge after the panel closes if hints remain, for example after a purchase.
		if (countHint > 0)
		{
			BGTextHint.SetActive(true);
			TextHint.text = "x" + countHint;
		}
	}

	public void _click_RateNow()
	{
		// Saved before the store page opens, so ActivePanelRate stops showing the prompt.
		PlayerPrefs.SetInt("isRated", 1);
		MusicAndSoundsController.instance.isSoundButton = true;
		BridgeController.instance.RateGame(null);
	}

	public void _click_Later()
	{
		MusicAndSoundsController.instance.isSoundButton = true;
		PanelRate.SetActive(false);
	}

	public void ActivePanelRate()
	{
		Debug.Log("ActivePanelRate");
		// A missing key reads as 0, so the prompt appears until "Rate Now" is tapped.
		if (PlayerPrefs.GetInt("isRated") != 1)
			PanelRate.SetActive(true);
	}
}
