/*
 * Builds every bubble and level prefab, once. Bubbles go into a name-keyed dictionary and are
 * registered with the engine under "Bubbles/" plus their name. Level lists are built from that
 * dictionary, so a bubble must exist before any level names it. Level makes a 6 by 10 grid prefab
 * with a LevelManager, numbers it by its place in its world's list and appends it there. Wave adds
 * one BubbleWaveChange to a level. The tutorial is a level with world -1, kept out of Worlds and
 * filled with pre-placed bubbles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Mode = BubbleWaveChange.CombineMode;

// The level and bubble prefabs of the game scene, authored as the inspector would.
static class Levels
{
	/// <summary>
	/// Null until Create runs.
	/// </summary>
	public static GameObject TutorialPuzzle;
	/// <summary>
	/// Indexes 0 to 2 become LevelManager.world values 1 to 3.
	/// </summary>
	public static List<GameObject>[] Worlds;
	public static GameObject LevelTextPrefab;

	/// <summary>
	/// Keyed by nameID. A repeated name would replace the earlier entry.
	/// </summary>
	static Dictionary<string, GameObject> bubbles = new Dictionary<string, GameObject>();

	public static void Create()
	{
		// Worlds is set right after this check, so any later call returns here.
		if (Worlds != null) return;
		Worlds = new[] { new List<GameObject>(), new List<GameObject>(), new List<GameObject>() };

		// For these four kinds, the name and the match ID are the same.
		foreach (string kind in new[] { "happy", "sad", "angry", "tears" })
			NewBubble(kind, kind);
		NewBubble("skull", "").limitOnePerWave = true;
		// Both teeth bubbles share the match ID "teeth".
		NewBubble("teeth_open", "teeth").appearEveryWave = true;
		NewBubble("teeth_open_L", "teeth");
		// The shield bubble matches as angry.
		Bubble shield = NewBubble("angry_shield", "angry");
		shield.dontClickPop = true;
		shield.gameObject.AddComponent<BubbleAttributes>().isShielded = true;
		shield.gameObject.AddComponent<IconColor>().initColorString = "angry";

		// Made before any level, because Level copies it into each one.
		LevelTextPrefab = Prefab("LevelText");
		LevelTextPrefab.AddComponent<Text>();
		Child(LevelTextPrefab, "Underline").AddComponent<SpriteRenderer>();

		// Positional values: starting height 3, 5 pops per line, a two-star count of 15 and a
		// three-star count of 8.
		Level(0, "1_intro-booze", 3, 5, 15, 8, "happy", "sad", "angry").goalTotalScore = 6;
		LevelManager l = Level(0, "2_pills-booze", 4, 4, 20, 12, "happy", "sad", "angry", "tears");
		// A goal by bubble type also sets the total it counts toward, which the score panel shows.
		l.goalBubbleScoresStrings.Add("sad_6");
		l.goalTotalScore = 6;
		Wave(l, 2, Mode.Add, "skull");
		l = Level(0, "3_forest_fun", 4, 4, 25, 15, "happy", "sad", "angry");
		l.goalTotalScore = 15;
		// A repeating, non-random wave from wave 3, with an increment of 3.
		BubbleWaveChange w = Wave(l, 3, Mode.ReplaceSingleWave, "happy");
		w.repeating = w.isNotRandom = true;
		w.wave_increment = 3;
		w.customWaveSound = "happy_wave";
		l = Level(0, "4_dark_times", 5, 3, 30, 18, "happy", "sad", "angry", "skull");
		l.goalBubbleScoresStrings.AddRange(new[] { "sad_6", "angry_6" });
		l.goalTotalScore = 12;
		Wave(l, 2, Mode.Remove, "happy");
		Level(0, "5_drugs_review", 5, 3, 35, 22, "happy", "sad", "angry", "tears", "skull").goalTotalScore = 24;

		l = Level(1, "1_intro-feelings", 4, 4, 20, 12, "happy", "sad", "teeth_open");
		l.goalTotalScore = 12;
		l.previewBubbleSpeed = 12;
		// The preview centre is the same prefab object the dictionary holds.
		l.centerPreviewBubble = bubbles["teeth_open"];
		l = Level(1, "2_more-feelings", 4, 4, 24, 14, "happy", "sad", "angry", "teeth_open");
		l.goalBubbleScoresStrings.Add("teeth_9");
		l.goalTotalScore = 9;
		w = Wave(l, 3, Mode.ReplaceWaveList, "sad", "angry", "tears", "teeth_open");
		w.waveMessage = "I don't remember...";
		w.customWaveSound = "memory_wave";
		l = Level(1, "3_Repressed.easy", 5, 3, 28, 16, "happy", "angry", "tears");
		l.goalTotalScore = 18;
		Wave(l, 2, Mode.Add, "angry_shield");
		w = Wave(l, 5, Mode.Add, "happy");
		w.waveMessage = "HAPPY BIRTHDAY!";
		w.customWaveSound = "party_horn";
		l = Level(1, "4_Gifts", 4, 3, 30, 18, "happy", "sad", "angry", "teeth_open");
		l.goalBubbleScoresStrings.Add("happy_9");
		l.goalTotalScore = 9;
		Wave(l, 1, Mode.Add, "angry_shield");
		Level(1, "5_Clowntime", 5, 3, 35, 22, "happy", "angry", "tears", "skull", "teeth_open").goalTotalScore = 27;

		l = Level(2, "1_fastdrops.intro", 3, 2, 25, 15, "happy", "sad", "angry", "tears");
		l.goalTotalScore = 12;
		l.previewBubbleSpeed = 16;
		Level(2, "2_fastdrops.harder", 4, 2, 30, 20, "happy", "sad", "angry", "tears", "skull").goalTotalScore = 18;
		Level(2, "3_clocks.intro", 3, 2, 30, 18, "happy", "sad", "angry", "teeth_open").goalTotalScore = 18;
		Level(2, "4_clocks.hard", 4, 2, 35, 22, "sad", "angry", "tears", "teeth_open", "skull").goalTotalScore = 21;
		Level(2, "5_final_pop", 5, 2, 40, 25, "happy", "sad", "angry", "tears", "skull").goalTotalScore = 27;

		// The tutorial: pre-placed bubbles, columns bottom to top (H happy, S sad, A angry, T tears).
		// Tapping (3,4) makes a row of happy on row 4, (1,4) a column of angry, (2,5) a column of sad;
		// the first new line comes with the fourth tap, in free play.
		l = Level(-1, "tutorial(pre-defined)", 0, 4, 20, 10, "happy", "sad", "angry", "tears");
		// World -1 gives level 0, no place in Worlds and startsUnlocked false. The starting height
		// is 0.
		l.goalTotalScore = 24;
		l.LevelLoseDialogue = "If feelings pile up too high, you lose. That's ok, try again!";
		TutorialPuzzle = l.gameObject;
		// Columns have 4, 6, 7, 6, 5 and 5 bubbles. That is six columns for xCount 6, and at most
		// 7 rows, under yCount 10.
		string[] columns = { "AAHT", "SHAAHA", "HATSSHS", "THSHTH", "STASH", "TSHSH" };
		for (int x = 0; x < columns.Length; x++)
			for (int y = 0; y < columns[x].Length; y++)
			{
				// The letter's index in "HSAT" picks the kind, so 'T' gives 3, which is tears. Any
				// other letter gives -1, and indexing the array then throws.
				string kind = new[] { "happy", "sad", "angry", "tears" }["HSAT".IndexOf(columns[x][y])];
				// Each bubble is a child of the level, placed one unit per cell from the level's
				// origin at (-2.5, -5).
				Bubble b = Object.Instantiate(bubbles[kind], TutorialPuzzle.transform).GetComponent<Bubble>();
				b.transform.localPosition = new Vector3(x, y);
				b.xAddress = x;
				b.yAddress = y;
			}
		// Added only after every bubble is placed.
		TutorialTapManager tutorial = TutorialPuzzle.AddComponent<TutorialTapManager>();
		tutorial.diploma_prefab = Prefab("diploma");
		tutorial.diploma_prefab.AddComponent<Image>();
	}

	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Engine.MakePrefab(go);
		return go;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static Bubble NewBubble(string nameID, string matchID)
	{
		// Registered as a prefab. Layer 8 is the bubble layer in ClickManager's masks, and a
		// radius of 0.5 fills one unit cell.
		GameObject go = Prefab(nameID);
		go.layer = 8;
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		go.AddComponent<CircleCollider2D>().radius = 0.5f;
		Bubble b = go.AddComponent<Bubble>();
		b.nameID = nameID;
		b.matchID = matchID;
		b.bubbleSprites = new[] { sprite };
		bubbles[nameID] = go;
		Engine.AddResource("Bubbles/" + nameID, go);
		return b;
	}

	// A 6 x 10 level (row 7 sweats, row 9 is too high); the first world's first level starts unlocked,
	// other worlds' first levels open with their world.
	static LevelManager Level(int world, string name, int height, int popsPerLine, int twoStars, int threeStars, params string[] kinds)
	{
		// The level number is taken from the list's count before the append. For example, the
		// third call for world 1 gives level 3.
		GameObject go = Prefab(name);
		// The grid's bottom-left corner, so 6 columns span x -2.5 to 3.5 in cell units.
		go.transform.position = new Vector3(-2.5f, -5f);
		GridManager grid = go.AddComponent<GridManager>();
		grid.xCount = 6;
		grid.yCount = 10;
		grid.startingPuzzleHeight = height;
		grid.matchCount = 3;
		grid.startingBubblePrefabList = List(kinds);
		grid.tempWaveSound = grid.tempWaveMessage = "";
		LevelManager l = go.AddComponent<LevelManager>();
		l.world = world + 1;
		l.level = world < 0 ? 0 : Worlds[world].Count + 1;
		// Only world 0's first level starts unlocked.
		l.startsUnlocked = world == 0 && l.level == 1;
		l.popsTilNewLineDefault = popsPerLine;
		l.twoStarPopcount = twoStars;
		l.threeStarPopcount = threeStars;
		l.goalBubbleScoresStrings = new List<string>();
		// All five texts start as empty strings.
		l.LevelName = l.LevelDescription = l.LevelStartDialogue = l.LevelLoseDialogue = l.LevelWinDialogue = "";
		l.LevelTextPrefab = LevelTextPrefab;
		l.textsManager = go.AddComponent<TextsManager>();
		// The tutorial, with world -1, is skipped here.
		if (world >= 0) Worlds[world].Add(go);
		return l;
	}

	static BubbleWaveChange Wave(LevelManager level, int startingWave, Mode mode, params string[] kinds)
	{
		// Each call adds another component, so several waves stack on one level.
		BubbleWaveChange w = level.gameObject.AddComponent<BubbleWaveChange>();
		w.starting_wave = startingWave;
		w.WaveListCombineMode = mode;
		w.BubblePrefabs = List(kinds);
		w.customWaveSound = w.waveMessage = "";
		return w;
	}

	static List<GameObject> List(string[] kinds)
	{
		// Keeps the order of kinds. A name missing from the dictionary throws
		// KeyNotFoundException.
		List<GameObject> list = new List<GameObject>();
		foreach (string kind in kinds)
			list.Add(bubbles[kind]);
		return list;
	}
}
