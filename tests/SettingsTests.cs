/*
 * Drives the game through the Play harness, which starts a run and takes scripted steps such as
 * press, choose, key, tap, wait and look, then returns a text log that the assertions search. Each
 * test begins with Play.Start. A second call, Play.Start(fresh: false), is used to check that
 * values stored in PlayerPrefs survive a restart. The static helpers read the live MainGameManager
 * singleton, find scene objects by name and count the filled grid cells. Tests that need level
 * select set gameData.tutorialFinished before pressing Hello.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Settings, language setup, localization, analytics and sign-in, debug keys and the scene helpers.
public class SettingsTests
{
	/// <summary>
	/// Read anew on each use, because a reload replaces the instance, as the NotSame checks show.
	/// </summary>
	static MainGameManager Game => MainGameManager.instance;

	/// <summary>
	/// First throws if no Transform has the name, and FindObjectsOfType skips inactive objects.
	/// </summary>
	static Transform Named(string name) => Object.FindObjectsOfType<Transform>().First(t => t.name == name);

	/// <summary>
	/// Cast flattens the grid array cell by cell, and empty cells are null, so they are not
	/// counted.
	/// </summary>
	static int Bubbles() => GridManager.instance.GridArray.Cast<Bubble>().Count(b => b != null);

	// Skips the tutorial, as a later run does, to level select.
	static void ToLevelSelect()
	{
		Play.Start();
		Game.gameData.tutorialFinished = true;
		Play.Do("press Hello", "wait 4");
	}

	[Fact]
	public void TheLanguageDropdownChangesEveryTextAtOnceAndIsKept()
	{
		Play.Start();
		Play.Do("press SettingsButton", "wait 0.1");
		// Opening settings freezes input, and closing must release it again.
		Assert.True(Game.inputFrozen);
		string spanish = Play.Do("choose Language 1", "wait 0.1", "look");
		Assert.Contains("SettingsTitle: Ajustes", spanish);
		Assert.Contains("HelloLabel: ¡Hola!", spanish);
		// Dropdown index 1 is Spanish, and it is stored as the SystemLanguage number.
		Assert.Equal((int)SystemLanguage.Spanish, PlayerPrefs.GetInt("FORCEDLANGUAGE"));

		// Both link buttons write their targets to the log, and closing the panel unfreezes input.
		string links = Play.Do("press RateUs", "press FollowUs", "press CloseSettings");
		Assert.Contains("[store] com.example.match3", links);
		Assert.Contains("[open] https://twitter.com/RensaVia", links);
		Assert.False(Game.inputFrozen);

		// A restart begins from English, as a new process would, and restores the choice.
		LocalizeText.CurrentLenguage = SystemLanguage.English;
		Play.Start(fresh: false);
		Assert.Contains("HelloLabel: ¡Hola!", Play.Do("look"));
		// The restored choice also shows as dropdown index 1.
		Assert.Equal(1, Object.FindObjectsOfType<Settings>().Single().dropdown.value);
	}

	[Fact]
	public void AmbienceFlipsTheGlobalVolumeAndKeepsIt()
	{
		Play.Start();
		// The first press turns the volume from 1 to 0. After the restart, the stored 0 flips back
		// to 1, and that 1 is stored.
		Assert.Contains("[volume] 0", Play.Do("press SettingsButton", "press Ambience"));
		Play.Start(fresh: false);
		Assert.Contains("[volume] 1", Play.Do("press SettingsButton", "press Ambience"));
		Assert.Equal(1, PlayerPrefs.GetInt("volume"));
	}

	[Fact]
	public void ASetupButtonStoresItsLanguageAndReloadsTheGameInIt()
	{
		Play.Start();
		MainGameManager before = Game;
		// Setup2 reloads the game, so after the wait a new manager exists and the texts are in
		// French.
		string french = Play.Do("press SettingsButton", "press Setup2", "wait 1", "look");
		Assert.NotSame(before, Game);
		Assert.Equal((int)SystemLanguage.French, PlayerPrefs.GetInt("FORCEDLANGUAGE"));
		Assert.Contains("HelloLabel: Salut !", french);
	}

	[Fact]
	public void TheLockedWorldsUnlockTextReadsInEveryLanguage()
	{
		ToLevelSelect();
		Play.Do("press ArrowR", "wait 1", "press SettingsButton");
		var texts = new HashSet<string>();
		// There are thirteen dropdown entries. Each must give a different text, and every text
		// must hold the coloured star count 3.
		for (int i = 0; i < 13; i++)
		{
			Play.Do("choose Language " + i, "wait 0.1");
			texts.Add(Game.CurrentLevelDisplayButton.text);
		}
		Assert.Equal(13, texts.Count);
		Assert.All(texts, text => Assert.Contains("<color=#FFE060FF>3", text));
		string spanish = Play.Do("choose Language 1", "wait 0.1", "look");
		Assert.Contains("LevelName: Desbloquea con 3 estrellas", spanish);
		Assert.Contains("WorldName: ???", spanish);
	}

	[Fact]
	public void ALevelsFiveTextsComeFromItsTableRowsByItsExactIdentifier()
	{
		Play.Start();
		// This is the fourth level of the first world, and its object name carries the identifier.
		LevelManager dark = Game.Worlds.transform.GetChild(0).GetComponent<WorldManager>().Levels[3].GetComponent<LevelManager>();
		Assert.Equal("4_dark_times", dark.name);
		string[] expected = { "LevelName_04", "LevelDescription_04", "LevelStartDialogue_04", "LevelLoseDialogue_04", "LevelWinDialogue_04" };
		Assert.Equal(expected, new[] { dark.LevelName, dark.LevelDescription, dark.LevelStartDialogue, dark.LevelLoseDialogue, dark.LevelWinDialogue });

		// Another case, or no name at all, matches nothing and leaves the texts as they were.
		dark.InitTexts("4_Dark_Times");
		dark.InitTexts(null);
		Assert.Equal(expected, new[] { dark.LevelName, dark.LevelDescription, dark.LevelStartDialogue, dark.LevelLoseDialogue, dark.LevelWinDialogue });
	}

	[Fact]
	public void AnAnalyticsEventIsSentOncePerDevice()
	{
		Play.Start();
		// The first run logs exactly one match. On the second start the event is not sent, yet the
		// tutorial still runs.
		Assert.Single(Regex.Matches(Play.Do("press Hello", "wait 4"), @"\[analytics\] Tutorial_1"));
		Play.Start(fresh: false);
		Assert.DoesNotContain("[analytics] Tutorial_1", Play.Do("press Hello", "wait 4"));
		Assert.Equal(MainGameManager.GameMode.TUTORIAL, Game.gameMode);
	}

	[Fact]
	public void TheLoginStateFollowsTheCloudSaveKeyAndThePlatform()
	{
		// With no stored keys the first login returns 1. After LogOut the state reads 3, and
		// setting CloudSave to 0 leaves it at 3.
		PlayerPrefs.DeleteAll();
		Assert.Equal(1, PlayServicesLogin.LogingUser());
		Assert.Equal(1, PlayServicesLogin.loggedIn);
		PlayServicesLogin.LogOut();
		Assert.Equal(3, PlayServicesLogin.loggedIn);
		Assert.Equal(3, PlayServicesLogin.LogingUser());
		// Any CloudSave value counts, 0 as well.
		PlayerPrefs.SetInt("CloudSave", 0);
		Assert.Equal(3, PlayServicesLogin.LogingUser());
	}

	[Fact]
	public void DebugKeysDoWhatTheirCodeSays()
	{
		Play.Start();
		Assert.Contains("[sound] error2", Play.Do("key t", "wait 0.2"));
		Assert.True(FaceMood.instance.showing);
		Assert.Contains("MiniDialogueText: MEGA MATCH!", Play.Do("key o", "wait 0.5", "look"));
		MiniDialogueBubble.instance.SpeakThis("CLOSE CALL!", 1.5f); // a line that waits over a second
		Assert.Contains("MiniDialogueText: CLOSE CALL!", Play.Do("wait 2", "look"));
		Game.gameData.tutorialFinished = true;
		// Goes through level select into a level and past its two dialogue taps, which hides the
		// face.
		Play.Do("press Hello", "wait 4", "press Play", "wait 1.5", "tap DialogueBubble", "wait 0.5", "tap DialogueBubble", "wait 1");
		Assert.False(FaceMood.instance.showing);

		// Key p adds one point and shows a 2 x combo line.
		Play.Do("key p");
		Assert.Equal(1, LevelManager.instance.currentScore);
		Assert.Contains("LevelText: 2 x COMBO!", Play.Do("wait 0.2", "look"));
		int before = Bubbles();
		// Key d adds six bubbles, and key a then empties the grid.
		Play.Do("key d");
		Assert.Equal(before + 6, Bubbles());
		Play.Do("key a", "wait 0.2");
		Assert.Equal(0, Bubbles());
		Assert.Contains("LevelText: MEGA MATCH!", Play.Do("key k", "wait 0.2", "look"));

		MainGameManager game = Game;
		// Key r reloads the game, which leaves a new manager in place.
		Play.Do("key r", "wait 1");
		Assert.NotSame(game, Game);
	}

	[Fact]
	public void TheSceneHelpersAct()
	{
		// The log from Start must include the init line.
		Assert.Contains("Initializing FB", Play.Start());
		Transform bubble = Named("MenuBubble0"), rays = Named("AlertRays"), bg = Named("EndlessBG");
		SpriteRenderer tile = Named("BGTile").GetComponent<SpriteRenderer>();
		// Every menu bubble sits on a whole-unit position.
		Assert.All(Named("MenuBubbles").Cast<Transform>(), b => Assert.Equal(b.position, new Vector3(Mathf.Round(b.position.x), Mathf.Round(b.position.y))));
		Assert.Equal(ColorSheet.instance.StringToColor("happy"), bubble.GetComponent<SpriteRenderer>().color);
		Assert.Equal(ColorSheet.instance.StringToColor("shielded"), Named("MenuBubble2").GetComponent<IconColor>().initColor);
		Assert.Equal(940f, Game.MainStarPanel.GetComponent<RectTransform>().anchoredPosition.y);

		// The quaternion's z part is compared, so any spin changes it.
		float spin = bubble.localRotation.z, raysSpin = rays.localRotation.z;
		Vector3 at = bg.position;
		tile.color = Color.red;
		Play.Do("wait 0.2");
		Assert.NotEqual(spin, bubble.localRotation.z);
		Assert.NotEqual(raysSpin, rays.localRotation.z);
		// The background moves right and down by equal amounts, checked to 3 decimals.
		Assert.Equal(bg.position.x - at.x, at.y - bg.position.y, 3);
		Assert.True(bg.position.x > at.x);
		// The helper passes the renderer's colour on to its material.
		Assert.Equal(Color.red, tile.GetComponent<VelnefenSpriteHelper>().mat.color);
		// When placed near (50, -50), it must be back under x 1 after 0.1 s.
		bg.position = new Vector3(49.99f, -49.99f, 5);
		Play.Do("wait 0.1");
		Assert.True(bg.position.x < 1);

		Assert.Contains("[open] https://example.com", Play.Do("press SettingsButton", "press Web", "press CloseSettings"));

		Game.gameData.tutorialFinished = true;
		Play.Do("press Hello", "wait 4");
		// The glow is the first child under the arrow's parent, and its colour must change over
		// time.
		SpriteRenderer glow = Game.L_characterArrow.transform.parent.GetChild(0).GetComponent<SpriteRenderer>();
		Color first = glow.color;
		Play.Do("wait 0.2");
		Assert.NotEqual(first, glow.color);
	}
}
