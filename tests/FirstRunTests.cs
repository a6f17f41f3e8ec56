using System.Linq;
using UnityEngine;
using Xunit;

// The first run: Hello, the tutorial, level select, changing worlds and choosing levels.
public class FirstRunTests
{
	// Hello on a first run: the intro line types out; the first tap completes it, the second closes it.
	static readonly string[] Intro = { "press Hello", "wait 4.1", "look", "tap DialogueBubble", "look", "tap DialogueBubble", "wait 2.5", "tap DialogueBubble", "wait 0.5", "look" };

	// The tutorial puzzle: a tap on each arrow's cell (world x-2.5, y-5), each line closed once spoken, then
	// free play, where key a pops every bubble for the win, the diploma and the final line.
	static readonly string[] Steps = {
		"tap 0.5 -1", "wait 1.5", "look", "tap DialogueBubble", "wait 0.5", "look",
		"tap -1.5 -1", "wait 2.5", "look", "tap DialogueBubble", "wait 0.5", "look", "tap DialogueBubble", "wait 0.5", "look", "tap DialogueBubble", "wait 0.5", "look",
		"tap -0.5 0", "wait 2", "look", "tap DialogueBubble", "wait 0.5", "look", "tap DialogueBubble", "wait 0.5", "look",
		"key a", "wait 7", "look", "tap DialogueBubble", "wait 1.5", "look"
	};

	static MainGameManager Game => MainGameManager.instance;

	// The "new" highlight over an arrow (child 0 of its group), shown for unplayed worlds off-screen that way.
	static bool Highlighted(GameObject arrow) => arrow.transform.parent.GetChild(0).localScale.x != 0;

	static void InOrder(string output, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts)
		{
			int found = output.IndexOf(part, at);
			Assert.True(found >= 0, "missing, or out of order: " + part);
			at = found + part.Length;
		}
	}

	// The secret unlock gesture in settings: every world and level open, the tutorial counted as done.
	static void UnlockAllToLevelSelect()
	{
		Play.Start();
		Play.Do("press SettingsButton", "press Unlock", "press Unlock", "press Unlock", "press Unlock", "press Unlock", "press Reset",
			"wait 2.5", "press CloseSettings", "wait 0.5", "press Hello", "wait 4");
		Assert.Equal(MainGameManager.GameMode.LEVEL_SELECT, Game.gameMode);
	}

	[Fact]
	public void TheTutorialOpensOnAFirstRunAndFinishesWithTutorialFinishedSaved()
	{
		Play.Start();
		string intro = Play.Do(Intro);
		string[] texts = intro.Split('\n').Where(l => l.StartsWith("DialogueText: ")).ToArray();
		Assert.NotEqual("DialogueText: TutorialStart", texts[0]);
		Assert.Equal("DialogueText: TutorialStart", texts[1]);
		InOrder(intro, "[analytics] Tutorial_1", "_mid", "DialogueText: TutorialStart", "[analytics] Tutorial_2",
			" 4 | . (happy) (sad) tears (happy) (happy)");

		string steps = Play.Do(Steps);
		InOrder(steps, "DialogueText: TutorialDialogue_0", " 4 | . happy (sad) . . .",
			"DialogueText: TutorialDialogue_3", "DialogueText: TutorialDialogue_5", "DialogueText: TutorialDialogue_6",
			" 5 | . . happy . . .", "DialogueText: TutorialDialogue_8", "DialogueText: TutorialDialogue_9",
			" 3 | tears . . happy sad sad", "[sound] diploma", "DialogueText: LevelWinDialogue_01", "MainStarCount: 000");
		Assert.Equal(MainGameManager.GameMode.LEVEL_SELECT, Game.gameMode);

		Play.Start(fresh: false);
		Assert.True(Game.gameData.tutorialFinished);
	}

	[Fact]
	public void ALossRestartsTheTutorialPuzzle()
	{
		Play.Start();
		Play.Do(Intro);
		GameObject first = Game.currentPuzzleObj;
		LevelManager.instance.YouLose();
		Play.Do("wait 1");
		Assert.NotEqual(first, Game.currentPuzzleObj);
		Assert.NotNull(Game.currentPuzzleObj.GetComponent<TutorialTapManager>());
		Assert.False(Game.gameData.tutorialFinished);
	}

	[Fact]
	public void LevelSelectAfterTheTutorialShowsALockedWorldsUnlockText()
	{
		Play.Start();
		Play.Do(Intro);
		string first = Play.Do(Steps);
		InOrder(first, "MainStarCount: 000", "WorldName: Socky", "LevelName: LevelName_01", "NewBadge: NEW!", "press Level0", "press Play", "press ArrowR");
		Assert.DoesNotContain("press Level1", first);
		Assert.All(Game.levelStars, star => Assert.True(star.gameObject.activeSelf));
		Assert.False(Highlighted(Game.R_characterArrow));
		Assert.Equal(new[] { "angry", "sad", "happy" }.OrderBy(n => n),
			Game.ThoughtBubblePanel.transform.GetChild(0).Cast<Transform>().Select(t => t.name).OrderBy(n => n));

		string locked = Play.Do("press ArrowR", "wait 1", "look");
		Assert.Contains("WorldName: ???", locked);
		Assert.Contains("LevelName: Unlocks at 3 stars", locked);
		Assert.DoesNotContain("press Play", locked);
		Assert.DoesNotContain("NEW!", locked);
		Assert.DoesNotContain("press Level0", locked);
		Assert.All(Game.levelStars, star => Assert.False(star.gameObject.activeSelf));
	}

	[Fact]
	public void ASwipeAndAnArrowChangeTheWorldWithinBounds()
	{
		UnlockAllToLevelSelect();
		int World() => Game.gameData.currentWorldIndex;
		Assert.True(Highlighted(Game.R_characterArrow));
		Assert.False(Highlighted(Game.L_characterArrow));

		Play.Do("drag 0 2 0.5 2", "wait 0.5");
		Assert.Equal(0, World());
		Play.Do("drag 3 2 -3 2", "wait 0.5");
		Assert.Equal(1, World());
		Play.Do("press ArrowR", "wait 0.5");
		Assert.Equal(2, World());
		Assert.Equal(-20, Game.Worlds.transform.position.x, 3);
		Assert.False(Highlighted(Game.R_characterArrow));
		Assert.True(Highlighted(Game.L_characterArrow));
		Play.Do("drag 3 2 -3 2", "wait 0.5");
		Assert.Contains("ArrowR is not interactable", Play.Do("press ArrowR", "wait 0.5"));
		Assert.Equal(2, World());
		Play.Do("drag -3 2 3 2", "wait 0.5", "press ArrowL", "wait 0.5", "drag -3 2 3 2", "wait 0.5");
		Assert.Equal(0, World());
		Assert.Equal(0, Game.Worlds.transform.position.x, 3);
		Assert.Equal(0, Game.gameData.GetCurrentLevelIndex());

		// A left press that lands on the first world, the arrow still shrinking, is spent there.
		Play.Do("press ArrowR", "wait 0.5", "press ArrowL", "wait 0.05", "press ArrowL", "wait 0.5", "press ArrowR", "wait 0.5");
		Assert.Equal(1, World());
	}

	[Fact]
	public void ChoosingALevelChangesTheSelectionAndItsTexts()
	{
		UnlockAllToLevelSelect();
		string chosen = Play.Do("press Level1", "wait 1", "look");
		Assert.Equal(1, Game.gameData.GetCurrentLevelIndex());
		Assert.Contains("LevelName: LevelName_02", chosen);
		Assert.Equal(ColorSheet.instance.StringToColor("level_selected"), Game.LevelStatusIcons.transform.GetChild(1).GetComponent<SpriteRenderer>().color);
		Assert.Equal(ColorSheet.instance.StringToColor("level_unlocked"), Game.LevelStatusIcons.transform.GetChild(0).GetComponent<SpriteRenderer>().color);
		Assert.Contains("skull", Game.ThoughtBubblePanel.transform.GetChild(0).Cast<Transform>().Select(t => t.name));

		// A beaten level shows its best (lowest) tap count; the others show nothing.
		LevelData beaten = Game.gameData.GetCurrentWorldData().levelDataList[0];
		beaten.beaten = true;
		beaten.lowScore = 7;
		string info = Play.Do("press TapsInfo", "wait 0.5", "look");
		Assert.Contains("TapsInfoLabel: ", info);
		Assert.Contains("Taps0: 7", info);
		Assert.DoesNotContain("Taps1: ", info);
		Assert.DoesNotContain("TapsInfoLabel: ", Play.Do("press TapsInfo", "wait 0.5", "look"));
	}
}
