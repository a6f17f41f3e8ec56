/*
 * Runs the game's top-level screens as a small state machine over GameMode: main menu, level
 * select, tutorial and puzzle, plus the end-of-level outro shown on top of a puzzle. Each switch
 * first calls CleanUpCurrentMode with the old mode, then sets gameMode, and is gated by
 * inputFrozen and by _timeSinceLastModeChange against fadeTime, so rapid taps can't start
 * overlapping transitions. Progress lives in gameData, built from the scene's WorldManager and
 * LevelManager components and persisted through SaveData. Outside puzzle mode, Update redraws the
 * select-screen UI every frame, which is why its helpers only start a tween when none is running.
 * Most show and hide effects are DOTween fades and scales.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VoxelBusters;
using VoxelBusters.NativePlugins;

public class MainGameManager : MonoBehaviour
{
	/// <summary>
	/// Singleton handle, assigned in Start rather than Awake, so other scripts' Awake methods run
	/// before it is set and can't use it.
	/// </summary>
	public static MainGameManager instance;
	/// <summary>
	/// Static defaults held on the class rather than per instance, so they survive scene reloads.
	/// </summary>
	public static int startWorldIndex = 0, startLevelIndex = 0, startPlayerLives = 3;
	public static bool tutorialFinished = false;
	public Image panel;
	public bool QuitStayMenuEnable;
	public GameMode gameMode;
	/// <summary>
	/// fadeTime is the shared transition length; _timeSinceLastModeChange grows every frame in
	/// Update and is reset to 0 by each accepted mode switch.
	/// </summary>
	public float fadeTime, tutorialModeTimer, _timeSinceLastModeChange;
	public GameObject testLevel;
	public bool autoStartLevel;
	public GameData gameData;
	public List<GameObject> worldList;
	/// <summary>
	/// While true, mode switches, level choice, menu sounds and the taps-info toggle return without
	/// acting; FreezeInput sets it and UnfreezeInput clears it after a delay.
	/// </summary>
	public bool inputFrozen;
	private Coroutine inputFreezerCoroutine;
	public Camera cam;
	public Color camInitBG, puzzleBG;
	public Vector3 initCamPosition;
	public enum GameMode
	{
		MAIN_MENU,
		LEVEL_SELECT,
		OPTIONS,
		PUZZLE,
		TUTORIAL
	}

	public GameObject MainMenuPanel, WorldSelectPanel, MainStarPanel, settingsButton;
	public GameObject TutorialPanel, Socky, TutorialPuzzle, tutorial_arrow;
	public bool tutorialIntroDialogueSpoken, exitTutorialMode;
	public Text MainStarCounterTextObject;
	public GameObject ThoughtBubblePanel;
	/// <summary>
	/// First child of ThoughtBubblePanel; the preview bubbles for the selected level are spawned as
	/// its children.
	/// </summary>
	private GameObject PreviewBubbles;
	public GameObject PuzzleModePanel;
	public GameObject currentPuzzleObj;
	public GameObject Worlds;
	private float ThoughtBubbleGraphicInitScale;
	public GameObject LevelStatusIcons, PopCountIcons;
	public float PopCountIconSize;
	public GameObject WorldTapsInfoIcons, WorldTapsInfoTextIndicator;
	public bool WorldZoneClicked;
	public Text CurrentLevelDisplayButton;
	public SpriteRenderer[] levelStars;
	public Vector2 levelStarInitScale;
	public Text CurrentLevelDiscription, CurrentWorldName;
	private Coroutine puzzleCoroutine;
	public GameObject ScoreDisplayPanel;
	public Text ScoreDisplay;
	public Text ScoreGoalDisplay;
	/// <summary>
	/// Bubble prefabs from Resources, keyed by each prefab's Bubble.nameID.
	/// </summary>
	public Dictionary<string, GameObject> AllBubbles;
	public Coroutine FadeInPreviewBubblesCo, ShowThoughtBubbleCo;
	public GameObject LevelOutro;
	public Text LevelOutroLevelName, LevelOutroText;
	public LocalizeText LevelOutroGLocalizeText;
	public Text LevelOutroThreeStarReq, LevelOutroTwoStarReq;
	public string LevelOutroTextDefault;
	public SpriteRenderer[] LevelOutroStars;
	private Vector2[] LevelOutroStarInitPos;
	private int LevelOutroPopcount;
	private string LevelOutroCounter;
	/// <summary>
	/// LevelOutroState is -1 while no outro is shown and 1 while it is; AlertStarMode is the index
	/// of the child icon shown under alertStar.
	/// </summary>
	public int LevelOutroState, AlertStarMode;
	private Coroutine LevelOutroPopcounterCo;
	public bool waitForLevelOutro;
	public GameObject starParticle;
	public bool showingBestTapsInfo;
	public bool waitToBounceRecentlyUnlockedLevel;
	public GameObject sweat_effect;
	public bool sweatEffectShowing;
	private GameObject centerBubble;
	public GameObject alertStar;
	private Vector3 alertStarDefaultSize;
	public bool WaitingForNewBestScoreAlert, WaitingForNewClientAlert;
	public GameObject main_title, main_title_underline, playButton;
	public GameObject R_characterArrow, L_characterArrow, quitButton, stayButton;
	/// <summary>
	/// Original scales of the two character arrows and of their sibling "new" badges, captured in
	/// Start before they are shrunk to zero, so they can be restored later.
	/// </summary>
	private Vector2 R_init_arrowScale, L_init_arrowScale, R_init_new_arrowScale, L_init_new_arrowScale;
	public GameObject newUnplayed, puzzleModeStarRewardCounter;
	private Vector3 newUnplayedDefaultSize;
	public GameObject EndlessScrollingBG;
	public GameObject setupButton, setupView;
	/// <summary>
	/// Tap counts for the hidden reset and unlock gestures; the flags mark that a two-second
	/// counting window is already open.
	/// </summary>
	private int resetCounter, unlockCounter;
	private bool isResetClicked, isUnlockedClicked;

	void Awake()
	{
		Debug.Log (this);
		// A value of 2 presents every second vertical blank, for example 30 frames per second on a
		// 60 Hz display.
		QualitySettings.vSyncCount = 2;
	}

	void Start ()
	{
		instance = this;

		cam = Camera.main;
		camInitBG = cam.backgroundColor;
		initCamPosition = cam.transform.position;
		inputFrozen = false;

		// Runs before anything that spawns bubbles, since preview and puzzle bubbles come from
		// these prefabs.
		InitAllBubblesDictionary();

		DOTween.Init();
		gameMode = GameMode.MAIN_MENU;

		// Speed 0 hides these at once; the two-argument overload would fade them over fadeTime
		// instead.
		ShowPanel(ScoreDisplayPanel, false);
		ShowPanel(puzzleModeStarRewardCounter, false,0);
		MainMenuPanel.SetActive(false);
		WorldSelectPanel.SetActive(false);
		PuzzleModePanel.SetActive(false);
		TutorialPanel.SetActive(false);
		ShowPanel(Worlds, false,0);
		ShowPanel(MainStarPanel, false,0);
		ShowPanel(TutorialPanel, false,0);

		// Captured before the panel is deactivated, so later fades and preview spawns have a fixed
		// reference and baseline scale.
		PreviewBubbles = ThoughtBubblePanel.transform.GetChild(0).gameObject;
		ThoughtBubbleGraphicInitScale = ThoughtBubblePanel.transform.localScale.x;
		ThoughtBubblePanel.SetActive(false);
		ShowPanel(LevelOutro, false,0);

		if(autoStartLevel)
		{
			if(testLevel!=null)
			{
				// Counts as a full fade since the last switch, so the switch below is not refused.
				_timeSinceLastModeChange = fadeTime;
				// Deferred by Invoke rather than called directly; the mode switch runs on a later
				// frame.
				Invoke("SwitchToLevelSelectMode", 0.01f);
			}
		}
		else
		{
			MainMenuPanel.SetActive(true);
		}

		R_init_arrowScale = R_characterArrow.transform.localScale;
		L_init_arrowScale = L_characterArrow.transform.localScale;
		R_characterArrow.transform.localScale = Vector2.zero;
		L_characterArrow.transform.localScale = Vector2.zero;

		// Child 0 of each arrow's parent is that side's "new" badge, lit by
		// HighlightArrowForUnplayedOffscreenCharacter.
		R_init_new_arrowScale = R_characterArrow.transform.parent.GetChild(0).localScale;
		L_init_new_arrowScale = L_characterArrow.transform.parent.GetChild(0).localScale;
		R_characterArrow.transform.parent.GetChild(0).localScale = Vector2.zero;
		L_characterArrow.transform.parent.GetChild(0).localScale = Vector2.zero;

		levelStarInitScale = levelStars[0].transform.localScale;

		// -1 means no outro is showing; LevelOutroStart sets 1 and LevelOutroKill returns it to
		// -1.
		LevelOutroState = -1;
		LevelOutroTextDefault = LevelOutroText.text;

		alertStarDefaultSize = alertStar.transform.localScale;
		alertStar.transform.localScale = Vector3.zero;

		newUnplayedDefaultSize = newUnplayed.transform.localScale;
		newUnplayed.transform.localScale = Vector3.zero;

		// Also clears inputFrozen and hides the dimming panel, so the game starts with input open.
		HideQuitAndStayButtons ();
	}


	public void HideQuitAndStayButtons()
	{
		quitButton.transform.localScale = Vector3.zero;
		stayButton.transform.localScale = Vector3.zero;
		panel.gameObject.SetActive (false);
		// Releases any freeze along with the quit dialog; a pending UnfreezeInput coroutine is
		// left running.
		MainGameManager.instance.inputFrozen = false;
        QuitStayMenuEnable = false;
    }

	void Update()
		{
		if(Input.GetKeyDown("r"))
          {
            // Reloading the active scene rebuilds every object and runs Start again, while the
            // static fields keep their values.
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
          }
		  
		if(gameMode!=GameMode.PUZZLE)
        {
			// Redrawn every frame outside a puzzle, so the helpers it calls must be cheap to
			// repeat and must not restart tweens that are already running.
			UpdateSelectScreenUI();            	
		}

		_timeSinceLastModeChange += Time.deltaTime;

		if(gameMode == GameMode.TUTORIAL)
        {
			// The intro line is spoken once, 0.2 s after entering tutorial mode; the flag stops it
			// repeating.
			if(_timeSinceLastModeChange > 0.2f && !tutorialIntroDialogueSpoken)
            {
				tutorialIntroDialogueSpoken = true;
				string tutorialStartString = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.TutorialStart);
				DialogueBubble.instance.SpeakThis(tutorialStartString, 0.8f);
				HyperAnalitycs.CustomEvent("Tutorial_1");
            }
			// After at least 2 s and once the dialogue bubble has closed, the tutorial puzzle
			// starts; that call sets gameMode to PUZZLE, so this branch does not fire again.
			if(_timeSinceLastModeChange > 2f && tutorialIntroDialogueSpoken && !DialogueBubble.instance.showing)
            {
				SwitchToPuzzleModeTutorial();
            }
        }
    }

	/// <summary>
	/// Rebuilds worldList in hierarchy order and gives each WorldManager its position as
	/// worldIndex, so index 0 is the first world found under WorldSelectManager.
	/// </summary>
	public void InitializeCharacters()
    {
		worldList = new List<GameObject>();
		int i = 0;
		foreach(WorldManager world in WorldSelectManager.instance.GetComponentsInChildren<WorldManager>())
        {
			worldList.Add(world.gameObject);
			// Same component as world; re-fetched through its GameObject.
			world.gameObject.GetComponent<WorldManager>().worldIndex = i;
			i++;
        }
    }

	/// <summary>
	/// Replaces all progress with the defaults set in the scene: each world takes its unlocked and
	/// unplayed values from its WorldManager and each level its unlocked state from startsUnlocked,
	/// with the remaining values at false and 0. It then refocuses the current world and selects
	/// its first level.
	/// </summary>
	public void SetupGameData()
    {
		InitializeCharacters();

		gameData = new GameData();

		int worldIndex = 0;
		foreach(GameObject world in worldList)
        {
			WorldManager wManager = world.GetComponent<WorldManager>();
			WorldData wData = new WorldData(wManager.unlocked, worldIndex, wManager.unplayed);
			gameData.worldDataList.Add(wData);

			int k = 0;
			foreach(GameObject level in wManager.Levels)
            {
				LevelManager lManager = level.GetComponent<LevelManager>();
				LevelData lData = new LevelData(lManager.startsUnlocked, false, worldIndex, k, 0);
				wData.levelDataList.Add(lData);
				k++;
            }
			worldIndex++;
        }
		UpdateMainStarUI ();

		WorldSelectManager.instance.FocusCurrentWorld();
		ChooseLevel(0);
    }

    /// <summary>
    /// One of two hidden buttons. The first tap on either opens a two-second window, and taps on
    /// both are counted until DownCounter decides.
    /// </summary>
    public void OnClickReset()
    {
        resetCounter++;
        if (!isResetClicked && !isUnlockedClicked)
        {
            isResetClicked = true;
            StartCoroutine(DownCounter());
        }
    }
    public void OnClickUnlock()
    {
        unlockCounter++;
        if (!isUnlockedClicked && !isResetClicked)
        {
            isUnlockedClicked = true;
            StartCoroutine(DownCounter());
        }
    }
    /// <summary>
    /// Realtime wait, so time scaling does not stretch the window. Five or more reset taps with
    /// exactly one unlock tap resets everything. Five or more unlock taps with exactly one reset
    /// tap unlocks everything. For example, tap unlock once and then reset five times within 2 s.
    /// Any other mix does nothing, and all counters clear either way.
    /// </summary>
    IEnumerator DownCounter()
    {
        yield return new WaitForSecondsRealtime(2f);

        if (resetCounter >= 5 && unlockCounter == 1)
            ResetAllAndReset();

        if (unlockCounter >= 5 && resetCounter == 1)
            UnlockAllLevels();

        resetCounter = 0;
        isResetClicked = false;
        unlockCounter = 0;
        isUnlockedClicked = false;
    }
    /// <summary>
    /// Rebuilds default data, clears the tutorial flag, saves, then reloads the scene so every
    /// object restarts from that saved state.
    /// </summary>
    public void ResetAllAndReset()
    {
        SetupGameData();
        ResetTutorialData();
        SaveData.saveData();
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
    }

    public void ResetTutorialData()
    {
        gameData.tutorialFinished = false;
        SaveData.saveData();
    }

    /// <summary>
    /// The current world's lock state is read from its WorldManager component, not from gameData.
    /// Only gameData is changed, and nothing is saved here, so the unlocks stay in memory until a
    /// later SaveData.saveData call.
    /// </summary>
    public void UnlockAllLevels()
    {
        bool currWorldUnlocked = false;
        int i = 0;
        if (GetCurrentWorld().unlocked) currWorldUnlocked = true;
        foreach(GameObject world in worldList)
        {
            gameData.worldDataList[i].unlocked = true;
            foreach(LevelData level in gameData.worldDataList[i].levelDataList)
            {
                level.unlocked = true;
            }
            i++;
        }
        ResetThoughtBubble();
        // Reselects level 0 so the select screen moves off the locked placeholder to a real level.
        if (!currWorldUnlocked) ChooseLevel(0);
        // Also marks the tutorial finished, so GetCurrentLevel stops returning the tutorial
        // puzzle.
        gameData.tutorialFinished = true;
    }

    public void HelloButtonToLevelSelectMode()
    {
        StartCoroutine(StartHelloExit());
    }

	/// <summary>
	/// Title outro before level select. The wobble component and any running title tweens are
	/// stopped first so the new scale tweens don't compete with them. The menu fades over 2 s, and
	/// the switch happens after 3 s.
	/// </summary>
	public IEnumerator StartHelloExit()
    {
		AudioController.Play("mega_match");

		main_title.GetComponent<RectWobble> ().enabled = false;
		main_title.transform.DOKill ();

		ShowPanel (MainMenuPanel, false, 2);
		ShowPanel (main_title, true, 0);
		ShowPanel (main_title_underline, true, 1);

		main_title_underline.transform.DOScaleY (322, 1.5f);
		main_title.transform.parent.transform.DOScale(main_title.transform.parent.transform.localScale.x * 1.1f, 4);

        yield return new WaitForSeconds(3);
		SwitchToLevelSelectMode ();
    }

    public void SwitchToLevelSelectMode()
    {
		// Refused while input is frozen or within fadeTime of the previous switch.
		if(inputFrozen || _timeSinceLastModeChange < fadeTime) return;
		_timeSinceLastModeChange = 0;
        // Until the tutorial is finished this leads to tutorial mode instead, and Update then
        // starts the tutorial puzzle.
        if (!instance.gameData.tutorialFinished)
        {
			// Activated before fading, since GetComponentsInChildren skips inactive objects and
			// ShowPanel would otherwise find nothing to fade.
			TutorialPanel.SetActive(true);
			CleanUpCurrentMode(gameMode);
			ShowPanel(TutorialPanel, true, fadeTime);
			gameMode = GameMode.TUTORIAL;
            return;
        }
        WorldSelectManager.instance.FocusCurrentWorld();
        // Cleanup must see the old gameMode, so it runs before the assignment.
        CleanUpCurrentMode(gameMode);
        gameMode = GameMode.LEVEL_SELECT;
		WorldSelectManager.instance.InitWorldSelect();
		WorldSelectPanel.SetActive(true);
		settingsButton.SetActive(true);
		ShowPanel(WorldSelectPanel, true);
		ShowPanel(settingsButton, true);
		ShowPanel(MainStarPanel, true);

		cam.DOColor(camInitBG, fadeTime);
	    // The thought bubble appears after 0.6 s; the handle lets a puzzle switch or
	    // ResetThoughtBubble cancel it.
	    ShowThoughtBubbleCo = StartCoroutine(ShowThoughtBubble(0.6f));
		HideQuitAndStayButtons ();

		if(autoStartLevel)
		{
			// The automatic puzzle start passes through the same fadeTime and inputFrozen guards
			// as a manual one.
			Invoke("SwitchToPuzzleMode", 0.3f);
		}
	}

	public void SwitchToPuzzleMode()
	{
		// A negative index means no level is selected, so there is nothing to play.
		if(gameData.GetCurrentLevelIndex()<0) return;
		if(_timeSinceLastModeChange < fadeTime) return;

		if(inputFrozen) return;
		_timeSinceLastModeChange = 0;

		// Starting any level marks the world as played, which clears its "new" badge and arrow
		// highlight, and saves at once.
		gameData.GetCurrentWorldData().unplayed = false;
		SaveData.saveData();

		WorldSelectManager.instance.AnimateCharacterTransform  ("to_puzzle_mode");
		CleanUpCurrentMode(gameMode);

		gameMode = GameMode.PUZZLE;
		AudioController.PlayAmbienceSound("atmo", 0.2f);

		cam.DOColor(puzzleBG, fadeTime);
		// Stops a delayed thought bubble that could otherwise appear over the puzzle.
		if(ShowThoughtBubbleCo!=null)
			StopCoroutine(ShowThoughtBubbleCo);
		ThoughtBubblePanel.transform.DOScale(ThoughtBubbleGraphicInitScale*3, fadeTime);

		// The goal comes from the selected level object, which is the tutorial puzzle while the
		// tutorial is unfinished.
		ScoreGoalDisplay.text = instance.GetCurrentLevel ().GetComponent<LevelManager> ().goalTotalScore.ToString();
		ScoreDisplay.text = "0";

		PuzzleModePanel.SetActive(true);
		ShowPanel(PuzzleModePanel, true);

		puzzleModeStarRewardCounter.transform.GetChild(1).GetComponent<Text>().text = string.Empty;

		FocusOnPuzzle();


		if(autoStartLevel)
		{
			// autoStartLevel spawns testLevel once, then clears itself so later starts use the
			// selected level.
			puzzleCoroutine = StartCoroutine (StartPuzzle (testLevel));
			autoStartLevel = false;
		}
		else
		{
			// Handle kept so CleanUpCurrentMode can cancel the spawn if the player leaves during
			// the fadeTime wait.
			puzzleCoroutine = StartCoroutine (StartPuzzle (GetCurrentLevel ()));
		}

		// Called on the object in the world's Levels list, not on the copy StartPuzzle creates
		// after fadeTime.
		GetCurrentLevel ().GetComponent<LevelManager> ().InitTexts (GetCurrentLevel ().name);

		string sayThis = GetCurrentLevel().GetComponent<LevelManager>().LevelStartDialogue;
		DialogueBubble.instance.SpeakThis(sayThis , fadeTime * 1.2f);
        MainMenuPanel.SetActive(false);
	}

	/// <summary>
	/// Skips the timing and input guards of SwitchToPuzzleMode, since Update calls it only once per
	/// tutorial.
	/// </summary>
	public void SwitchToPuzzleModeTutorial()
    {
		_timeSinceLastModeChange = 0;

		AnimateSockyTransform("to_puzzle_mode");
		CleanUpCurrentMode(gameMode);
		// The tutorial mode has no case in CleanUpCurrentMode, so the first call only freezes
		// input; the level-select panels are hidden by this explicit second call.
		CleanUpCurrentMode(GameMode.LEVEL_SELECT);

		gameMode = GameMode.PUZZLE;
		AudioController.PlayAmbienceSound("atmo", 0.2f);

		cam.DOColor(puzzleBG, fadeTime);

		ScoreGoalDisplay.text = TutorialPuzzle.GetComponent<LevelManager>().goalTotalScore.ToString();
		ScoreDisplay.text = "0";

		PuzzleModePanel.SetActive(true);
		ShowPanel(PuzzleModePanel, true);

		puzzleModeStarRewardCounter.transform.GetChild(1).GetComponent<Text>().text = string.Empty;

		puzzleCoroutine = StartCoroutine(StartPuzzle(TutorialPuzzle));

		string sayThis = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelStartDialogue_01);
		DialogueBubble.instance.SpeakThis(sayThis, fadeTime*1.2f);
		HyperAnalitycs.CustomEvent("Tutorial_2");
	}

	public void AnimateSockyTransform(string state)
	{
		Socky.transform.GetChild(0).GetComponent<Animator>().Play(state);
	}

	/// <summary>
	/// Toggles the best-tap counts under the level icons; UpdateSelectScreenUI fills their text
	/// only while the flag is set.
	/// </summary>
	public void TurnOnTapsInfo()
	{
		if(inputFrozen) 
		{	
			return;
		}
		if(!showingBestTapsInfo)
		{
			showingBestTapsInfo = true;
			WorldTapsInfoIcons.SetActive(true);
			WorldTapsInfoTextIndicator.SetActive(true);
		}
		else
		{
			showingBestTapsInfo = false;
			WorldTapsInfoIcons.SetActive(false);
			WorldTapsInfoTextIndicator.SetActive(false);
		}
	}

	public void FocusOnPuzzle()
	{
		// Only x is reset to 0; y and z keep their current values.
		cam.transform.position = new Vector3(0, cam.transform.position.y, cam.transform.position.z);
	}

	public WorldManager GetCurrentWorld()
	{
		// Index into worldList, whose order comes from InitializeCharacters.
		return worldList[gameData.currentWorldIndex].GetComponent<WorldManager>();
	}

	public GameObject GetCurrentLevel()
	{
        // Until the tutorial is finished every caller gets the tutorial puzzle, whatever the world
        // and level indices are.
        if (!gameData.tutorialFinished) return TutorialPuzzle;
		return GetCurrentWorld().Levels[gameData.GetCurrentLevelIndex()];
	}


    public void SwitchToMainMenuMode()
	{
		if(inputFrozen) 
		{	
			return;
		}
		CleanUpCurrentMode(gameMode);
		gameMode = GameMode.MAIN_MENU;
	}

	/// <summary>
	/// levelInt indexes the children of LevelStatusIcons, so it must be below their count.
	/// </summary>
	public void ChooseLevel(int levelInt)
	{
		if(inputFrozen) 
		{	
			return;
		}

		UpdateSelectScreenUI();

		// Each icon's punch tween carries the id "chooseLevel" plus the index, for example
		// "chooseLevel2", so tapping the same icon again kills the running punch first.
		DOTween.Kill("chooseLevel"+levelInt.ToString());

		List<SpriteRenderer> levelCircle = new List<SpriteRenderer>();
		foreach(Transform icon in LevelStatusIcons.transform)
		{
			levelCircle.Add(icon.GetComponent<SpriteRenderer>());
		}

        // Scale is reset to one before punching, so init is (1,1,1), the punch is 1.2 on each
        // axis, and no vibration is left over from an earlier punch.
        levelCircle[levelInt].transform.localScale = Vector3.one;
        Vector3 init = levelCircle[levelInt].transform.localScale;
		Tween punchTween = levelCircle[levelInt].transform.DOPunchScale(init * 1.2f, 0.5f, 10, 0);
		punchTween.id = "chooseLevel"+levelInt.ToString();

		instance.gameData.SetCurrentLevelIndex(levelInt);
		SetupPreviewBubbles();
    }

	/// <summary>
	/// Runs after the outro closes. It advances the stored selection, shows it with the choose
	/// animation and sound, and saves.
	/// </summary>
	public void BounceRecentlyUnlockedLevel()
	{
		instance.gameData.SelectNextLevel();

		AudioController.Play("woosh");
		ChooseLevel(gameData.GetCurrentWorldData().currentLevelIndex);

		SaveData.saveData();
	}

	/// <summary>
	/// Fills the select screen from gameData: level and world texts, play button, each level icon's
	/// color, pulse and beaten marker, then stars, arrows and the "new" badge. Icons are matched to
	/// levels by child index, so LevelStatusIcons and WorldTapsInfoIcons need at least as many
	/// children as the current world has levels.
	/// </summary>
	public void UpdateSelectScreenUI()
	{
		string levelName = string.Empty, levelDescrip = string.Empty, tapTotalText = string.Empty;
		CurrentLevelDisplayButton.color = ColorSheet.instance.StringToColor("level_name");

        WorldData currentWorldData = gameData.GetCurrentWorldData();

		// A locked world shows an unlock hint instead of level details and hides the play button.
		if(instance.gameData.GetCurrentLevelIndex() >=0 && currentWorldData.unlocked)
        {
			LevelManager currentLevel = instance.GetCurrentLevel().GetComponent<LevelManager>();
			levelName = currentLevel.LevelName;
			levelDescrip = currentLevel.LevelDescription;
			CurrentLevelDisplayButton.text = levelName;
			CurrentLevelDiscription.text = levelDescrip;
			CurrentWorldName.text = GetCurrentWorld().GetComponent<WorldManager>().GetWorldName();

			if(playButton.transform.localScale != Vector3.one)
				playButton.transform.localScale = Vector3.one;
		}
		else // show locked level
        {
			levelDescrip = string.Empty;
			string unlockedAt = LocalizeText.GetTextOnRow(Google2u.Game.rowIds.unlocks_at);
			// The localized row must contain the token "99" exactly once. For example "Unlocks at
			// 99 stars" splits into "Unlocks at " and " stars", the token and the text after it
			// are wrapped in a color tag, and 99 is then replaced by the world's star threshold.
			// Without the token, parser[1] is out of range.
			string[] parser = unlockedAt.Split(new string[] { "99" }, System.StringSplitOptions.None);
			unlockedAt = parser[0] + "<color=#FFE060FF>99" + parser[1] + "</color>";
			unlockedAt = unlockedAt.Replace("99", GetCurrentWorld().starsNeededToUnlockThreshold.ToString());
			CurrentLevelDisplayButton.text = unlockedAt;

			string getMoreStars = LocalizeText.GetTextOnRow(Google2u.Game.rowIds.get_more_stars);
			CurrentLevelDiscription.text = getMoreStars;
			CurrentWorldName.text = "???";


			if (playButton.transform.localScale != Vector3.zero)
				playButton.transform.localScale = Vector3.zero;
		}

		List<SpriteRenderer> iconRen = new List<SpriteRenderer>();
		List<SpriteRenderer> iconLockRen = new List<SpriteRenderer>();
		foreach(Transform icon in LevelStatusIcons.transform)
		{
			iconRen.Add(icon.GetComponent<SpriteRenderer>());
			iconLockRen.Add(icon.GetChild(0).GetComponent<SpriteRenderer>());
		}

		List<SpriteRenderer> tapTotalIconRen = new List<SpriteRenderer>();
		foreach(Transform tapIcon in WorldTapsInfoIcons.transform)
		{
			tapTotalIconRen.Add(tapIcon.GetComponent<SpriteRenderer>());
		}


		Color highlight = ColorSheet.instance.StringToColor("level_selected");
		Color unlocked = ColorSheet.instance.StringToColor("level_unlocked");
		Color locked = ColorSheet.instance.StringToColor("level_locked");

		List<LevelData> levelDataList = gameData.GetCurrentWorldData().levelDataList;
		for(int i = 0; i<levelDataList.Count; i++)
		{
			if(levelDataList[i].unlocked) // unlocked
			{
				iconRen[i].GetComponent<Button>().interactable = true;

				if(i == instance.gameData.GetCurrentLevelIndex())
				{
				   // highlighted
				   iconRen[i].color = highlight;
				   // Child 1 of each icon is the selection marker, scaled up only on the current
				   // level.
				   iconRen[i].transform.GetChild(1).localScale = new Vector3(1.6f, 1.6f, 1.6f);
				   tapTotalIconRen[i].color = highlight;
				}
				else
				{
                    // unlocked
                    iconRen[i].color = unlocked;
					iconRen[i].transform.GetChild(1).localScale = Vector3.zero;
					tapTotalIconRen[i].color = unlocked;
				}

				// The idle pulse loops forever, so it is started only when the icon has no tween;
				// calling this every frame therefore never stacks pulses.
				if(!DOTween.IsTweening(iconRen[i].transform))
				{
					iconRen[i].transform.localScale = Vector3.one;
					iconRen[i].transform.DOPunchScale(new Vector3(0.11f, 0.11f, 0.11f), 0.8f, 0, 0).SetLoops(-1);
				}

				if(!DOTween.IsTweening(tapTotalIconRen[i].transform))
				{
					tapTotalIconRen[i].transform.localScale = Vector3.one * 1.5f;
					tapTotalIconRen[i].transform.DOPunchScale(new Vector3(0.11f, 0.11f, 0.11f), 0.8f, 0, 0).SetLoops(-1);
				}

				// Tap counts refresh only while the info is shown; a level that isn't beaten shows
				// an empty count.
				if(showingBestTapsInfo)
				{
					if(levelDataList[i].beaten)
					{
						tapTotalText = levelDataList[i].lowScore.ToString();
					}
					else
					{
						tapTotalText = string.Empty;
					}
					tapTotalIconRen[i].transform.GetChild(0).GetComponent<Text>().text = tapTotalText;
				}
			}
			else
			{
				// set as locked
				iconRen[i].color = locked;
				tapTotalIconRen[i].color = locked;
                iconRen[i].GetComponent<Button>().interactable = false;

                iconRen[i].transform.GetChild(1).localScale = Vector3.zero;

				// Locked icons stop pulsing and snap back to scale one, so no mid-pulse scale is
				// left behind.
				iconRen[i].transform.localScale = Vector3.one;
				iconRen[i].transform.DOKill();

				tapTotalIconRen[i].transform.localScale = Vector3.one *1.5f;
				tapTotalIconRen[i].transform.DOKill();
			}

			// Child 0 of each icon is shown only for beaten levels.
			if(levelDataList[i].beaten) // set icon to state
			{
				iconLockRen[i].enabled = true;
			}
			else
			{
				iconLockRen[i].enabled = false;
			}
		}
		SetupLevelStars();
		SetupCharacterSelectArrows();
		SetupNewUnplayedBadge();
	}

	/// <summary>
	/// Stops all icon pulses; since IsTweening then returns false, the next UpdateSelectScreenUI
	/// restarts them cleanly.
	/// </summary>
	public void ResetLevelIcons()
	{
		List<SpriteRenderer> iconRen = new List<SpriteRenderer>();
		foreach(Transform icon in LevelStatusIcons.transform)
		{
			iconRen.Add(icon.GetComponent<SpriteRenderer>());
		}

		List<LevelData> levelDataList = gameData.GetCurrentWorldData().levelDataList;
		for(int i = 0; i<levelDataList.Count; i++)
		{ 
			iconRen[i].transform.localScale = Vector3.one;
			iconRen[i].transform.DOKill();
		}
	}

	public void UnlockNextLevel()
	{
		gameData.UnlockNextLevel();
	}

	/// <summary>
	/// Waits fadeTime so the previous screen fades out before the level appears; the instance is
	/// kept for later cleanup and the outro.
	/// </summary>
	IEnumerator StartPuzzle(GameObject puzzlePrefab)
	{
		yield return new WaitForSeconds(fadeTime);
		currentPuzzleObj = Instantiate(puzzlePrefab);
	}

	public void PlayMenuSound()
	{
		if(inputFrozen)
		{
			return;
		}
		AudioController.Play("tock");
	}

	/// <summary>
	/// Tears down the mode being left and ends by freezing input for 0.3 s. Modes with no case
	/// here, such as OPTIONS and TUTORIAL, get only that freeze.
	/// </summary>
	public void CleanUpCurrentMode(GameMode gMode)
	{
		switch(gMode)
		{
			case GameMode.MAIN_MENU:
				ShowPanel(MainMenuPanel, false);
			break;

			case GameMode.LEVEL_SELECT:
				ShowPanel(WorldSelectPanel, false);
				ShowPanel(settingsButton, false);
				ShowPanel(ThoughtBubblePanel, false);
				ShowPanel(MainStarPanel, false);
				ShowPanel(EndlessScrollingBG, false);
				if(FadeInPreviewBubblesCo!=null)
					StopCoroutine(FadeInPreviewBubblesCo);
			break;

			case GameMode.OPTIONS:
			break;

			case GameMode.PUZZLE:
				AudioController.StopAmbienceSound();
				ShowPanel(PuzzleModePanel, false);
				ShowPanel(ScoreDisplayPanel, false);
				// Stops a spawn still waiting in StartPuzzle, so leaving early never creates a
				// puzzle after the fact.
				if(puzzleCoroutine!=null)
					StopCoroutine(puzzleCoroutine);

				LevelManager.instance.KillUIElements();
				DialogueBubble.instance.EndSpeak();
				GridManager.instance.RegularTime();
				instance.inputFrozen = false;
				Destroy(currentPuzzleObj);
				HideSweatEffect();

				// exitTutorialMode skips the character's return animation once and then resets
				// itself.
				if(!exitTutorialMode)
				{
					WorldSelectManager.instance.AnimateCharacterTransform("to_level_select");
				}
				else
				{
					exitTutorialMode = false;
				}
				
				ThoughtBubblePanel.transform.DOScale(ThoughtBubbleGraphicInitScale, fadeTime);
				// Refreshes and saves progress after the puzzle object is destroyed.
				UpdateSelectScreenUI();
				SetupLevelStars();
				LevelManager.instance.DisablePopCountTrackerUI();
				ResetLevelIcons();
				SaveData.saveData();

				// The freeze at the end of the method restarts this same 0.3 s timer.
				FreezeInput(0.3f);
				ShowPanel(EndlessScrollingBG, true);
			break;
		}
		FreezeInput(0.3f);
	}

	/// <summary>
	/// Fades every SpriteRenderer, Text and Image under g over fadeTime. Existing tweens on each
	/// are killed first, so a fade-in and fade-out never run together. Buttons switch interactable
	/// at once, not at the end of the fade. GetComponentsInChildren skips inactive children, so
	/// they are not touched.
	/// </summary>
	public void ShowPanel(GameObject g, bool show)
	{
		float amount;
		if(show) amount = 1f;
		else amount = 0f;

		foreach(SpriteRenderer spr in g.GetComponentsInChildren<SpriteRenderer>())
		{
			DOTween.Kill(spr);
			spr.DOFade(amount, fadeTime);
		}
		foreach(Text txt in g.GetComponentsInChildren<Text>())
		{
			DOTween.Kill(txt);
			txt.DOFade(amount, fadeTime);
		}
		foreach(Image img in g.GetComponentsInChildren<Image>())
		{
			DOTween.Kill(img);
			img.DOFade(amount, fadeTime);
		}
		foreach(Button btn in g.GetComponentsInChildren<Button>())
		{
			btn.interactable = show;
		}

	}

	/// <summary>
	/// Same as the overload above with an explicit duration; 0 applies the change at once, as Start
	/// uses.
	/// </summary>
	public void ShowPanel(GameObject g, bool show, float speed)
	{
		
		float amount;
		if(show) amount = 1f;
		else amount = 0f;
		
		foreach(SpriteRenderer spr in g.GetComponentsInChildren<SpriteRenderer>())
		{
			DOTween.Kill(spr);
			spr.DOFade(amount, speed);
		}
		foreach(Text txt in g.GetComponentsInChildren<Text>())
		{
			DOTween.Kill(txt);
			txt.DOFade(amount, speed);
		}
		foreach(Image img in g.GetComponentsInChildren<Image>())
		{
			DOTween.Kill(img);
			img.DOFade(amount, speed);
		}
		foreach(Button btn in g.GetComponentsInChildren<Button>())
		{
			btn.interactable = show;
		}
		
	}

	/// <summary>
	/// Freezes input now. A positive timer replaces any pending unfreeze, so the latest call sets
	/// the end time. A timer of 0 or less freezes until something else clears inputFrozen, such as
	/// HideQuitAndStayButtons or puzzle cleanup.
	/// </summary>
	public void FreezeInput(float timer)
	{
		if(inputFreezerCoroutine!=null)
			StopCoroutine(inputFreezerCoroutine);
		if(timer > 0)
			inputFreezerCoroutine = StartCoroutine (UnfreezeInput(timer));  
		inputFrozen = true;
	}

	public IEnumerator UnfreezeInput(float timer)
	{
		yield return new WaitForSeconds(timer);
		inputFrozen = false;
	}

	public void CameraShake(float intensity)
	{
		// Each shake starts from the position captured in Start, so repeated or overlapping shakes
		// don't drift the camera; the shake fades out over 0.7 s.
		cam.transform.position = initCamPosition;
		cam.transform.DOShakePosition(0.7f, intensity, 10, 90, false, true);
	}

    public void CameraShake()
    {
        cam.transform.position = initCamPosition;
        cam.transform.DOShakePosition(0.7f, 0.15f, 10, 90, false, true);
    }

	/// <summary>
	/// Loads every prefab under Resources/Bubbles. Each must carry a Bubble component, and when two
	/// share a nameID the one loaded later replaces the earlier entry.
	/// </summary>
	void InitAllBubblesDictionary()
	{
		GameObject[] loadAllBubbles = Resources.LoadAll<GameObject>("Bubbles");

		AllBubbles = new Dictionary<string, GameObject>();

		foreach(GameObject bubbleType in loadAllBubbles)
		{
			AllBubbles[bubbleType.GetComponent<Bubble>().nameID] = bubbleType;
		}
	}

	/// <summary>
	/// Fades the bubble out in 0.12 s and restarts the delayed show, cancelling any earlier one, so
	/// the preview matches the new selection.
	/// </summary>
	public void ResetThoughtBubble()
	{
		ShowPanel(ThoughtBubblePanel, false, 0.12f);
		if(ShowThoughtBubbleCo!=null)
			StopCoroutine(ShowThoughtBubbleCo);
		ShowThoughtBubbleCo = StartCoroutine(ShowThoughtBubble(0.6f));
	}

	public IEnumerator ShowThoughtBubble(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Checked after the delay, since the player may have moved to a locked world meanwhile.
		if(!gameData.worldDataList[gameData.currentWorldIndex].unlocked) yield break;

		ThoughtBubblePanel.SetActive(true);
		ShowPanel(ThoughtBubblePanel, true);
		SetupPreviewBubbles();
	}

	/// <summary>
	/// Shows the badge only for an unlocked, unplayed world. Because this runs every frame, a scale
	/// tween starts only when none is running and the scale is not already at its target.
	/// </summary>
	public void SetupNewUnplayedBadge()
	{
		if(gameData.GetCurrentWorldData().unlocked && gameData.GetCurrentWorldData().unplayed)
		{
			if(!newUnplayed.transform.DOIsTweening())
				if(newUnplayed.transform.localScale.x != newUnplayedDefaultSize.x)
					newUnplayed.transform.DOScale(newUnplayedDefaultSize, 0.1f);
		}
		else
		{
			if(!newUnplayed.transform.DOIsTweening())
				if(newUnplayed.transform.localScale.x != 0)
					newUnplayed.transform.DOScale(0f, 0.05f).SetEase(Ease.OutCubic);
		}
	}

	/// <summary>
	/// The left arrow shows when a world exists before the current one and the right arrow when one
	/// exists after it. With 3 worlds, index 0 hides the left arrow and index 2 hides the right.
	/// </summary>
	public void SetupCharacterSelectArrows()
	{
		if(gameData.currentWorldIndex>0)
		{
			if(!L_characterArrow.transform.DOIsTweening())
				if(L_characterArrow.transform.localScale.x != L_init_arrowScale.x)
					L_characterArrow.transform.DOScale(L_init_arrowScale, 0.14f);
		}
		else
		{
			if(!L_characterArrow.transform.DOIsTweening())
				if(L_characterArrow.transform.localScale.x != 0)
					L_characterArrow.transform.DOScale(0f, 0.14f);
		}

		if(gameData.currentWorldIndex<gameData.worldDataList.Count-1)
		{
			if(!R_characterArrow.transform.DOIsTweening())
				if(R_characterArrow.transform.localScale.x != 1)
					R_characterArrow.transform.DOScale(R_init_arrowScale, 0.14f);
		}
		else
		{
			if(!R_characterArrow.transform.DOIsTweening())
				if(R_characterArrow.transform.localScale.x != 0)
					R_characterArrow.transform.DOScale(0f, 0.14f);
		}

		HighlightArrowForUnplayedOffscreenCharacter();
	}

	/// <summary>
	/// Lights the "new" badge on a side's arrow when any world on that side has its first level
	/// unlocked and is unplayed; otherwise the badge is zeroed. Every world needs at least one
	/// level for the index 0 lookup.
	/// </summary>
	void HighlightArrowForUnplayedOffscreenCharacter()
    {
		bool rightFlag = false, leftFlag = false;

		for (int i = 0; i < gameData.worldDataList.Count; i++)
		{
			if(i > gameData.currentWorldIndex)
			{
				if(gameData.worldDataList[i].levelDataList[0].unlocked && gameData.worldDataList[i].unplayed)
                {
					R_characterArrow.transform.parent.GetChild(0).transform.localScale = R_init_new_arrowScale;
					rightFlag = true;
				}
			}
			else if(i < gameData.currentWorldIndex)
            {
				if(gameData.worldDataList[i].levelDataList[0].unlocked && gameData.worldDataList[i].unplayed)
                {
					L_characterArrow.transform.parent.GetChild(0).transform.localScale = L_init_new_arrowScale;
					leftFlag = true;
				}
			}
        }
        

        if (!rightFlag)
            if (R_characterArrow.transform.parent.GetChild(0).transform.localScale.x != 0)
                R_characterArrow.transform.parent.GetChild(0).transform.localScale = Vector2.zero;
        if (!leftFlag)
            if (L_characterArrow.transform.parent.GetChild(0).transform.localScale.x != 0)
                L_characterArrow.transform.parent.GetChild(0).transform.localScale = Vector2.zero;
    }

	/// <summary>
	/// Stars are hidden and reset first, so a locked world leaves none visible.
	/// </summary>
	public void SetupLevelStars()
	{
		// reset all to empty
		foreach(SpriteRenderer srend in levelStars)
		{
			srend.color = ColorSheet.instance.StringToColor("level_locked");
			srend.gameObject.SetActive(false);
		}

		if(!gameData.worldDataList[gameData.currentWorldIndex].unlocked) return;
	
		int myStars = gameData.GetCurrentLevelData().levelStars;

		if(gameData.GetCurrentWorldData().unlocked)
        {
			//show empty stars
			foreach(SpriteRenderer srend in levelStars)
			{
				srend.gameObject.SetActive(true);
			}
		}

		// Counts 1 to 3 light that many stars from the left; 0, or any other value, leaves all
		// three empty. levelStars needs at least 3 entries.
		switch(myStars)
		{
			case 0:
			break;

			case 1:
				levelStars[0].color = ColorSheet.instance.StringToColor("star_on");
			break;

			case 2:
				levelStars[0].color = ColorSheet.instance.StringToColor("star_on");
				levelStars[1].color = ColorSheet.instance.StringToColor("star_on");
			break;

			case 3:
				levelStars[0].color = ColorSheet.instance.StringToColor("star_on");
				levelStars[1].color = ColorSheet.instance.StringToColor("star_on");
				levelStars[2].color = ColorSheet.instance.StringToColor("star_on");
			break;
			
		}

	}

	/// <summary>
	/// Rebuilds the preview ring for the selected level. Old previews are destroyed, and since
	/// Destroy takes effect at the end of the frame, the child loop can iterate while destroying.
	/// </summary>
	public void SetupPreviewBubbles()
	{
		if(!gameData.worldDataList[gameData.currentWorldIndex].unlocked) return;

		if(centerBubble!=null)
			Destroy(centerBubble);

		foreach(Transform go in PreviewBubbles.transform)
		{
			Destroy(go.gameObject);
		}

		List<GameObject> bubblesList = new List<GameObject>();

		// A level speed of 0 means unset, and 8 is used instead.
		if(GetCurrentLevel().GetComponent<LevelManager>().previewBubbleSpeed != 0)
		PreviewBubbles.GetComponent<AnimateRadialLayout>().speed = GetCurrentLevel().GetComponent<LevelManager>().previewBubbleSpeed;
		else
		PreviewBubbles.GetComponent<AnimateRadialLayout>().speed = 8;

		bubblesList.AddRange(GetCurrentLevel().GetComponent<GridManager>().startingBubblePrefabList);

		// With a center preview bubble set, the last starting prefab is dropped here, since
		// FadeInPreviewBubbles shows the center bubble separately.
		if(GetCurrentLevel ().GetComponent<LevelManager> ().centerPreviewBubble != null)
			bubblesList.RemoveAt (bubblesList.Count - 1);

		BubbleWaveChange[] waveChanges = GetCurrentLevel().GetComponents<BubbleWaveChange>();
		foreach(BubbleWaveChange waveChange in waveChanges)
		{
			bubblesList.AddRange(waveChange.BubblePrefabs);
		}

		// Duplicates are removed by reference, so each prefab is previewed once. For example,
		// starting [A,B,C] with a center bubble becomes [A,B], adding waves [B,D] gives [A,B,B,D],
		// and this leaves [A,B,D].
		bubblesList = bubblesList.Distinct().ToList();

		List<GameObject> spawnedList = new List<GameObject>();

		foreach(GameObject bubble in bubblesList)
		{
			GameObject bub = Instantiate(bubble);
			spawnedList.Add(bub);
			bub.transform.SetParent(PreviewBubbles.transform);
			bub.GetComponent<Bubble>().previewBubble = true;
		}

		FadeInPreviewBubblesCo = StartCoroutine(FadeInPreviewBubbles(spawnedList));
	}

	/// <summary>
	/// Fades previews in one by one from the end of the list, 0.15 s apart, so 4 bubbles finish
	/// appearing after 0.6 s. The center bubble, if any, appears at once.
	/// </summary>
	public IEnumerator FadeInPreviewBubbles(List<GameObject> listy)
	{
		List<GameObject> listyy =  listy.ToList();

		if(GetCurrentLevel().GetComponent<LevelManager>().centerPreviewBubble != null)
        {
			centerBubble = Instantiate(GetCurrentLevel().GetComponent<LevelManager>().centerPreviewBubble);
			centerBubble.GetComponent<Bubble>().FadeIn();
			centerBubble.GetComponent<Bubble>().previewBubble = true;
			// Parented to PreviewBubbles' parent, not to PreviewBubbles, so it is removed through
			// centerBubble rather than by the child-destroy loop.
			centerBubble.transform.SetParent(PreviewBubbles.transform.parent);
			centerBubble.transform.position = PreviewBubbles.transform.position;

			Vector2 centBubPunchScale = centerBubble.transform.localScale;
			centerBubble.transform.DOPunchScale(new Vector2(centBubPunchScale.x * 0.2f, centBubPunchScale.y * 0.2f), 0.8f, 8, 1);
		}

		for (int i = listyy.Count - 1; i >= 0; i--)
		{
			yield return new WaitForSeconds(0.15f);
			// A later SetupPreviewBubbles may destroy these while this coroutine still runs, and a
			// destroyed object compares equal to null.
			if (listyy[i] != null)
			{
				DOTween.Kill(listyy[i].GetComponent<Bubble>());
				DOTween.Kill(listyy[i].transform);
				Vector2 scale = listyy[i].transform.localScale;
				listyy[i].GetComponent<Bubble>().FadeIn();
				listyy[i].transform.DOPunchScale(new Vector2(scale.x * 0.2f, scale.y * 0.2f), 0.8f, 8, 1);
			}
		}
	}


	/// <summary>
	/// Shows the end-of-level panel and starts counting at once through LevelOutroEnd. Texts are
	/// relocalized first, then the token " tapTotal#" is appended to the localized text so the
	/// counter can be substituted into it on each update.
	/// </summary>
	public void LevelOutroStart()
	{
		Debug.Log (this + "-- LevelOutroStart ---");
		LevelOutroGLocalizeText.UpdateLanguage ();
		LevelOutroTextDefault = LevelOutroText.text + " tapTotal#";
		LevelOutroState = 1;
        LevelOutroPopcount = 0;
		ShowPanel(LevelOutro, true, 0.5f);
		LevelOutro.GetComponent<BoxCollider2D>().enabled = true;

		int starCount;

		if(LevelManager.instance != null) // during dev prefab test
		{
			starCount = LevelManager.instance.CalculateStars(); 
		}
		else
		{
			starCount = 3;
		}

		foreach(SpriteRenderer star in LevelOutroStars)
		{
			star.color = ColorSheet.instance.StringToColor("level_locked");
			// Stars start empty and at zero scale; ScaleUpStars grows them and RingStars lights
			// the earned ones.
			star.GetComponent<RectTransform>().localScale = Vector2.zero;
		}

	    ShowPanel(MainStarPanel, true);
		LevelOutroTextParser();

		LevelOutroLevelName.text = instance.currentPuzzleObj.GetComponent<LevelManager>().LevelName;

		LevelOutroEnd();
	}

	/// <summary>
	/// Writes the current counter into the outro text and labels the star thresholds, for example a
	/// threeStarPopcount of 12 gives "&lt;12". The return value is an empty string.
	/// </summary>
	public string LevelOutroTextParser()
	{
		string endText = LevelOutroTextDefault;
		endText = endText.Replace("tapTotal#", LevelOutroCounter);
		LevelOutroText.text = endText;

		string endTextStarAmountThree = "<e#";
		endTextStarAmountThree = endTextStarAmountThree.Replace("e#", instance.currentPuzzleObj.GetComponent<LevelManager>().threeStarPopcount.ToString());
		LevelOutroThreeStarReq.text = endTextStarAmountThree;
		string endTextStarAmountTwo = "<g#";
		endTextStarAmountTwo = endTextStarAmountTwo.Replace("g#", instance.currentPuzzleObj.GetComponent<LevelManager>().twoStarPopcount.ToString());
		LevelOutroTwoStarReq.text = endTextStarAmountTwo;
		return string.Empty;
	}

	public void LevelOutroEnd()
	{
        if (LevelManager.instance != null)
        { // during dev prefab test
            // Without a LevelManager, no counting, star scaling or star ringing starts.
            AddPops(LevelManager.instance.popCount);
        }

		// When both alerts are pending, the best-score alert is shown last, so icon 0 is the one
		// left visible.
		if(WaitingForNewClientAlert)
		{
			AudioController.Play("alert");
			ShowAlertBadge(1);
		}

		if(WaitingForNewBestScoreAlert)
		{
			AudioController.Play("alert");
			ShowAlertBadge(0);
		}
		UpdateMainStarUI();
        // isRateEnabled turns false only when the prompt is shown, so the check repeats after each
        // outro until then.
        if (isRateEnabled)
            RateApp();
    }

	public void UpdateMainStarUI()
	{
		MainStarCounterTextObject.text = gameData.MainStarCountString();
	}

    public bool isRateEnabled = true;
    void RateApp()
    {
        Debug.Log(this + "--- Rate App ---");
        
        Debug.Log("gameData.MainStarCount (): " + gameData.MainStarCount());

        // Prompts once: only at 10 or more stars and while the PlayerPrefs key is still 0, then
        // sets the key and disables the plugin's prompt.
        if (gameData.MainStarCount()>= 10 && PlayerPrefs.GetInt("RateMeFirstTime", 0) == 0)
        {
            isRateEnabled = false;

            Debug.Log(this + "--- Rate App IF ---");
            PlayerPrefs.SetInt("RateMeFirstTime", 1);
            NPBinding.Utility.RateMyApp.AskForReviewNow();
            NPSettings.Utility.RateMyApp.IsEnabled = false; 
            
        }
    }
	/// <summary>
	/// Closes the outro: stops counting, hides the panel and its collider and the alert. A queued
	/// bounce of the newly unlocked level runs once the fade has finished, after fadeTime + 0.1 s.
	/// </summary>
	public void LevelOutroKill()
	{
		if(LevelOutroPopcounterCo!=null)
			StopCoroutine(LevelOutroPopcounterCo);
		LevelOutroState = -1;
		waitForLevelOutro = false;
		ShowPanel(LevelOutro, false, 0.2f);
		LevelOutro.GetComponent<BoxCollider2D>().enabled = false;

		HideAlertStar();

		if(waitToBounceRecentlyUnlockedLevel)
        {
			waitToBounceRecentlyUnlockedLevel = false;
			Invoke("BounceRecentlyUnlockedLevel", fadeTime + 0.1f);
        }
	}

	public void AddPops(int pops)
	{
		LevelOutroPopcounterCo = StartCoroutine(CountPops(pops));
	}

	/// <summary>
	/// alertStarMode is a child index under alertStar's first child; only that icon stays active.
	/// Both waiting flags are cleared here.
	/// </summary>
	public void ShowAlertBadge(int alertStarMode)
	{
		alertStar.transform.DOKill();
		alertStar.transform.localScale = Vector3.zero;
		alertStar.transform.DOScale(alertStarDefaultSize, 0.4f).SetEase(Ease.OutBounce);

		AlertStarMode = alertStarMode;
		WaitingForNewBestScoreAlert = false;
		WaitingForNewClientAlert = false;
		
		foreach(Transform iconID in alertStar.transform.GetChild(0))
		{
			iconID.gameObject.SetActive(false);
		}
		alertStar.transform.GetChild(0).transform.GetChild(alertStarMode).gameObject.SetActive(true);
	}
	public void HideAlertStar()
	{
		alertStar.transform.DOKill();
		alertStar.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.OutBounce);
	}

	/// <summary>
	/// Spaces the count so it takes about 0.5 s whatever the total; for 20 pops each step waits
	/// 0.025 s. With 0 pops the loop never divides and the stars ring at once.
	/// </summary>
	IEnumerator CountPops(int pops)
	{
      StartCoroutine(ScaleUpStars());

        for (int i = 0; i < pops;i++)
        {
            LevelOutroPopcount++;
            LevelOutroCounter = LevelOutroPopcount.ToString();
            AudioController.Play("count_point");

            LevelOutroTextParser();
            yield return new WaitForSeconds(0.5f / pops);
        }                
      StartCoroutine(RingStars());
    }

	/// <summary>
	/// Stars grow to scale 25 one after another, 0.1 s apart.
	/// </summary>
	IEnumerator ScaleUpStars()
	{
		for (int i = 0; i < LevelOutroStars.Length; i++) 
		{
			LevelOutroStars[i].transform.DOScale(25, 0.25f).SetEase(Ease.InOutElastic);
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// LevelOutroStars needs at least as many entries as the star count. Sounds are numbered from
	/// nice_dink0, and each particle burst is destroyed after 1 s.
	/// </summary>
	IEnumerator RingStars()
	{
		int stars;

		if(LevelManager.instance != null) // during dev prefab test
		{
			stars = LevelManager.instance.CalculateStars(); 
		}
		else
		{
			stars = 3;
		}

		for (int i = 0; i < stars; i++) {
			LevelOutroStars [i].color = ColorSheet.instance.StringToColor("star_on");
			LevelOutroStars[i].transform.DOShakePosition(1, 10, 20, 90, false, true);
			AudioController.Play("nice_dink"+i.ToString());
			GameObject particles = Instantiate(starParticle, LevelOutroStars[i].transform);
			particles.transform.position = LevelOutroStars[i].transform.position;
			Destroy(particles, 1);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void ShowSweatEffect()
	{
		// The flag keeps the animator bool and effect from being set again while already showing.
		if(sweatEffectShowing) return;
		// The character's Animator sits on the first child of the current world's first child.
		GetCurrentWorld().transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>().SetBool("isSweating", true);
		sweatEffectShowing = true;
		sweat_effect.SetActive(true);
	}

	public void HideSweatEffect()
	{
		if(!sweatEffectShowing) return;
		GetCurrentWorld().transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>().SetBool("isSweating", false);
		sweatEffectShowing = false;

		sweat_effect.SetActive(false);
	}

    /// <summary>
    /// Stores the chosen language option under the FORCEDLANGUAGE key and loads the scene at build
    /// index 1.
    /// </summary>
    public void OnClickSetup(int option)
    {
        PlayerPrefs.SetInt("FORCEDLANGUAGE", option);
        SceneManager.LoadSceneAsync(1);
    }

    public void ShowSetupView()
    {
       
    }
}
