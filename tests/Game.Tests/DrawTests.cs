// Drawing lines through the example's scene: the rules of DotController and the jobs that need a line.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class DrawTests
{
	[Fact]
	public void DrawingFillsDotsAndDraggingBackOrTappingCutsTheLine()
	{
		Host h = Level(1);
		// DotCount is the number of dots still owed; the first dragged cell is the line's start,
		// so a drag over four cells lowers it by three.
		int owed = Board.DotCount;
		h.Drag(0, 1, 2, 3);
		Assert.Equal(new[] { 0, 1, 2, 3 }, Path("Red"));
		Assert.Equal(owed - 3, Board.DotCount);
		Assert.Equal("0", Host.Cell(3).tag);
		// Dragging from the end back onto the cell before it cuts the last cell off, and cell 3's
		// tag goes from "0" back to "1".
		h.Drag(3, 2);
		Assert.Equal(new[] { 0, 1, 2 }, Path("Red"));
		Assert.Equal("1", Host.Cell(3).tag);
		// Tapping 1 keeps the line up to and including that cell, leaving 0 and 1, so only one dot
		// is filled against the starting count.
		h.Tap(1);
		Assert.Equal(new[] { 0, 1 }, Path("Red"));
		Assert.Equal(owed - 1, Board.DotCount);
	}

	[Fact]
	public void ALineTakesOnlyOpenNeighboursOfItsColourFromItsEnd()
	{
		Host h = Level(1);
		// The drag runs on to 10, but the line stops at 9 and cell 10 stays open.
		h.Drag(24, 16, 8, 9, 10);
		Assert.Equal(new[] { 24, 16, 8, 9 }, Path("Blue"));
		// Three drags that break the rule: into cell 9, which Blue holds, from 1 to cell 3, which
		// is not beside it, and from the start to 2; none changes Red's 0, 1.
		h.Drag(0, 1, 9);
		h.Drag(1, 3);
		h.Drag(0, 2);
		Assert.Equal(new[] { 0, 1 }, Path("Red"));
		Assert.Equal("1", Host.Cell(10).tag);
		Assert.Equal("1", Host.Cell(2).tag);
	}

	[Fact]
	public void AgainDotsTakeTwoPassesAndTheAgainStartOneMore()
	{
		Host h = Level(4);
		h.Drag(1, 9, 17);
		Assert.Equal("1", Host.Cell(17).tag);
		// This drag starts from 17, the end of the first line, so that line carries on; once the
		// third drag crosses 17 again its tag becomes "0", and after it no dot is owed.
		h.Drag(17, 25, 26, 27, 19, 11, 3);
		h.Drag(24, 16, 17, 18, 10, 2, 1, 0, 8);
		Assert.Equal("0", Host.Cell(17).tag);
		Assert.Equal("0", Host.Cell(1).tag);
		Assert.Equal(0, Board.DotCount);
	}

	[Fact]
	public void TwoPrimariesMakeTheMixLineAndCuttingOneTakesItBack()
	{
		Host h = Level(5);
		h.Drag(0, 1, 2, 10);
		h.Drag(3, 11, 19, 18, 10);
		// Both lines end on 10; a drag from 10 then makes the Orange line from there, and one dot
		// is still owed.
		h.Drag(10, 9, 8, 16);
		Assert.Equal(new[] { 10, 9, 8, 16 }, Path("Orange"));
		Assert.Equal(1, Board.DotCount);
		// Tapping 2 cuts the first line back before 10, so the Orange line goes inactive and 10
		// and 9 are open again.
		h.Tap(2);
		Assert.DoesNotContain(Board.AllColor, l => l.gameObject.activeSelf && l.name.Trim() == "Orange");
		Assert.Equal("1", Host.Cell(10).tag);
		Assert.Equal("1", Host.Cell(9).tag);
	}

	[Fact]
	public void ASlideDotCarriesTheLineOnAndATapUndoesIt()
	{
		Host h = Level(6);
		h.Drag(16, 17, 18, 19, 27, 26);
		// The drag ends on 26 but the line reaches 25, one cell past the last one dragged.
		Assert.Equal(new[] { 16, 17, 18, 19, 27, 26, 25 }, Path("Blue"));
		// Tapping 26 takes back both 26 and 25, leaving the line ending at 27, with 25 open again.
		h.Tap(26);
		Assert.Equal(new[] { 16, 17, 18, 19, 27 }, Path("Blue"));
		Assert.Equal("1", Host.Cell(25).tag);
	}

	[Fact]
	public void AJumpFillsBothEndsAndTheLineGoesOnFromTheOther()
	{
		Host h = Level(7);
		h.Drag(16, 17, 18, 19, 27, 24, 25, 26);
		Assert.Equal("0", Host.Cell(24).tag);
		// The line jumps from 27 to 24: cell 24 fills, and 25 and 26 are recorded on the copy
		// line, which starts at 24.
		Assert.Equal(new[] { 24, 25, 26 }, Board.AllColor.First(l => l.isCopy).DotComplete.Select(c => Host.Cells().IndexOf(c)));
		// Tapping 19 frees 27, whose image turns white again, frees 24 and removes the copy line.
		h.Tap(19);
		Assert.Equal("1", Host.Cell(24).tag);
		Assert.Equal("1", Host.Cell(27).tag);
		Assert.Equal(Color.white, Host.Cell(27).GetComponent<UnityEngine.UI.Image>().color);
		Assert.DoesNotContain(Board.AllColor, l => l.isCopy);
		Solve(h, new[] { 0, 1, 2, 3, 11, 10, 9, 8 }, new[] { 19, 27, 24, 25, 26 });
		h.Wait(13f);
		// After the 13-second wait the next level is built, so the label reads one above level 7.
		Assert.Equal("8", Field<UILabel>(MakeLevel.instance, "mLevel").text);
	}

	[Fact]
	public void TheMenuDemoPlaysEachBoardAndResetsIt()
	{
		Host h = Start();
		// After 4.5 seconds the demo has filled the first board; two seconds later that board is
		// back to one filled cell on its first line and the second board is shown.
		h.Wait(4.5f);
		GameController demo0 = Board;
		Assert.Equal("Demo Board 0", demo0.transform.parent.name);
		Assert.Equal(0, demo0.DotCount);
		h.Wait(2f);
		Assert.Single(demo0.AllColor[0].DotComplete);
		Assert.True(On("Demo Board 1"));
		h.Wait(2.5f);
		Assert.Equal(0, Named("Demo Board 1").GetComponentInChildren<GameController>().DotCount);
	}

	/// <summary>
	/// Searches every transform below the scene's root objects in root order; First throws if no
	/// name matches.
	/// </summary>
	static GameObject Named(string name) => PlayerLoop.Roots.SelectMany(r => r.GetComponentsInTree<Transform>()).First(t => t.name == name).gameObject;

	static void Solve(Host h, params int[][] lines)
	{
		foreach (int[] line in lines)
		{
			h.Drag(line);
		}
	}

	/// <summary>
	/// Three lines that solve level 1, each given from its start cell.
	/// </summary>
	static readonly int[][] Level1 = { new[] { 0, 1, 2, 3, 11, 10, 9, 8 }, new[] { 24, 25, 17, 16 }, new[] { 27, 26, 18, 19 } };

	[Fact]
	public void AWinSavesTheLevelAndBuildsTheNext()
	{
		Host h = Level(1);
		Solve(h, Level1);
		Assert.True(Board.flag_Win);
		Assert.Contains(UIInGameController.instance.TextPass.text, new[] { "Perfect", "Excellent", "Great" });
		// The reached level is saved at once, but the next board is only built after the 13-second
		// wait.
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Contains("win", MusicAndSoundsController.instance.AudioSourceSounds.played);
		Assert.Contains(Field<System.Collections.Generic.List<ParticleSystem>>(EffectPool.instance, "Particle_Win"), p => p.isPlaying);
		Assert.Contains(Field<System.Collections.Generic.List<ParticleSystemRenderer>>(EffectPool.instance, "ParticleSystemRenderer_Win2"), r => r.material?.name == "diRaDots");
		h.Wait(13f);
		Assert.Equal("2", Field<UILabel>(MakeLevel.instance, "mLevel").text);
		Assert.Equal("MapCheo(Clone)", MakeLevel.instance.Map.name);
	}

	[Fact]
	public void TheNamedAnimalFollowsItsLevel()
	{
		Host h = Level(2);
		Solve(h, new[] { 0, 8, 9, 10, 11, 3 }, new[] { 19, 27, 26, 18, 17, 16, 24, 25, 2, 1 });
		h.Wait(3f);
		Assert.True(On("rua(Clone)"));
	}

	[Fact]
	public void ReplayAndResetTakeTheLinesBackToTheirStart()
	{
		Host h = Level(1);
		h.Drag(0, 1, 2);
		h.Drag(24, 25);
		// Replay needs a second before each line is back at its start cell; _click_reset below
		// does the same at once and restores the full count of 13.
		h.Call("_click_RePlay");
		h.Wait(1f);
		Assert.Equal(new[] { 0 }, Path("Red"));
		Assert.Equal(new[] { 24 }, Path("Blue"));
		h.Drag(27, 26, 18);
		h.Call("_click_reset");
		Assert.Equal(new[] { 27 }, Path("Green"));
		Assert.Equal(13, Board.DotCount);
	}

	[Fact]
	public void AChallengeBoardIsPlayedAndItsProgressSaved()
	{
		Host h = Start("isFirstGame=1 Level=21 LevelChallenger=1");
		h.Call("_click_Challenger");
		h.Wait(2f);
		Assert.Equal("Challenge 1(Clone)", MakeLevel.instance.Map.name);
		h.Drag(0, 1, 2, 3, 4, 5);
		// One finished challenge line raises LevelChallenger to 2 while Level stays 21.
		Assert.Equal(2, PlayerPrefs.GetInt("LevelChallenger"));
		Assert.Equal(21, PlayerPrefs.GetInt("Level"));
		h.Wait(13f);
		Assert.Equal("Challenge 2(Clone)", MakeLevel.instance.Map.name);
	}

	[Fact]
	public void AfterTheLastLevelComesSoonAndResetGoesBackToLevelOne()
	{
		Host h = Level(735);
		Solve(h, new[] { 0, 1, 2, 3, 4, 5, 13, 12, 11, 10, 9, 8 }, new[] { 16, 17, 18, 19, 20, 21, 29, 28, 27, 26, 25, 24 }, new[] { 32, 33, 34, 35, 36, 37 });
		h.Wait(13f);
		// After the last level is won, the coming-soon label shows and the hint button stays
		// hidden; reset returns to level 1.
		Assert.True(MakeLevel.instance.TwAComingSoon.GetComponent<UILabel>().color.a > 0f);
		Assert.False(UIInGameController.instance.ButtonHint.activeSelf);
		h.Call("_click_Reset");
		h.Wait(2f);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("1", Field<UILabel>(MakeLevel.instance, "mLevel").text);
		Assert.Equal(13, Board.DotCount);
		h = Level(736);
		// Level 736 also hides the hint button, which comes back only after a reset.
		Assert.False(UIInGameController.instance.ButtonHint.activeSelf);
		h.Call("_click_Reset");
		h.Wait(2f);
		Assert.True(UIInGameController.instance.ButtonHint.activeSelf);
		h = Level(3, "countHint=1");
		h.Call("_click_Reset");
		h.Wait(2f);
		h.Call("_click_Hint");
		h.Wait(1f);
		Assert.True(Board.Hint[0].activeInHierarchy);
	}

	[Fact]
	public void TheRatePromptComesWithLevelFifteen()
	{
		Host h = Level(14);
		Solve(h, new[] { 0, 1, 2, 10, 18, 17, 16, 24, 25, 26, 27, 19 }, new[] { 8, 9, 10, 11, 3 });
		h.Wait(3f);
		Assert.True(On("PanelRate"));
		h.Call("_click_Later");
		Assert.False(On("PanelRate"));
	}

	[Fact]
	public void QcModeSolvesTheBoardFromItsHints()
	{
		Host h = Start("isFirstGame=1 Level=1");
		// With QC on, pressing G lets the game solve the board from its hints within 15 seconds
		// and save level 2.
		h.Set("QC", "isQC", "True");
		h.Call("_click_tapToPlay");
		h.Wait(1f);
		h.Key("G");
		h.Wait(15f);
		Assert.True(Board.DotCount <= 0);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void FillsAndUndoesPlayPooledEffectsAndSounds()
	{
		Host h = Level(1);
		h.Drag(0, 1);
		var pool = Field<System.Collections.Generic.List<ParticleSystem>>(EffectPool.instance, "Particle_In");
		Assert.Contains(pool, p => p.isPlaying);
		h.Drag(1, 0);
		Assert.Contains(Field<System.Collections.Generic.List<ParticleSystem>>(EffectPool.instance, "Particle_Out"), p => p.isPlaying);
		// Only sounds naming "dot" are compared, in order: one for the fill, then one for the
		// undo.
		Assert.Equal(new[] { "in dot", "out dot" }, MusicAndSoundsController.instance.AudioSourceSounds.played.Where(s => s.Contains("dot")));
	}
}
