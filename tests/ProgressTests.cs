/*
 * Checks progress rules, the save round trip and the settings gestures against the live game that
 * Play starts. Each test begins with a fresh launch, through Play.Start or
 * PuzzleTests.LevelSelect. It then either drives the scene with typed commands or calls GameData,
 * SaveData and LevelManager on MainGameManager.instance directly. The save tests expect exactly
 * one .dat file under Application.persistentDataPath, which a fresh Play.Start clears.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

#pragma warning disable SYSLIB0011 // BinaryFormatter, as SaveData uses it

// Progress: GameData's rules, the save and load, the secret gestures.
public class ProgressTests
{
	static MainGameManager Game => MainGameManager.instance;

	/// <summary>
	/// Serializable but not GameData, with a field of the same name set to true, so the loader must
	/// refuse it by its type rather than by its fields.
	/// </summary>
	[Serializable]
	class NotGameData { public bool tutorialFinished = true; }

	[Fact]
	public void ProgressSurvivesARestartOfTheStart()
	{
		PuzzleTests.LevelSelect();
		PuzzleTests.PlaySelected();
		Play.Do("key a", "wait 2");
		// Relaunches without wiping PlayerPrefs or saves, so the three stars and the unlocked
		// worldDataList[1] can only come from what the win wrote.
		Play.Start(fresh: false);
		string select = Play.Do("press Hello", "wait 4", "look");
		Assert.Equal(MainGameManager.GameMode.LEVEL_SELECT, Game.gameMode);
		Assert.Contains("MainStarCount: 003", select);
		Assert.Contains("press Level1", select);
		Assert.True(Game.gameData.worldDataList[1].unlocked);
	}

	[Fact]
	public void GameDataKeepsTheBestAndUnlocksByStars()
	{
		Play.Start();
		GameData data = Game.gameData;
		LevelData first = data.GetCurrentLevelData();
		// The first beat records 2 stars and 12 taps with no best-score alert; 1 star and 14 taps
		// then lower neither value; 3 stars and 9 taps raise both and set the alert.
		data.BeatCurrentLevel(2, 12);
		Assert.True(first.beaten && first.levelStars == 2 && first.lowScore == 12 && !Game.WaitingForNewBestScoreAlert);
		data.BeatCurrentLevel(1, 14);
		Assert.True(first.levelStars == 2 && first.lowScore == 12 && !Game.WaitingForNewBestScoreAlert);
		data.BeatCurrentLevel(3, 9);
		Assert.True(first.levelStars == 3 && first.lowScore == 9 && Game.WaitingForNewBestScoreAlert);

		data.UnlockNextLevel();
		Assert.True(data.worldDataList[0].levelDataList[1].unlocked && Game.waitToBounceRecentlyUnlockedLevel);
		data.SetCurrentLevelIndex(4);
		data.UnlockNextLevel();

		data.worldDataList[2].levelDataList[1].levelStars = 3; // not beaten: not counted
		// The one beaten level's 3 stars give "003", enough for worldDataList[1] and its first
		// level but not for worldDataList[2].
		data.CheckStarTotalForUnlockedWorlds();
		Assert.Equal("003", data.MainStarCountString());
		Assert.True(data.worldDataList[1].unlocked && data.worldDataList[1].levelDataList[0].unlocked && Game.WaitingForNewClientAlert);
		Assert.False(data.worldDataList[2].unlocked);

		LevelManager level = Game.GetCurrentWorld().Levels[0].GetComponent<LevelManager>();
		// Pins the star edges: 8 pops still earn three stars, 9 and 15 earn two, and 16 earns one.
		foreach (var (pops, stars) in new[] { (8, 3), (9, 2), (15, 2), (16, 1) })
		{
			level.popCount = pops;
			Assert.Equal(stars, level.CalculateStars());
		}
		level.popCount = 0;
	}

	[Fact]
	public void ASaveLoadsBackAndTheBinderRefusesOtherTypes()
	{
		Play.Start();
		GameData data = Game.gameData;
		data.tutorialFinished = true;
		data.worldDataList[0].levelDataList[0].levelStars = 3;
		SaveData.saveData();
		data.tutorialFinished = false;
		data.worldDataList[0].levelDataList[0].levelStars = 0;
		SaveData.loadData();
		Assert.Same(data, Game.gameData);
		Assert.True(data.tutorialFinished);
		Assert.Equal(3, data.worldDataList[0].levelDataList[0].levelStars);

		// The save just written is the only file the game keeps there.
		using (FileStream file = File.Create(Directory.GetFiles(Application.persistentDataPath, "*.dat").Single()))
			new BinaryFormatter().Serialize(file, new NotGameData());
		// Cleared first, so a load that took the stranger's tutorialFinished = true would show;
		// the refused load leaves it false and the stars at 3.
		data.tutorialFinished = false;
		Assert.Throws<SerializationException>(() => SaveData.loadData());
		Assert.False(data.tutorialFinished);
		Assert.Equal(3, data.worldDataList[0].levelDataList[0].levelStars);
	}

	static string[] Presses(int unlocks, int resets)
	{
		return Enumerable.Repeat("press Unlock", unlocks).Concat(Enumerable.Repeat("press Reset", resets)).ToArray();
	}

	[Fact]
	public void TheSecretGesturesUnlockAllOrWipeWithinTwoSeconds()
	{
		Play.Start();
		GameData data = Game.gameData;
		Play.Do("press SettingsButton");
		// Five of each do nothing; nor do presses split over two windows.
		Play.Do(Presses(5, 5));
		// Each 2.1-second wait outlasts the two-second window, so the 3 unlocks here and the 2
		// after never add up to five.
		Play.Do("wait 2.1");
		Play.Do(Presses(3, 0));
		Play.Do("wait 2.1");
		Play.Do(Presses(2, 1));
		Play.Do("wait 2.1");
		Assert.False(data.tutorialFinished || data.worldDataList.Any(w => w.unlocked && w.worldIndex > 0));

		Play.Do(Presses(5, 1));
		Play.Do("wait 2.1");
		Assert.True(data.tutorialFinished);
		Assert.True(data.worldDataList.All(w => w.unlocked && w.levelDataList.All(l => l.unlocked)));

		SaveData.saveData(); // as the next mode change does
		// One unlock and five resets wipe progress: a new GameData, back to the first-run state,
		// replaces the one still held in data.
		Play.Do(Presses(1, 5));
		Play.Do("wait 2.1");
		Assert.NotSame(data, Game.gameData);
		Assert.False(Game.gameData.tutorialFinished);
		Assert.False(Game.gameData.worldDataList[1].unlocked);
	}
}
