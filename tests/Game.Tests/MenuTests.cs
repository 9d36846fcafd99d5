// The jobs that need no line drawn, through the example's scene: start, tap to play, settings, hints,
// purchases, challenge unlock, VIP, back to menu, rate, tips, the in-game hand, developer keys, cross
// promotion, the draggable button and interstitial ads.
using System.Globalization;
using System.Linq;
using LormeTix.Bridge;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
	/// <summary>
	/// Expression-bodied, so the singleton is read again on every access and each assertion sees
	/// whatever instance is current after the latest Start or Level call.
	/// </summary>
	static MusicAndSoundsController Sound => MusicAndSoundsController.instance;

	/// <summary>
	/// Start() with no preferences is a first launch, so the defaults checked on the next lines are
	/// the ones the game writes itself.
	/// </summary>
	[Fact]
	public void TheFirstStartSavesDefaultsAndSetsUpTheScreen()
	{
		Host h = Start();
		h.Wait(0.1f);
		// After a short wait the saved defaults must be music 1, volume 1, Level 1 and countHint
		// 0, in that key order.
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { "music", "volume", "Level", "countHint" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.False(Sound.AudioSourceMusic.mute);
		Assert.StartsWith("music", Sound.AudioSourceMusic.clip.name);
		Assert.NotNull(Field<UI2DSprite>(RandomBG.instance, "SprBG").sprite2D);
		// Single() also requires that exactly one GUI label was drawn.
		Assert.Contains("fps", GUI.labels.Single());
		Transform bg = PlayerLoop.Roots.First(r => r.name == "Background").transform;
		// Expected y scale is 10 / 19.2 ≈ 0.521, compared to three decimal places.
		Assert.Equal(10f / 19.2f, bg.localScale.y, 3);
		// Here the saved music and volume values are both 0, so both audio sources must start
		// muted.
		Start("isFirstGame=1 music=0 volume=0");
		Assert.True(Sound.AudioSourceMusic.mute && Sound.AudioSourceSounds.mute);
	}

	[Fact]
	public void TapToPlayBuildsTheSavedFlippedDiagonalBoard()
	{
		// Level(3) launches with a saved game at level 3, taps to play and waits two seconds for
		// the board to be built.
		Level(3);
		Assert.Equal("MapCheo(Clone)", MakeLevel.instance.Map.name);
		Assert.Equal("3", Field<UILabel>(MakeLevel.instance, "mLevel").text);
		Assert.Equal(10, Board.DotCount);
		// A negative y scale is what marks the board as flipped.
		Assert.True(Board.transform.localScale.y < 0);
		Vector3 c0 = Host.Cell(0).transform.position;
		// Cell 1 (next in the row) and cell 8 (start of the next row of eight) must lie at the
		// same distance from cell 0; that equal spacing is the diagonal layout.
		Assert.Equal(Vector3.Distance(c0, Host.Cell(1).transform.position), Vector3.Distance(c0, Host.Cell(8).transform.position), 3);
		// That shared spacing must also equal the board's KcThang value.
		Assert.Equal(Board.KcThang, Vector3.Distance(c0, Host.Cell(1).transform.position), 3);
	}

	[Fact]
	public void BoardsAreBuiltWhateverTheLocaleTheAnimalOrTheFirstCell()
	{
		// The current culture is saved so that the finally block can restore it even if an
		// assertion fails, and later tests keep their usual number formatting.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so this checks that the level's scale is still read
		// as -1.5 rather than being misparsed.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Level(3);
			Assert.Equal(-1.5f, Board.transform.localScale.y, 3);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		// The level's Animal field is replaced before tapping to play; the equal-spacing check
		// below must still hold.
		Level(13, "", "Animal", "ca");
		Vector3 c0 = Host.Cell(0).transform.position;
		Assert.Equal(Vector3.Distance(c0, Host.Cell(1).transform.position), Vector3.Distance(c0, Host.Cell(8).transform.position), 3);
		// The Map field is replaced by seven space-separated rows of eight characters; the board
		// must still have 10 dots.
		Host h = Level(3, "", "Map", "0Bwww000 0wbwR000 0wrww000 00000000 00000000 00000000 00000000");
		Assert.Equal(10, Board.DotCount);
		// Dragging through cells 1 to 4 must record exactly that path on the Blue line.
		h.Drag(1, 2, 3, 4);
		Assert.Equal(new[] { 1, 2, 3, 4 }, Path("Blue"));
	}

	[Fact]
	public void SettingsSwitchSoundsAndOpenTheAddresses()
	{
		Host h = Start();
		h.Call("_click_SettingSound");
		Assert.True(On("PanelSetting"));
		h.Call("_click_SetMusic");
		h.Call("_click_SetVolume");
		// A sum of 0 means both toggles were saved as off.
		Assert.Equal(0, PlayerPrefs.GetInt("music") + PlayerPrefs.GetInt("volume"));
		Assert.True(Sound.AudioSourceMusic.mute && Sound.AudioSourceSounds.mute);
		Assert.Equal("music_off_button", Field<UISprite>(GameSetting.instance, "UISprite_Music").spriteName);
		// Five buttons are pressed but only four URLs are expected, so one of them opens nothing.
		foreach (string click in new[] { "_click_Rate", "_click_Share", "_click_PrivacyPolicy", "_click_TermOfUse", "_click_RestorePurchase" })
		{
			h.Call(click);
		}
		Assert.Equal(4, Application.openedURLs.Count);
		Assert.Contains("http://studio.example/terms-of-service/", Application.openedURLs);
		// Call returns the refusal text when a button is still locked; the exit only works after
		// the half-second wait.
		Assert.Equal("_click_ExitSetting: the button is locked\n", h.Call("_click_ExitSetting"));
		h.Wait(0.5f);
		h.Call("_click_ExitSetting");
		h.Wait(0.6f);
		Assert.False(On("PanelSetting"));
		Assert.True(Field<BoxCollider>(GameSetting.instance, "BoxSetting").enabled);
	}

	[Fact]
	public void WithoutHintsTheHintButtonOpensGetMoreHints()
	{
		// No countHint is saved here, so the player has no hints and the button must open the
		// purchase panel instead.
		Host h = Level(1);
		h.Call("_click_Hint");
		Assert.True(On("GetMoreHint"));
		Assert.False(On("UIGamePlay"));
		h.Call("_click_ExitHint");
		h.Wait(0.5f);
		Assert.False(On("GetMoreHint"));
		Assert.True(On("UIGamePlay"));
	}

	[Fact]
	public void SpendingAHintShowsTheNextHintAndTheFirstReplays()
	{
		Host h = Level(1, "countHint=2");
		// A three-cell Red line is drawn first, so spending a hint must cut it back to cell 0.
		h.Drag(0, 1, 2);
		h.Call("_click_Hint");
		h.Wait(1f);
		Assert.True(Board.Hint[0].activeSelf && !Board.Hint[1].activeSelf);
		Assert.Equal(new[] { 0 }, Path("Red"));
		// The second hint spends the last one: the count reaches 0 and the hint counter background
		// is hidden.
		h.Call("_click_Hint");
		Assert.True(Board.Hint[1].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("countHint"));
		Assert.False(On("BGTextHint"));
	}

	[Fact]
	public void RewardedAdsEarnHints()
	{
		Host h = Level(1);
		h.Call("_click_Hint");
		// The rewarded ad must show the first hint after half a second and close the panel.
		h.Call("_click_FreeHint");
		h.Wait(0.5f);
		Assert.True(Board.Hint[0].activeSelf);
		Assert.False(On("GetMoreHint"));
		h.Call("_click_Accept");
		h.Call("_click_x3Hint");
		// After accepting and the x3 reward, the saved count and the label must both read 4.
		Assert.Equal(4, PlayerPrefs.GetInt("countHint"));
		Assert.Equal("x4", UIInGameController.instance.TextHint.text);
	}

	[Fact]
	public void PurchasesAnswerUnpaidAndGrantNothing()
	{
		Host h = Level(1, "countHint=2");
		// With the paid flag false, none of these changes the hint count or the VIP flag.
		foreach (string click in new[] { "_click_BuyHint1", "_click_BuyHint2", "_click_ADS", "_click_StartForFree" })
		{
			h.Call(click);
		}
		Assert.Equal("x2", UIInGameController.instance.TextHint.text);
		Assert.Equal(2, PlayerPrefs.GetInt("countHint"));
		Assert.Equal(0, PlayerPrefs.GetInt("isBuyVipAccess"));
		// The interstitial count is read before NextLevel so that exactly one additional show can
		// be asserted.
		int ads = BridgeController.instance.interstitialCount;
		h.Call("_click_NextLevel");
		Assert.Equal(ads + 1, BridgeController.instance.interstitialCount);
		// Once purchases report paid, BuyHint2 raises the count from 2 to 9.
		BridgeController.instance.SetPaidForTest(true);
		h.Call("_click_BuyHint2");
		Assert.Equal(9, PlayerPrefs.GetInt("countHint"));
	}

	[Fact]
	public void TheVipStateIsReadAtStartAndCancelledByHuyVip()
	{
		Host h = Start();
		BridgeController.instance.SetPaidForTest(true);
		h.Call("_click_StartForFree");
		Assert.False(On("ButtonVip"));
		// A new Host on the same preferences file relaunches with the saved VIP flag, showing it
		// is read at start.
		h = new Host(PlayerPrefs.path);
		Assert.Equal(1, GameSetting.isBuyVipAccess);
		Assert.False(On("ButtonVip"));
		h.Call("HuyVip");
		Assert.True(On("ButtonVip"));
		Assert.Equal(0, PlayerPrefs.GetInt("isBuyVipAccess"));
	}

	[Fact]
	public void ChallengeModeUnlocksPastLevelTwentyOrAfterAReset()
	{
		// Level 20 keeps challenge locked with its tip shown, level 21 unlocks it, and resetPlay=1
		// unlocks it even at level 2.
		Start("isFirstGame=1 Level=20");
		Assert.False(Field<BoxCollider>(GameSetting.instance, "BoxChallenge").enabled);
		Assert.True(On("TipsUnlockChallenge"));
		Start("isFirstGame=1 Level=21");
		Assert.True(Field<BoxCollider>(GameSetting.instance, "BoxChallenge").enabled);
		Assert.False(On("TipsUnlockChallenge"));
		Start("isFirstGame=1 Level=2 resetPlay=1");
		Assert.True(Field<BoxCollider>(GameSetting.instance, "BoxChallenge").enabled);
	}

	[Fact]
	public void TheVipPanelShowsItsDemoBoardAndStartForFreeClosesIt()
	{
		Host h = Start();
		h.Call("_click_Vip");
		Assert.True(On("VipObj"));
		// While the VIP panel is open, Board returns the demo board under the TutorialVip clone.
		GameController vip = Board;
		Assert.Equal("TutorialVip(Clone)", vip.transform.parent.name);
		h.Wait(4f);
		Assert.Equal(0, vip.DotCount);
		// Every active board's first line must hold only cells of that same board, so the demo and
		// the real board never share cells.
		foreach (GameController board in PlayerLoop.Roots.SelectMany(r => r.GetComponentsInTree<GameController>()).Where(g => g.isActiveAndEnabled))
		{
			Assert.All(board.AllColor[0].DotComplete, c => Assert.Same(board, c.GetComponentInParent<GameController>()));
		}
		h.Call("_click_ExitSetting");
		h.Wait(0.6f);
		h.Call("_click_Vip");
		// Reopening the panel must reuse the demo board, not add a second clone.
		Assert.Single(PlayerLoop.Roots.SelectMany(r => r.GetComponentsInTree<Transform>()), t => t.name == "TutorialVip(Clone)");
		h.Wait(0.6f);
		h.Call("_click_StartForFree");
		Assert.False(On("VipObj"));
		Assert.True(On("ButtonVip"));
	}

	[Fact]
	public void BackToMenuFadesAndReloadsTheScene()
	{
		Host h = Level(1);
		GameSetting before = GameSetting.instance;
		h.Call("_click_BackToMenu");
		// A second press must not start a second reload: only one GameSetting root remains
		// afterwards.
		h.Call("_click_BackToMenu");
		h.Wait(0.3f);
		// At 0.3 s the fade is mid-way, with alpha between 0.4 and 0.9.
		Assert.InRange(PlayerLoop.Roots.Single(r => r.name == "AutoFade").GetComponent<AutoFade>().alpha, 0.4f, 0.9f);
		h.Wait(1.5f);
		Assert.NotSame(before, GameSetting.instance);
		Assert.Single(PlayerLoop.Roots, r => r.name == "GameSetting");
		Assert.DoesNotContain(PlayerLoop.Roots, r => r.name == "AutoFade");
		Assert.True(On("TapToPlay"));
	}

	[Fact]
	public void RateNowOpensTheStoreAndStopsThePrompt()
	{
		Host h = Start();
		h.Call("ActivePanelRate");
		Assert.True(On("PanelRate"));
		h.Call("_click_RateNow");
		// After RateNow the saved isRated flag stops later prompts, and only one URL is opened.
		h.Call("_click_Later");
		h.Call("ActivePanelRate");
		Assert.False(On("PanelRate"));
		Assert.Equal(1, PlayerPrefs.GetInt("isRated"));
		Assert.Single(Application.openedURLs);
	}

	[Fact]
	public void TipsShowOnTheirLevelsThreeTimesAtMost()
	{
		Level(20);
		Assert.Equal("Let's go through it 2 times", MakeLevel.instance.TipsText.text);
		Assert.True(On("ObjTipsAgain"));
		// Showing the tip raises numTipsAgain from 0 to 1; at 3 it is no longer shown.
		Assert.Equal(1, PlayerPrefs.GetInt("numTipsAgain"));
		Level(20, "numTipsAgain=3");
		Assert.False(On("TipsText"));
	}

	[Fact]
	public void TheInGameHandComesAfterAMinuteWithoutAMove()
	{
		Host h = Level(1);
		// The hand must still be hidden at 57 s and shown by 59 s; a hint press hides it again.
		h.Wait(57f);
		Assert.False(On("ObjTutInGame"));
		h.Wait(2f);
		Assert.True(On("ObjTutInGame"));
		h.Call("_click_Hint");
		Assert.False(On("ObjTutInGame"));
	}

	[Fact]
	public void DeveloperKeysStepLevelsResetProgressAndZoom()
	{
		Host h = Level(1);
		// D moves one level up and A one level down, each reload given two seconds.
		h.Key("D");
		h.Wait(2f);
		Assert.Equal("2", Field<UILabel>(MakeLevel.instance, "mLevel").text);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		h.Key("A");
		h.Wait(2f);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		h.Key("Y");
		// Y sets the camera's orthographic size to 5.1.
		Assert.Equal(5.1f, Camera.main.orthographicSize, 3);
		h.Key("R");
		h.Wait(2f);
		h.Key("H");
		Assert.True(Board.Hint[0].activeSelf);
		// Every hint position must be assigned after H shows the hint.
		Assert.All(Board.Hint[0].GetComponent<SetPosHint>().PosHint, p => Assert.True(p != null));
		h.Key("B");
		h.Wait(1.5f);
		Assert.True(On("TapToPlay"));
	}

	[Fact]
	public void ThePromotionIconShowsOnTheMenuAndOpensTheStore()
	{
		Host h = Start();
		Assert.True(On("ButtonIcon"));
		Assert.NotNull(GameSetting.instance.sprIcon.sprite);
		h.Call("_click_Icon");
		Assert.Equal("market://details?id=com.lormetix.polyconnection", Application.openedURLs.Single());
		// Tapping to play hides the promotion icon.
		h.Call("_click_tapToPlay");
		Assert.False(On("ButtonIcon"));
	}

	[Fact]
	public void TheBannerShowsOnLevelSixteenAndOpensTheStore()
	{
		Host h = Level(16);
		Assert.True(On("ButtonBanner"));
		h.Call("_click_Banner");
		Assert.Single(Application.openedURLs);
		// Level 17 must not show the banner that level 16 shows.
		Level(17);
		Assert.False(On("ButtonBanner"));
	}

	[Fact]
	public void ThePromotionVideoShowsOnALaterStartAndCloses()
	{
		Host h = Start("isFirstGame=1 isFirstPlay=1");
		h.Wait(1.5f);
		Assert.True(On("ObjVideo"));
		Assert.False(On("ButtonIcon"));
		// The video silences the music by volume, not by mute, and closing it restores volume 1.
		Assert.Equal(0f, Sound.AudioSourceMusic.volume);
		h.Call("_click_ExitVideo");
		Assert.False(On("ObjVideo"));
		Assert.True(On("ButtonIcon"));
		Assert.Equal(1f, Sound.AudioSourceMusic.volume);
		h.Call("_click_BackToMenu");
		h.Wait(3f);
		Assert.True(On("TapToPlay"));
		Assert.False(On("ObjVideo"));
		// A fresh first launch must not show the video.
		Start().Wait(1.5f);
		Assert.False(On("ObjVideo"));
	}

	[Fact]
	public void TheIconCanBeDraggedWithoutCountingAsAClick()
	{
		Host h = Start();
		Transform icon = GameSetting.instance.ButtonIcon.transform;
		// Dragging the icon onto cell 0 moves it there and opens no URL; a plain tap then opens
		// one.
		h.Execute("drag ButtonIcon 0");
		Assert.Equal(Host.Cell(0).transform.position, icon.position);
		Assert.Empty(Application.openedURLs);
		h.Execute("tap ButtonIcon");
		Assert.Single(Application.openedURLs);
	}

	[Fact]
	public void InterstitialsShowOnTapToPlayAndNextLevel()
	{
		int before = BridgeController.instance.interstitialCount;
		Host h = Level(1);
		h.Call("_click_NextLevel");
		// Two shows are expected: one from tapping to play inside Level(1) and one from NextLevel.
		Assert.Equal(before + 2, BridgeController.instance.interstitialCount);
	}
}
