/*
 * Builds the game scene in code and wires everything together. It creates the camera, the colour
 * sheet, MainGameManager and the three character worlds, then fills the canvas with the menu,
 * level select, puzzle, outro, settings and dialogue panels. Created objects are stored into
 * fields of the manager and other components, which is how those scripts find them. Levels.Create
 * runs first because the worlds and the tutorial read its prefabs. Small helpers make named
 * children at local positions, and Btn adds a click listener and, optionally, a label tied to a
 * localized row.
 */
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Scene 1, the game: what the scripts look up, with the inspector values and wiring the Unity scene gives them.
// Art is a blank placeholder. The camera shows x -5..5, y -10..10 (the puzzle grid is x -2.5..2.5, y -5..4);
// the canvas puts 108 screen pixels in one unit, so UI positions are in pixels from the screen centre.
static class GameScene
{
	public static void Build()
	{
		// Levels.Worlds and Levels.TutorialPuzzle are null until this runs, and the worlds below
		// read both. A second Build reuses the prefabs, because Create returns early.
		Levels.Create();

		// At z -10 the camera sits in front of everything placed here, which ranges from z -1
		// (characters) to z 5 (background).
		GameObject camera = Obj("Main Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographicSize = 10;
		cam.backgroundColor = new Color(0.96f, 0.92f, 0.84f);
		camera.AddComponent<Animator>();

		// These names are looked up by string elsewhere, for example by IconColor.initColorString
		// and by PingPongColor in Arrow. Renaming an entry means changing those strings too.
		Obj("ColorSheet", null).AddComponent<ColorSheet>().colorList = new[] {
			C("level_selected", 1, 0.8f, 0.2f), C("level_unlocked", 0.4f, 0.7f, 1), C("level_locked", 0.5f, 0.5f, 0.5f),
			C("level_name", 0.2f, 0.2f, 0.2f), C("star_on", 1, 0.88f, 0.38f), C("popCount_on", 1, 0.5f, 0.3f),
			C("popCount_off", 0.8f, 0.8f, 0.8f), C("levelText", 1, 1, 1), C("levelTextHighlight", 1, 0.9f, 0.4f),
			C("pDamage", 1, 0.2f, 0.2f), C("player", 1, 1, 1), C("shielded", 0.6f, 0.6f, 0.7f),
			C("happy", 1, 0.85f, 0.2f), C("sad", 0.3f, 0.5f, 1), C("angry", 0.9f, 0.2f, 0.2f)
		};

		MainGameManager mgm = Obj("MainGameManager", null).AddComponent<MainGameManager>();
		mgm.fadeTime = 0.5f;
		mgm.puzzleBG = new Color(0.25f, 0.22f, 0.3f);
		mgm.TutorialPuzzle = Levels.TutorialPuzzle;

		ClickManager click = Obj("ClickManager", null).AddComponent<ClickManager>();
		// Layer 8 is the bubbles (Levels.NewBubble), 9 is the outro and dialogue colliders, and 10
		// is the characters. The second mask is the same set without 10 (1792 versus 768).
		click.defaultMask = 1 << 8 | 1 << 9 | 1 << 10;
		click.layerMaskNoCharacter = 1 << 8 | 1 << 9;

		// The characters, one world each, spaced by WorldSelectManager; child 0 is the tappable character,
		// its child 0 the body whose Animator the Speaker and the sweat effect use.
		GameObject worlds = Obj("Worlds", null);
		WorldSelectManager select = worlds.AddComponent<WorldSelectManager>();
		select.spaceBetweenCharacters = 10;
		mgm.Worlds = worlds;
		// names and voices are parallel arrays indexed by the loop counter i.
		string[] names = { "Socky", "Mr. Muffers", "Pop" }, voices = { "mid", "low", "high" };
		for (int i = 0; i < 3; i++)
		{
			WorldManager world = Obj("World" + i, worlds.transform, 0, 7).AddComponent<WorldManager>();
			world.characterName = names[i];
			world.voiceType = voices[i];
			world.speakSpeed = 1;
			// This gives pitches of 0.9, 1.0 and 1.1 for worlds 0, 1 and 2.
			world.speakPitch = 0.9f + 0.1f * i;
			// Only world 0 starts unlocked. The star thresholds on the next line are 0, 3 and 9.
			world.unlocked = i == 0;
			world.starsNeededToUnlockThreshold = new[] { 0, 3, 9 }[i];
			// This is the list that Levels.Level appends to, so its order is the level order.
			world.Levels = Levels.Worlds[i];
			GameObject character = Obj(names[i], world.transform, 0, 0, -1);
			// Layer 10 is the one layerMaskNoCharacter leaves out.
			character.layer = 10;
			character.AddComponent<Animator>();
			character.AddComponent<CircleCollider2D>().radius = 1.5f;
			character.AddComponent<Player>();
			Health health = character.AddComponent<Health>();
			// The chained assignment sets both values to 3.
			health.health = health.maxHealth = 3;
			Sprite("Body", character.transform).gameObject.AddComponent<Animator>();
			// Only the first world's object becomes mgm.Socky.
			if (i == 0) mgm.Socky = world.gameObject;
		}

		GameObject canvas = Obj("Canvas", null);
		// With a scale of 1/108, a UI position of 960 pixels lands about 8.9 world units from the
		// centre.
		canvas.AddComponent<RectTransform>().localScale = Vector3.one / 108;
		Transform ui = canvas.transform;

		GameObject menu = mgm.MainMenuPanel = Obj("MainMenuPanel", ui);
		Transform title = Obj("TitleGroup", menu.transform, 0, 500).transform;
		mgm.main_title = Obj("Title", title);
		mgm.main_title.AddComponent<Image>();
		mgm.main_title.AddComponent<RectWobble>();
		mgm.main_title_underline = Obj("TitleUnderline", title, 0, -120);
		mgm.main_title_underline.AddComponent<Image>();
		Btn("Hello", menu.transform, 0, -300, mgm.HelloButtonToLevelSelectMode, Game.rowIds.hello_btn);
		GameObject menuBubbles = Obj("MenuBubbles", menu.transform, 0, 150);
		menuBubbles.AddComponent<BubbleGrid>();
		for (int i = 0; i < 3; i++)
		{
			// Bubbles sit at x -216, 0 and 216 (−2, 0 and 2 units), stepping up 40 pixels each.
			// The angry one is child 2, which the line after the loop relies on.
			SpriteRenderer bubble = Sprite("MenuBubble" + i, menuBubbles.transform, 216 * i - 216, 40 * i);
			bubble.gameObject.AddComponent<IconColor>().initColorString = new[] { "happy", "sad", "angry" }[i];
			bubble.gameObject.AddComponent<AnimateBubbleRotation>();
		}
		// The angry one wears a shield, which ColorSheet gives its own initColor.
		menuBubbles.transform.GetChild(2).gameObject.AddComponent<BubbleAttributes>().isShielded = true;

		GameObject stars = mgm.MainStarPanel = Obj("MainStarPanel", ui, -380, 960);
		FixUIPosition fix = stars.AddComponent<FixUIPosition>();
		// FixUIPosition gets the RectTransform added to the same panel.
		fix.rect = stars.AddComponent<RectTransform>();
		// This is 20 pixels below the panel's starting y of 960.
		fix.fixedY = 940;
		stars.AddComponent<ForceLayoutRebuild>();
		Sprite("MainStar", stars.transform, -60);
		mgm.MainStarCounterTextObject = Label("MainStarCount", stars.transform, 40, 0);

		// Level select.
		GameObject levelSelect = mgm.WorldSelectPanel = Obj("WorldSelectPanel", ui);
		Transform ws = levelSelect.transform;
		mgm.CurrentWorldName = Label("WorldName", ws, 0, 560);
		mgm.levelStars = new SpriteRenderer[3];
		for (int i = 0; i < 3; i++)
			mgm.levelStars[i] = Sprite("LevelStar" + i, ws, 100 * i - 100, 440);
		mgm.CurrentLevelDisplayButton = Label("LevelName", ws, 0, 320);
		mgm.CurrentLevelDiscription = Label("LevelDescription", ws, 0, 220);
		mgm.LevelStatusIcons = Obj("LevelIcons", ws, 0, -100);
		mgm.WorldTapsInfoIcons = Obj("TapsInfoIcons", ws, 0, -250);
		for (int i = 0; i < 5; i++)
		{
			// A per-iteration copy. A lambda capturing i itself would see 5, the value i has after
			// the loop, on every button.
			int level = i;
			// Icons sit at x -400, -200, 0, 200 and 400.
			GameObject icon = Sprite("Level" + i, mgm.LevelStatusIcons.transform, 200 * i - 400).gameObject;
			Button button = icon.AddComponent<Button>();
			button.onClick.AddListener(() => mgm.ChooseLevel(level));
			button.onClick.AddListener(mgm.PlayMenuSound);
			Sprite("Beaten", icon.transform, 0, -60);
			Sprite("Selected", icon.transform);
			// Each taps label sits on its own icon in the taps row, which is hidden until
			// TurnOnTapsInfo runs.
			Label("Taps" + i, Sprite("TapsIcon" + i, mgm.WorldTapsInfoIcons.transform, 200 * i - 400).transform, 0, 0);
		}
		mgm.WorldTapsInfoIcons.SetActive(false);
		mgm.WorldTapsInfoTextIndicator = Loc("TapsInfoLabel", ws, 0, -350, Game.rowIds.best_scores).gameObject;
		mgm.WorldTapsInfoTextIndicator.SetActive(false);
		Btn("TapsInfo", ws, 450, -250, mgm.TurnOnTapsInfo);
		mgm.playButton = Btn("Play", ws, 0, -500, mgm.SwitchToPuzzleMode, Game.rowIds.play_btn).gameObject;
		// Both arrow groups sit at y 750, 420 pixels either side of centre, and call
		// WorldSelectManager's handlers.
		mgm.L_characterArrow = Arrow("L", ws, -420, select.PressArrowL);
		mgm.R_characterArrow = Arrow("R", ws, 420, select.PressArrowR);
		mgm.newUnplayed = Loc("NewBadge", ws, 150, 900, Game.rowIds.new_text).gameObject;

		// Puzzle mode.
		GameObject puzzle = mgm.PuzzleModePanel = Obj("PuzzleModePanel", ui);
		mgm.ScoreDisplayPanel = Obj("ScorePanel", puzzle.transform, 300, 960);
		mgm.ScoreDisplay = Label("Score", mgm.ScoreDisplayPanel.transform, 0, 0);
		mgm.ScoreGoalDisplay = Label("ScoreGoal", mgm.ScoreDisplayPanel.transform, 0, -60);
		mgm.puzzleModeStarRewardCounter = Obj("StarReward", puzzle.transform, -300, 960);
		Sprite("StarRewardIcon", mgm.puzzleModeStarRewardCounter.transform);
		Label("TapsToStar", mgm.puzzleModeStarRewardCounter.transform, 60, 0);
		for (int i = 0; i < 3; i++)
			Sprite("RewardStar" + i, mgm.puzzleModeStarRewardCounter.transform, 60 * i - 60, -60);
		mgm.PopCountIcons = Obj("PopCountIcons", puzzle.transform, 0, -640);
		for (int i = 0; i < 5; i++)
			Sprite("PopCount" + i, mgm.PopCountIcons.transform, 100 * i - 200).gameObject.AddComponent<RectTransform>();
		// No field holds this object; code reaches it through its tag.
		Obj("LevelTextDisplay", puzzle.transform, 0, 300).tag = "LevelTextDisplay";

		mgm.TutorialPanel = Obj("TutorialPanel", ui);
		mgm.TutorialPanel.AddComponent<Image>();

		// The outro sits top left, clear of the grid, the characters and the dialogue bubble.
		GameObject outro = mgm.LevelOutro = Obj("Outro", ui, -362, 788);
		outro.layer = 9;
		// Tappable only while it shows: LevelOutroStart turns its collider on, LevelOutroKill off.
		BoxCollider2D outroBox = outro.AddComponent<BoxCollider2D>();
		// The size is in canvas pixels, about 3.3 by 5.4 world units after the 1/108 scale.
		outroBox.size = new Vector2(356, 583);
		outroBox.enabled = false;
		outro.AddComponent<LevelOutroClick>();
		mgm.LevelOutroLevelName = Label("OutroLevelName", outro.transform, 0, 230);
		mgm.LevelOutroText = Loc("OutroText", outro.transform, 0, 120, Game.rowIds.tap_total);
		// Loc put the LocalizeText on the OutroText object, so GetComponent finds it there.
		mgm.LevelOutroGLocalizeText = mgm.LevelOutroText.GetComponent<LocalizeText>();
		mgm.LevelOutroStars = new SpriteRenderer[3];
		for (int i = 0; i < 3; i++)
		{
			mgm.LevelOutroStars[i] = Sprite("OutroStar" + i, outro.transform, 100 * i - 100);
			mgm.LevelOutroStars[i].gameObject.AddComponent<RectTransform>();
		}
		mgm.LevelOutroThreeStarReq = Label("ThreeStarReq", outro.transform, -80, -120);
		mgm.LevelOutroTwoStarReq = Label("TwoStarReq", outro.transform, 80, -120);

		mgm.alertStar = Obj("AlertStar", ui, 200, 600);
		Transform badges = Obj("Badges", mgm.alertStar.transform).transform;
		// Both badges share one spot under Badges.
		Loc("BestScoreBadge", badges, 0, 0, Game.rowIds.new_best_score);
		Loc("NewClientBadge", badges, 0, 0, Game.rowIds.new_patient);
		Sprite("AlertRays", mgm.alertStar.transform).gameObject.AddComponent<RotateForever>().speed = 30;

		Image quitPanel = mgm.panel = Obj("QuitPanel", ui).AddComponent<Image>();
		mgm.quitButton = Loc("Quit", quitPanel.transform, 0, 100, Game.rowIds.quitbutton).gameObject;
		mgm.stayButton = Btn("Stay", quitPanel.transform, 0, -100, mgm.HideQuitAndStayButtons, Game.rowIds.staybutton).gameObject;

		// Settings; the store id is what the native plugins' project settings hold.
		VoxelBusters.NativePlugins.NPSettings.Application.StoreIdentifier = "com.example.match3";
		Settings settings = Obj("Settings", ui).AddComponent<Settings>();
		mgm.settingsButton = Btn("SettingsButton", ui, 440, 960, settings.ShowSettings).gameObject;
		// Assigns settings.settingsView and takes its transform in one expression.
		Transform view = (settings.settingsView = Obj("SettingsView", ui)).transform;
		// The view covers the screen: while it shows, only its own buttons can be pressed.
		view.tag = "Cover";
		Loc("SettingsTitle", view, 0, 700, Game.rowIds.settings);
		Btn("CloseSettings", view, 400, 700, settings.OnCloseSettings);
		Btn("Ambience", view, 0, 500, settings.OnClickAmbience, Game.rowIds.ambience_fx);
		Loc("LanguageLabel", view, 0, 350, Game.rowIds.language);
		Dropdown dropdown = settings.dropdown = Obj("Language", view, 0, 250).AddComponent<Dropdown>();
		// Options are added in RealLanguageIDs order, so dropdown value i is the language in
		// LocalizeText.Column's column i.
		foreach (SystemLanguage language in Settings.RealLanguageIDs)
			dropdown.options.Add(new Dropdown.OptionData(language.ToString()));
		// The changed value is ignored, and the handler is given the dropdown itself.
		dropdown.onValueChanged.AddListener(value => settings.DropdownValueChanged(dropdown));
		// Both rate buttons share one position, and Settings holds a reference to each.
		settings.androidButton = Btn("RateUs", view, 0, 100, settings.OnClickRateUs, Game.rowIds.rate_now_android).gameObject;
		settings.iOSButton = Btn("RateUsIOS", view, 0, 100, settings.OnClickRateUs, Game.rowIds.rate_now_ios).gameObject;
		Btn("FollowUs", view, 0, -50, settings.OnClickFolloUs, Game.rowIds.follow_us_twitter);
		// Passing a null onClick makes Btn add no listener. The GoToWeb handler is added once that
		// component exists.
		Button webButton = Btn("Web", view, 0, -200, null);
		GoToWeb web = webButton.gameObject.AddComponent<GoToWeb>();
		web.webpage = "https://example.com";
		webButton.onClick.AddListener(web.OpenWebPage);
		Btn("Reset", view, -250, -400, mgm.OnClickReset, Game.rowIds.reset_save);
		Btn("Unlock", view, 250, -400, mgm.OnClickUnlock, Game.rowIds.unlock);
		// As a child of view, setupView is shown and hidden with the settings view.
		mgm.setupView = Obj("SetupView", view, 0, -600);
		for (int i = 0; i < Settings.RealLanguageIDs.Length; i++)
		{
			// A per-iteration copy, for the same reason as the level copy above.
			int option = (int)Settings.RealLanguageIDs[i];
			// Seven buttons per row: x = 150·(i%7) − 450, and each further row is 100 pixels
			// lower. For example, i = 8 gives (-300, -100).
			Button setup = Btn("Setup" + i, mgm.setupView.transform, 150 * (i % 7) - 450, -100 * (i / 7), () => mgm.OnClickSetup(option));
			Label("Setup" + i + "Label", setup.transform, 0, 0).text = Settings.RealLanguageIDs[i].ToString();
		}
		// Hidden only after all its children are built, so they start hidden with it.
		view.gameObject.SetActive(false);

		// The dialogue bubbles: DialogueBubble moves itself by up to 3 units below its anchor, under the grid.
		GameObject dialogue = Obj("DialogueBubble", Obj("DialogueAnchor", ui, 0, -700).transform);
		dialogue.layer = 9;
		dialogue.AddComponent<RectTransform>();
		dialogue.AddComponent<BoxCollider2D>().size = new Vector2(670, 200);
		dialogue.AddComponent<Speaker>();
		// The dialogue text starts as an empty string.
		dialogue.AddComponent<DialogueBubble>()._textData = "";
		Label("DialogueText", dialogue.transform, 0, 0);
		GameObject mini = Obj("MiniDialogueBubble", ui, 0, 600);
		mini.AddComponent<Speaker>();
		mini.AddComponent<MiniDialogueBubble>()._textData = "";
		Label("MiniDialogueText", mini.transform, 0, 0);

		Promo.Build(ui);

		// World space: the thought bubble with its preview ring, the faces, the sweat drop, the scrolling background.
		GameObject thought = mgm.ThoughtBubblePanel = Sprite("ThoughtBubble", null, 3.5f, 9.2f).gameObject;
		GameObject preview = Obj("PreviewBubbles", thought.transform);
		// The preview ring radius is 0.7 world units.
		preview.AddComponent<RadialLayout>().fDistance = 0.7f;
		AnimateRadialLayout ring = preview.AddComponent<AnimateRadialLayout>();
		ring.speed = 8;
		ring.animateInMode = MainGameManager.GameMode.LEVEL_SELECT;

		FaceMood face = Obj("FaceMood", null).AddComponent<FaceMood>();
		// The three face sprites below become children of FaceMood in this order, but this list is
		// left empty here.
		face.faces = new List<GameObject>();
		foreach (string mood in new[] { "FaceNono", "FaceMeh", "FaceYaya" })
			Sprite(mood, face.transform);
		face.confetti = Prefab("Confetti");

		mgm.sweat_effect = Sprite("SweatEffect", null, 1.3f, 8.3f).gameObject;
		// The sweat effect starts inactive.
		mgm.sweat_effect.SetActive(false);

		// At z 5 the background sits behind every other world object.
		mgm.EndlessScrollingBG = Obj("EndlessBG", null, 0, 0, 5);
		mgm.EndlessScrollingBG.AddComponent<EndlessDiagonalSpriteTiler>();
		Sprite("BGTile", mgm.EndlessScrollingBG.transform).gameObject.AddComponent<VelnefenSpriteHelper>();

		mgm.tutorial_arrow = Prefab("TutorialArrow");
		// Made fully transparent by Color.clear.
		Sprite("ArrowHead", mgm.tutorial_arrow.transform).color = Color.clear;
		Sprite("FingerSprite", Obj("Finger", mgm.tutorial_arrow.transform, 0, 0.6f).transform).color = Color.clear;
		mgm.starParticle = Prefab("StarParticle");

		// SwipeListener resets its static swipeDirection every frame and sets it on a Fire1
		// release.
		Obj("SwipeListener", null).AddComponent<SwipeListener>();
		GameObject services = Obj("Services", null);
		services.AddComponent<FacebookTracking>();
		services.AddComponent<HyperAnalitycs>();
		services.AddComponent<PlayServicesLogin>();
	}

	// An arrow button under a group whose child 0 is its "new" highlight.
	static GameObject Arrow(string side, Transform parent, float x, UnityAction onClick)
	{
		// The group sits at y 750. Child 0 is the glow 90 pixels above it, and the arrow button is
		// at the group's origin.
		Transform group = Obj("Arrow" + side + "Group", parent, x, 750).transform;
		PingPongColor glow = Sprite("New" + side, group, 0, 90).gameObject.AddComponent<PingPongColor>();
		glow.color1 = "level_selected";
		glow.color2 = "level_unlocked";
		glow.speed = 1;
		return Btn("Arrow" + side, group, 0, 0, onClick).gameObject;
	}

	/// <summary>
	/// Makes one named ColorSheet entry; Color(r, g, b) sets alpha to 1.
	/// </summary>
	static ColorList C(string name, float r, float g, float b)
	{
		return new ColorList { name = name, color = new Color(r, g, b) };
	}

	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the local values, so the position set next is local. A null parent
		// puts the object at the scene root.
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Makes a prefab through Engine.MakePrefab and adds a SpriteRenderer.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Engine.MakePrefab(go);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// Sprites are always created at z 0.
	/// </summary>
	static SpriteRenderer Sprite(string name, Transform parent, float x = 0, float y = 0)
	{
		return Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
	}

	static Text Label(string name, Transform parent, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<Text>();
	}

	/// <summary>
	/// The Text is filled from the row by LocalizeText when it starts.
	/// </summary>
	static Text Loc(string name, Transform parent, float x, float y, Game.rowIds row)
	{
		Text text = Label(name, parent, x, y);
		text.gameObject.AddComponent<LocalizeText>().row = row;
		return text;
	}

	/// <summary>
	/// label is nullable, so leaving it out gives a button with no text child.
	/// </summary>
	static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick, Game.rowIds? label = null)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		// The label is a child named name + "Label", centred on the button.
		if (label != null) Loc(name + "Label", go.transform, 0, 0, label.Value);
		return button;
	}
}
