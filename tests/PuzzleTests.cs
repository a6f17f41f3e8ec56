using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Playing a puzzle to its end, the outro, leaving, damage and the review prompt.
public class PuzzleTests
{
	static MainGameManager Game => MainGameManager.instance;
	static LevelManager Level => LevelManager.instance;
	static GridManager Grid => GridManager.instance;

	// Level select on a first run with the tutorial done, as its end leaves it: world 1, level 1 selected.
	internal static void LevelSelect()
	{
		Play.Start();
		Game.gameData.tutorialFinished = true;
		Play.Do("press Hello", "wait 4");
	}

	// Play, then the start line closed; returns what showed while it spoke. inspector sets the spawned
	// level's fields before its Start, as a level authored so would have them.
	internal static string PlaySelected(System.Action<GameObject> inspector = null)
	{
		Play.Do("press Play");
		for (int frame = 0; frame < 100 && Game.currentPuzzleObj == null; frame++) Play.Do("wait 0.01");
		inspector?.Invoke(Game.currentPuzzleObj);
		return Play.Do("wait 1", "look", "tap DialogueBubble", "tap DialogueBubble", "wait 0.5");
	}

	// Puts these columns (bottom up: h happy, s sad, a angry, t tears, k skull) in place of the puzzle's bubbles.
	static void SetGrid(params string[] columns)
	{
		for (int x = 0; x < Grid.xCount; x++)
			for (int y = 0; y < Grid.yCount; y++)
			{
				if (Grid.GridArray[x, y] != null) Object.Destroy(Grid.GridArray[x, y].gameObject);
				Grid.GridArray[x, y] = null;
				if (x >= columns.Length || y >= columns[x].Length) continue;
				string kind = new[] { "happy", "sad", "angry", "tears", "skull" }["hsatk".IndexOf(columns[x][y])];
				Bubble b = Object.Instantiate(Game.AllBubbles[kind], Grid.transform).GetComponent<Bubble>();
				b.transform.localPosition = new Vector3(b.xAddress = x, b.yAddress = y);
				b.FadeIn();
				Grid.GridArray[x, y] = b;
			}
		Play.Do("wait 0.02"); // the old bubbles go at the frame's end
	}

	static string Column(int x)
	{
		return string.Concat(Grid.GetBubbleColumn(x).Select(b => b.nameID == "skull" ? 'k' : b.nameID[0]));
	}

	// A tap on a grid cell; the grid sits at (-2.5, -5).
	static string Tap(int x, int y)
	{
		return string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", x - 2.5f, y - 5);
	}

	[Fact]
	public void APuzzlePlaysFromTheStartLineToAWin()
	{
		LevelSelect();
		string start = PlaySelected();
		Assert.Contains("DialogueText: LevelStartDialogue_01", start);
		Assert.Contains("ScoreGoal: 6", start);
		Bubble[,] g = Grid.GridArray;
		for (int x = 0; x < 6; x++)
			for (int y = 0; y < 3; y++)
				Assert.False(x > 0 && g[x - 1, y].nameID == g[x, y].nameID || y > 0 && g[x, y - 1].nameID == g[x, y].nameID);

		// The angry at (1, 1) pops, the happy above drops into a row of three.
		SetGrid("sh", "sah", "ah", "ha", "sa", "as");
		Play.Do(Tap(1, 1));
		Assert.Equal("sh", Column(1));
		string match = Play.Do("wait 1", "look");
		Assert.Contains("TapsToStar: 7", match);
		Assert.Contains("Score: 3", match);
		Assert.Equal("s", Column(1));

		// Four more taps on top bubbles, nothing drops; the fifth tap brings a new line.
		string line = Play.Do(Tap(3, 1), Tap(4, 1), Tap(5, 1), Tap(0, 0));
		Assert.Contains("[sound] new_line", line);
		Assert.Equal(11, Grid.GridArray.Cast<Bubble>().Count(b => b != null));

		string win = Play.Do("key a", "wait 2", "look");
		Assert.True(Level.levelWon);
		Assert.Equal(FaceMood.FaceType.yaya, FaceMood.instance.faceMood);
		Assert.Contains("[sound] partyhorn", win);
		Assert.Contains("DialogueText: LevelWinDialogue_01", win);
	}

	[Fact]
	public void ALevelWithTwoKindsAWaveAtZeroAndNoLinesStartsAndPlays()
	{
		LevelSelect();
		string start = PlaySelected(level =>
		{
			// Two kinds and an even height: the columns alternate, so each column's top differs from its bottom.
			GridManager grid = level.GetComponent<GridManager>();
			grid.startingBubblePrefabList = new List<GameObject> { Game.AllBubbles["happy"], Game.AllBubbles["sad"] };
			grid.startingPuzzleHeight = 4;
			level.GetComponent<LevelManager>().popsTilNewLineDefault = 0;
			BubbleWaveChange wave = level.AddComponent<BubbleWaveChange>();
			wave.WaveListCombineMode = BubbleWaveChange.CombineMode.ReplaceSingleWave;
			wave.BubblePrefabs = new List<GameObject> { Game.AllBubbles["tears"] };
			wave.customWaveSound = wave.waveMessage = "";
		});
		Assert.Equal(24, Grid.GridArray.Cast<Bubble>().Count(b => b != null));
		Assert.Equal("tears", Level.GetWaveList().Single().name);
		string taps = Play.Do(Tap(0, 3), Tap(1, 3), Tap(2, 3), Tap(3, 3), Tap(4, 3), Tap(5, 3), "wait 1");
		Assert.DoesNotContain("Exception", start + taps);
		Assert.Equal(18, Grid.GridArray.Cast<Bubble>().Count(b => b != null));
	}

	[Fact]
	public void MatchesInRowsAndColumnsClearOnceScoreAndChain()
	{
		LevelSelect();
		PlaySelected();
		Level.goalTotalScore = 99;
		// Five angry up column 3 and three along row 0 share (3, 0); the sads clear and the happies drop
		// into a row of three: a combo. Skulls never match.
		SetGrid("ssshh", "h", "h", "aaaaa", "akkk", "a");
		Play.Do("wait 0.4");
		Assert.Equal("MEGA MATCH!", MiniDialogueBubble.instance._textData);
		Assert.Equal("hh", Column(0));
		Assert.Equal("kkk", Column(4));
		Play.Do("wait 1.5");
		Assert.Equal("2 x COMBO!", MiniDialogueBubble.instance._textData);
		Assert.Equal(13, Level.currentScore);
		Assert.Equal(new[] { "h", "", "", "", "kkk", "" }, Enumerable.Range(0, 6).Select(Column));
	}

	[Fact]
	public void TooHighSlowsTimeAndEitherRecoversOrLoses()
	{
		LevelSelect();
		PlaySelected();
		// Column 0 reaches row 7: sweat. The unshuffled line (happy sad angry, padded with happy) lifts it to row 8.
		SetGrid("satsashh", "a", "t", "s", "as");
		Assert.True(Game.sweatEffectShowing);
		Grid.dontRandomizeNewLines = true;
		string call = Play.Do("key d", "wait 0.3");
		Assert.Contains("[sound] close_call", call);
		Assert.Equal(0.7f, Time.timeScale);
		Assert.True(Game.inputFrozen);
		Play.Do("wait 3");
		Assert.Equal("CLOSE CALL!", MiniDialogueBubble.instance._textData);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Game.inputFrozen || Game.sweatEffectShowing || Level.levelEnded);

		// The same, but the new top makes no match: the level is lost.
		SetGrid("satsasht", "a", "t", "s", "as");
		Grid.dontRandomizeNewLines = true;
		string lost = Play.Do("key d", "wait 1.5");
		Assert.False(Level.levelEnded); // the first matchless pass only warns
		lost += Play.Do("wait 3", "look");
		Assert.True(Level.levelEnded && !Level.levelWon);
		Assert.Contains("[sound] boink", lost);
		Assert.Contains("DialogueText: LevelLoseDialogue_01", lost);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AnEndlessLevelGoesOnPastItsGoalAndIsWonWhenTooHigh()
	{
		LevelSelect();
		PlaySelected(level => level.GetComponent<LevelManager>().EndlessLevel = true);
		Level.AddScore(7);
		Play.Do("wait 1");
		Assert.True(Level.EndlessLevelGoalMet);
		Assert.Equal(7, Level.currentScore);
		Assert.False(Level.levelEnded);

		SetGrid("satsasht", "a", "t", "s", "as");
		Grid.dontRandomizeNewLines = true;
		string won = Play.Do("key d", "wait 4");
		Assert.True(Level.levelWon);
		Assert.DoesNotContain("[sound] boink", won);
		Assert.True(Game.waitForLevelOutro);
	}

	// Back to level select, then each wave's list and custom sound, for the first waves of a level.
	static string Waves(int world, int level, int waves)
	{
		Game.SwitchToLevelSelectMode();
		Play.Do("wait 1");
		Game.gameData.currentWorldIndex = world;
		Game.gameData.worldDataList[world].unlocked = true;
		Game.ChooseLevel(level);
		PlaySelected();
		string seen = "";
		for (int wave = 1; wave <= waves; wave++)
		{
			Grid.tempWaveSound = "";
			Level.wave_count = wave;
			Level.UpdateWaveList();
			seen += string.Join(" ", Level.GetWaveList().Select(b => b.name)) + " " + Grid.tempWaveSound + "|";
		}
		Play.Do("wait 0.1");
		return seen;
	}

	[Fact]
	public void WaveChangesAddRemoveAndReplace()
	{
		LevelSelect();
		Assert.Equal("happy sad angry |happy sad angry |happy happy_wave|happy sad angry |happy sad angry |happy happy_wave|", Waves(0, 2, 6));
		Assert.Equal("happy sad angry skull |sad angry skull |sad angry skull |", Waves(0, 3, 3));
		Assert.Equal("happy sad angry teeth_open |happy sad angry teeth_open |sad angry tears teeth_open memory_wave|sad angry tears teeth_open |", Waves(1, 1, 4));
		Assert.Equal("I don't remember...", MiniDialogueBubble.instance._textData);
		Assert.Contains(Grid.ShuffleWaveList(Level.GetWaveList()), b => b.GetComponent<Bubble>().matchID == "teeth");
		Assert.EndsWith("|happy angry tears angry_shield |happy angry tears angry_shield happy party_horn|", Waves(1, 2, 5));
		Assert.Equal("HAPPY BIRTHDAY!", MiniDialogueBubble.instance._textData);
	}

	[Fact]
	public void AWinShowsTheOutroUnlocksAndKeepsTheBest()
	{
		LevelSelect();
		PlaySelected();
		string outro = Play.Do(Tap(0, 2), Tap(1, 2), "key a", "wait 3", "look");
		Assert.Contains("OutroText: Tap total: 2", outro);
		Assert.Contains("ThreeStarReq: <8", outro);
		Assert.Contains("TwoStarReq: <15", outro);
		Assert.All(Game.LevelOutroStars, star => Assert.Equal(ColorSheet.instance.StringToColor("star_on"), star.color));
		Assert.Contains("MainStarCount: 003", outro);
		Assert.Contains("NewClientBadge: New\nPatient\nUnlocked!", outro);
		Assert.DoesNotContain("Rate App IF", outro);
		GameData data = Game.gameData;
		Assert.True(data.worldDataList[1].unlocked && data.worldDataList[1].levelDataList[0].unlocked);
		Assert.True(data.worldDataList[0].levelDataList[1].unlocked);

		// Tapping the outro closes it; the next level bounces; the line closed, level select.
		Play.Do("tap Outro");
		Assert.Equal(-1, Game.LevelOutroState);
		string back = Play.Do("wait 1", "tap DialogueBubble", "wait 1");
		Assert.Contains("[sound] woosh", back);
		Assert.Equal(MainGameManager.GameMode.LEVEL_SELECT, Game.gameMode);
		Assert.Equal(1, data.GetCurrentLevelIndex());

		// Level 1 again in fewer taps: the best-score badge.
		string again = Play.Do("press Level0", "press Play", "wait 1", "tap DialogueBubble", "tap DialogueBubble", "wait 0.5", "key a", "wait 3", "look");
		Assert.Contains("BestScoreBadge: New\nBest\nScore", again);
		Assert.Equal(0, data.worldDataList[0].levelDataList[0].lowScore);
		Play.Do("tap Outro");
		Assert.Equal(-1, Game.LevelOutroState);
	}

	[Fact]
	public void TappingTheCharacterLeavesThePuzzle()
	{
		LevelSelect();
		PlaySelected();
		Play.Do("tap Socky");
		Assert.Equal(MainGameManager.GameMode.PUZZLE, Game.gameMode);
		Play.Do("wait 0.5");
		Assert.Equal(MainGameManager.GameMode.LEVEL_SELECT, Game.gameMode);
		Assert.True(Game.currentPuzzleObj == null);
		Assert.Equal("to_level_select", Game.Socky.GetComponentInChildren<Animator>().state);
	}

	[Fact]
	public void HurtFlashesHealthCapsAndDeathComesAtExactlyZero()
	{
		Play.Start();
		Transform socky = Game.Socky.transform.GetChild(0);
		Player player = socky.GetComponent<Player>();
		Health health = socky.GetComponent<Health>();
		SpriteRenderer body = socky.GetComponentInChildren<SpriteRenderer>();
		health.Hurt(1);
		Assert.Equal(2, health.health);
		Assert.Equal(2, socky.GetComponent<Animator>().GetInteger("health"));
		health.Hurt(-5);
		Assert.Equal(3, health.health);
		Assert.Equal(3, socky.GetComponent<Animator>().GetInteger("health"));

		player.Hurt(1);
		Play.Do("wait 0.3");
		Assert.Equal(ColorSheet.instance.StringToColor("pDamage").ToString(), body.color.ToString());
		Play.Do("wait 1.1");
		Assert.Equal(ColorSheet.instance.StringToColor("player").ToString(), body.color.ToString());

		health.Hurt(4);
		player.Hurt(0);
		Assert.False(player.isDead);
		health.Hurt(-1);
		player.Hurt(0);
		Play.Do("wait 1.6");
		Assert.True(player.isDead);
		Assert.False(socky.GetComponent<Collider2D>().enabled);
		Assert.Equal(0, body.color.a);
		Assert.True(socky.localScale.x < 1);
	}

	[Fact]
	public void TheReviewPromptIsAskedOnceAtTenStars()
	{
		VoxelBusters.NativePlugins.NPSettings.Utility.RateMyApp.IsEnabled = true; // a new install
		LevelSelect();
		foreach (LevelData level in Game.gameData.worldDataList[0].levelDataList.Skip(1).Take(3))
			level.beaten = (level.levelStars = 3) > 0;
		PlaySelected();
		string first = Play.Do("key a", "wait 3");
		Assert.Single(first.Split('\n'), line => line == "[review] asks the player for a review");
		Assert.Equal(1, PlayerPrefs.GetInt("RateMeFirstTime"));

		Play.Start(fresh: false);
		Play.Do("press Hello", "wait 4");
		PlaySelected();
		string later = Play.Do("key a", "wait 3");
		Assert.Contains("--- Rate App ---", later);
		Assert.DoesNotContain("Rate App IF", later);
	}
}
