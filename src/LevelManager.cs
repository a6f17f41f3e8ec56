using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	public static LevelManager instance;

	public string LevelName;
	public string LevelDescription;
	public string LevelStartDialogue;
	public string LevelLoseDialogue;
	public string LevelWinDialogue;

	public int world;
	public int level;

	public bool levelStarted;
	public bool levelEnded;
	public bool levelWon;

	public int popCount;
	public int wave_count;
	public int popsTilNewLine;
	public int popsTilNewLineDefault;

	float initLevelTextX;
	Text 		 	LevelTextDisplay;
	GameObject 	LevelTextUnderline;
	Vector3		initUnderlineSize;
	public GameObject LevelTextPrefab;
	GameObject 	LevelTextTarget;

	public GameObject[] LevelTextObjects;

	public int goalTotalScore;
	public int twoStarPopcount;
	public int threeStarPopcount;
	public Dictionary<string, int> goalBubbleScores;
	public List<string> goalBubbleScoresStrings;
	public bool EndlessLevel;
	[HideInInspector]
	public bool EndlessLevelGoalMet = false;

	public int currentScore = 0;
	Dictionary<string, int> bubbleScores;

	public int goalCount = 0;

	public bool lineDropWaiting;
	public bool startsUnlocked = false;

	private BubbleWaveChange[] waveChangeArray;
	public List<GameObject> currentWaveList;
	public List<GameObject> mainWaveList;
	
	private SpriteRenderer[] popCountIconSprites;

	public bool 							levelWonWithPoints  = false;

	public TextsManager textsManager;

	public float previewBubbleSpeed;
	public bool drmeepLevel;
	public GameObject centerPreviewBubble;

	public void InitTexts(string name){
		textsManager.Init(name);
		SetTexts();
	}

	// Use this for initialization
	void Start ()
	{
		instance = this;

		popsTilNewLine = popsTilNewLineDefault;

		//score calculations
		currentScore = 0;

		bubbleScores = new Dictionary<string, int>();

		goalCount = 0;

		if(goalTotalScore > 0){
			goalCount++;
		}

		goalBubbleScores = new Dictionary<string, int>();
		foreach(string s in goalBubbleScoresStrings){
			// Each entry must be "name_count", e.g. "red_5" gives a goal of 5 for "red". A missing
			// underscore or a count that is not a number throws.
			string[] pieces = s.Split('_');
			goalBubbleScores[pieces[0]] = int.Parse(pieces[1]);
			goalCount++;
		}
		
		// Twelve slots limit how many pop-up texts stack at once; further texts get index -1.
		LevelTextTarget = GameObject.FindGameObjectWithTag("LevelTextDisplay");
		LevelTextObjects = new GameObject[12];
		
		waveChangeArray = 	GetComponents<BubbleWaveChange>();
		// Both lists are set to the same list object, so Add and Remove in UpdateWaveList also
		// change the grid manager's starting list.
		currentWaveList = GridManager.instance.startingBubblePrefabList;
		mainWaveList = GridManager.instance.startingBubblePrefabList;
		UpdateWaveList();
		
		popCountIconSprites = MainGameManager.instance.PopCountIcons.GetComponentsInChildren<SpriteRenderer>();
	}


	void Update () 
	{
		#region TEMP CODE
		if( Input.GetKeyDown("p") ){

			string comboText = LocalizeText.GetTextOnRow(Game.rowIds.x_combo);
			StartCoroutine(DisplayLevelTextCo("2 " + comboText, "combo"));

			AddScore(10);
		}

		if( Input.GetKeyDown("k") ){

			string megaMatch = LocalizeText.GetTextOnRow(Game.rowIds.mega_match);
			StartCoroutine(DisplayLevelTextCo(megaMatch, "mega_match"));

			AddScore(25);
		}
		#endregion

		// Gameplay starts on the first frame after the start dialogue stops. levelStarted keeps it
		// from running twice.
		if( !levelStarted && !DialogueBubble.instance.started ){
			StartGamePlay();
		}

		if( DialogueBubble.instance.showing && 
			MainGameManager.instance.waitForLevelOutro && 
			MainGameManager.instance.gameData.tutorialFinished ){
			if (MainGameManager.instance.LevelOutroState < 0){
							MainGameManager.instance.LevelOutroStart();
			}
		}


		// Waits until the dialogue and outro are both done. Tutorial levels branch by result: a
		// win plays the diploma, a loss restarts the tutorial flow.
		if(levelEnded && !DialogueBubble.instance.started && !MainGameManager.instance.waitForLevelOutro){
			if(MainGameManager.instance.gameData.tutorialFinished){
				MainGameManager.instance.SwitchToLevelSelectMode();
			}else if(levelWon){
				if(!GetComponent<TutorialTapManager>().tutorialReadyToEnd){
					//play diploma animation
					if(!GetComponent<TutorialTapManager>().diplomaAnimated){
						GetComponent<TutorialTapManager>().diplomaAnimated = true;
						// diplomaAnimated keeps the diploma from being scheduled again on later
						// frames.
						GetComponent<TutorialTapManager>().Invoke ("AnimateDiploma", 2.0f);
						PlayerPrefs.SetInt("tutorialCompleted", 1);
					}
				}else if(!DialogueBubble.instance.showing){
					//tutorial completed. diploma modal finished!
					MainGameManager.instance.gameMode = MainGameManager.GameMode.PUZZLE;
					MainGameManager.instance.gameData.tutorialFinished = true;
					SaveData.saveData();

					//	gotta show this panel cause it gets turned off from the tutorial
					MainGameManager.instance.ShowPanel(MainGameManager.instance.TutorialPanel, false, 0.3f);
					MainGameManager.instance.exitTutorialMode = true;
					MainGameManager.instance.SwitchToLevelSelectMode();
				}
			}else{
				MainGameManager.instance.SwitchToPuzzleModeTutorial();
			}
		}
	}
	
	void UpdateStarRewardCounter(){
		// Shows how many taps remain to the best star tier still reachable. Children 2 to 4 are
		// the star icons, and each lower tier hides one more star.
		if(threeStarPopcount - popCount >= 0){
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(1).GetComponent<Text>().text = (threeStarPopcount - popCount).ToString();

			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(2).gameObject.SetActive(true);
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(3).gameObject.SetActive(true);
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(4).gameObject.SetActive(true);
		}else if(twoStarPopcount - popCount >= 0){
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(1).GetComponent<Text>().text = (twoStarPopcount - popCount).ToString();

			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(2).gameObject.SetActive(true);
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(3).gameObject.SetActive(true);
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(4).gameObject.SetActive(false);
		}else{
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(1).GetComponent<Text>().text = string.Empty;

			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(2).gameObject.SetActive(true);
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(3).gameObject.SetActive(false);
			MainGameManager.instance.puzzleModeStarRewardCounter.transform.GetChild(4).gameObject.SetActive(false);
		}
	}

	public void StartGamePlay(){
		levelStarted = true;

		if(MainGameManager.instance.gameData.tutorialFinished){
			TurnOnBubbles();
		}
		StartCoroutine ( InitPopCountTrackerUI() );
		MainGameManager.instance.ShowPanel (MainGameManager.instance.ScoreDisplayPanel, true);

		//score goal stuff
		UpdateStarRewardCounter();
		MainGameManager.instance.ShowPanel(MainGameManager.instance.puzzleModeStarRewardCounter, true);
	}

	public void TurnOnBubbles(){
		Bubble[,] b = GridManager.instance.GridArray;
		int xC = b.GetLength(0), yC = b.GetLength(1);
		for(int x = 0; x < xC; x++){
			for(int y = 0; y < yC; y++){
				Bubble thisBubble = b[x,y];
				if(thisBubble != null){
					// Stops running tweens on this bubble so they don't fight the fade-in.
					DOTween.Kill(thisBubble);
					thisBubble.FadeIn();
					thisBubble.GetComponent<Collider2D>().enabled = true;
				}
			}
		}

	}

	//tween fading for all bubbles
	public void FadeAllBubbles(float fadeTo){

		Bubble[,] b = GridManager.instance.GridArray;
		int xC = b.GetLength(0), yC = b.GetLength(1);
		for(int x = 0; x < xC; x++){
			for(int y = 0; y < yC; y++){
				Bubble thisBubble = b[x,y];
				if(thisBubble != null){
					DOTween.Kill(thisBubble.bubbleSprites);
					thisBubble.FadeTo(fadeTo);
				}
			}
		}

	}

	public int IncrementPopCount(){ 
		popCount ++;

		// Runs on every tap before the line countdown, so every bubble reacts even on the tap that
		// adds a line.
		lineDropWaiting = false;
		for(int x = 0; x < GridManager.instance.xCount; x++)
			for(int y = 0; y < GridManager.instance.yCount; y++)
				if(GridManager.instance.GridArray[x, y] != null)
					GridManager.instance.GridArray[x, y].ReactToLevelTap();

		popsTilNewLine --;

		StartCoroutine( NextPopCountIconOn() );
		UpdateStarRewardCounter();

		// A new line is added every popsTilNewLineDefault taps. A default of 0 or less makes this
		// count go below zero, so no line is ever added.
		if(popsTilNewLine == 0)	{
			GridManager.instance.CreateNewLine();
			popsTilNewLine = popsTilNewLineDefault;
		}

		return popCount;
	}

	public List<GameObject> GetWaveList(){ return currentWaveList; }

	// ReplaceSingleWave is used to replace the current wave instead of having it permanently replaced.
	public void UpdateWaveList(){

		bool alreadyChangedWaveMode = false;
		// Starts each wave from the main list, so a ReplaceSingleWave change only lasts for the
		// wave it matches.
		currentWaveList = mainWaveList;
		foreach( BubbleWaveChange waveChange in waveChangeArray ){
			int compareVar = waveChange.starting_wave;

			// we only want to check out the waves that have actually already happened
			if( compareVar <= wave_count ){

				// if repeating attempt to see if this should be a repeat on this wave
				if( waveChange.repeating && wave_count > 0 && ((wave_count - compareVar) % waveChange.wave_increment) == 0){
					compareVar = wave_count;

				}

				// we found the starting point for the wave we're looking for
				if( compareVar == wave_count ){
					
					bool replaceSingle = false;

					// check for issues
					if(alreadyChangedWaveMode && GridManager.instance.dontRandomizeNewLines != waveChange.isNotRandom) {
						Debug.Log ("WARNING: Conflicting changes to 'dontRandomizeNewLines' on Wave #" + wave_count + ". \nThe last change found will be used.");
					}
					// When several changes set this on the same wave, the last one in component
					// order wins.
					GridManager.instance.dontRandomizeNewLines = waveChange.isNotRandom;

					// we change the wave going forwards.
					alreadyChangedWaveMode = true;
					GridManager.instance.tempWaveSound = waveChange.customWaveSound;

					if( waveChange.waveMessage != string.Empty ){
						string messageOut = string.Empty;

						// Only these two messages are localized; any other message string is
						// spoken as an empty string.
						switch( waveChange.waveMessage ){
						case "I don't remember...":
							messageOut = LocalizeText.GetTextOnRow(Level_MrMuffers.rowIds.WaveMessage_03);
							break;
						case "HAPPY BIRTHDAY!":
							messageOut = LocalizeText.GetTextOnRow(Level_MrMuffers.rowIds.WaveMessage_05);
							break;
						default:
							break;
						}

						MiniDialogueBubble.instance.SpeakThis(messageOut, 0f);
					}

					switch(waveChange.WaveListCombineMode){
					case BubbleWaveChange.CombineMode.Add:
						mainWaveList.AddRange(waveChange.BubblePrefabs);
						Debug.Log("Wave #" + wave_count + ": Bubble Wave List had element(s) added.");
						break;
					case BubbleWaveChange.CombineMode.Remove:
						Debug.Log ("Wave #" + wave_count + ": Bubble Wave List had element(s) removed.");
						foreach(GameObject remove in waveChange.BubblePrefabs)
							mainWaveList.Remove(remove);
						
						break;
					case BubbleWaveChange.CombineMode.ReplaceWaveList:
						Debug.Log("Wave #" + wave_count + ": Bubble Wave List has been replaced.");
						// The list is shared with the wave change component, so later Add and
						// Remove calls change that component's list too.
						mainWaveList = waveChange.BubblePrefabs;
						break;
					case BubbleWaveChange.CombineMode.ReplaceSingleWave:
						Debug.Log("Wave #" + wave_count + ": Bubble Wave List has been replaced for this wave only.");
						currentWaveList = waveChange.BubblePrefabs;
						replaceSingle = true;
						break;
					}

					if(!replaceSingle)
						currentWaveList = mainWaveList;

				}

			}
		}
	}

	//true if its the first time the goals were met
	//sounds should only play once
	public bool TryGoals(){
		// Once an endless level's goal is met, later checks return false so win effects and sounds
		// are not repeated.
		if(EndlessLevelGoalMet) return false;

		bool goalsMet = TestGoals();
		//don't end endless level, just give the player points; GridManager wins it once the stack
		//is too high
		if(goalsMet && EndlessLevel){
			EndlessLevelGoalMet = true;
			return false;
		}
		if(goalsMet){
			YouWin();
			// Set after YouWin, so during YouWin this flag is still false.
			levelWonWithPoints = true;
		}
		
		
		return goalsMet;
	}

	public bool 				TestGoals(){
		int goalsMet = 0;
		if(goalTotalScore > 0 && currentScore >= goalTotalScore){
			goalsMet++;
		}

		foreach(string bub in goalBubbleScores.Keys){
			if(bubbleScores.ContainsKey(bub) && bubbleScores[bub] >= goalBubbleScores[bub]){
				goalsMet++;
			}
		}

		// goalCount is set in Start as one for a positive total-score goal plus one per bubble
		// goal string; a level with no goals has goalCount 0 and always passes.
		return goalsMet >= goalCount;
	}


	public void YouWin(){
		// The score panel hide runs before the levelEnded guard, so it also happens after a loss
		// has ended the level.
		MainGameManager.instance.ShowPanel (MainGameManager.instance.ScoreDisplayPanel, false);


		// YouWin and YouLose both set levelEnded, so whichever runs first blocks the rest of the
		// other.
		if( levelEnded ) return; // make sure YouWin() or YouLose() methods can't repeat
		levelWon = true;

		StartCoroutine ( GridManager.instance.EndPuzzleGood() );
		DisablePopCountTrackerUI ();

		MainGameManager.instance.FreezeInput(2f);
		FaceMood.instance.faceMood = FaceMood.FaceType.yaya;
		StartCoroutine( FaceMood.instance.ToggleFace() );
		levelEnded = true;

		if (MainGameManager.instance.gameData.tutorialFinished){
			DialogueBubble.instance.SpeakThis(MainGameManager.instance.GetCurrentLevel().GetComponent<LevelManager>().LevelWinDialogue, 1.0f);
			StartCoroutine(DelayedEnding());
		}


	}
	
	IEnumerator		DelayedEnding(){
		// The 1.5 second delay lets the win dialogue start before the outro flag is set and
		// progress is saved.
		yield return new WaitForSeconds(1.5f);

		MainGameManager.instance.waitForLevelOutro = true;

		MainGameManager.instance.UnlockNextLevel();
		// Stars come from popCount at save time; taps made during the delay still count.
		MainGameManager.instance.gameData.BeatCurrentLevel(CalculateStars(), popCount);
		MainGameManager.instance.gameData.CheckStarTotalForUnlockedWorlds();

		SaveData.saveData();
	}

	public int CalculateStars(){
		// Lower pop counts are better: at or below threeStarPopcount gives 3, at or below
		// twoStarPopcount gives 2, anything else 1.
		if(popCount <= threeStarPopcount){
			return 3;
		}else if(popCount <= twoStarPopcount){
			return 2;
		}else{
			return 1;
}
	}

	public void YouLose(){

		if (levelEnded)
			return;

		levelEnded = true;
		DisablePopCountTrackerUI ();
		MainGameManager.instance.CameraShake ();
	}

	public void AddScore(int score){
		StartCoroutine(CountScore(score));
	}

	IEnumerator CountScore(int score){
		// Clamps the count so a capped level never rises past goalTotalScore; if currentScore is
		// already at or above the goal, score becomes zero or negative and the loop does nothing.
		if(score + currentScore >= goalTotalScore && !EndlessLevel){
			score = goalTotalScore - currentScore;
		}
		Text levelScoreDisplay = MainGameManager.instance.ScoreDisplay;
		for(int i = 0; i < score; i++){
			// Another count running at once may already have reached the cap.
			if(currentScore >= goalTotalScore && !EndlessLevel) break;
			currentScore ++;
			levelScoreDisplay.text = currentScore.ToString();
			//play some scaling animation

			levelScoreDisplay.transform.localScale = Vector3.one;
			// Punch duration and wait below are both split by score, so a whole count takes about
			// 0.5 seconds however many points are added; score is at least 1 inside the loop, so
			// there is no division by zero.
			levelScoreDisplay.transform.DOPunchScale(Vector3.one * 1.05F, (.3f / score), 10, 1);
			AudioController.Play("count_point");
			yield return new WaitForSeconds(.5f / score);
		}
		
		// Goals are checked only once counting ends, so a score that is still counting cannot win
		// the level.
		TryGoals();
	}
		
	//returns the score added towards the level's score goal
	public int AddBubbleScore(Dictionary<string, int> bubbleScores){
		int scoreTowardsGoal = 0;
		foreach(string k in bubbleScores.Keys){
			if(this.bubbleScores.ContainsKey (k))
				this.bubbleScores[k] += bubbleScores[k];
			else
				this.bubbleScores[k] = bubbleScores[k];

			if(goalBubbleScores.ContainsKey (k)){
				scoreTowardsGoal += bubbleScores[k];
			}

		}

		return scoreTowardsGoal;
	}

	public void DisplayLevelText(string str, string sound){
		Debug.Log ("-- DisplayLevelText --");

		StartCoroutine( DisplayLevelTextCo(str, sound) );
	}

	public IEnumerator DisplayLevelTextCo(string str, string sound){
		GameObject textObject = Instantiate(LevelTextPrefab, LevelTextTarget.transform.parent);

		// Grab and init some important data
		LevelTextUnderline = textObject.transform.GetChild(0).gameObject;
		initUnderlineSize = LevelTextUnderline.transform.localScale;
		LevelTextUnderline.transform.localScale = new Vector3(30, 3, 180);
		// The underline is moved in proportion to text length, e.g. ten characters move it by -1.4
		// units.
		float underlineHdelta = -.14f * str.Length;
		LevelTextUnderline.transform.Translate(0, underlineHdelta, 0);

		// play a sound
		if(sound != string.Empty){
			AudioController.Play(sound);
		}

		// do some specific testing for multiple texts at once
		// see if we can add this text to our array
		int LevelTextIndex = -1;
		for(int i = 0; i < LevelTextObjects.Length; i++){
			if(LevelTextObjects[i] == null){
				LevelTextObjects[i] = textObject;
				LevelTextIndex = i;
				break;
			}
		}

		// necessary text work
		Text textText = textObject.GetComponent<Text>();
		textText.text = str;
		// make it invisible
		Color textColor = ColorSheet.instance.StringToColor("levelText");
		textText.color = new Color(textColor.r, textColor.g, textColor.b, 0);
		LevelTextUnderline.GetComponent<SpriteRenderer>().color = new Color(textColor.r, textColor.g, textColor.b, 0);

		// yOffset for multiple text popups
		float yOffset = 50 * LevelTextIndex;
		textObject.transform.localPosition = new Vector3(textObject.transform.localPosition.x, textObject.transform.localPosition.y - yOffset, textObject.transform.localPosition.z);

		// Sequence to shake it a little bit in the beginning
		Sequence shakeSequence = DOTween.Sequence();
		shakeSequence.Append(textObject.transform.DOPunchScale(Vector3.Scale(textObject.transform.localScale, new Vector3(.2f, .2f, .2f)), .3f, 10, 1)).
					Append(textObject.transform.DOPunchScale(Vector3.Scale(textObject.transform.localScale, new Vector3(.01f, .01f, .01f)), 1.0f, 10, 1));

		textText.DOColor(((ColorSheet.instance.StringToColor("levelTextHighlight"))), 1f);
		// Sequence for color and fading
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(textText.DOFade(1, .7f))
				.AppendInterval(.8f)
				.Append(textText.DOFade(0, 1.2f));
		LevelTextUnderline.transform.DOScaleY(160, 0.7f);
		LevelTextUnderline.GetComponent<SpriteRenderer>().DOColor(((ColorSheet.instance.StringToColor("levelTextHighlight"))), 1f);

		Sequence myUnderlineSequence = DOTween.Sequence();
		myUnderlineSequence.Append(LevelTextUnderline.GetComponent<SpriteRenderer>().DOFade(1, .7f))
				.AppendInterval(.2f)
				.Append(LevelTextUnderline.GetComponent<SpriteRenderer>().DOFade(0, .9f));

		// 2.8 seconds covers the longest sequence, 0.7 + 0.8 + 1.2 = 2.7 seconds, before the text
		// is destroyed. Its slot then reads null because of Unity's destroyed-object check.
		yield return new WaitForSeconds(2.8f);

		// get rid of the text when it's done
		Destroy (textObject);
	}

	public IEnumerator InitPopCountTrackerUI(){

		// Same upper cutoff as NextPopCountIconOn.
		if (popsTilNewLineDefault > 5)
			yield break;

		yield return new WaitForSeconds (0.3f);

		// Turn on as many icons that we need for the tutorial
		for(int i = 0; i < popCountIconSprites.Length; i++){
			DOTween.Kill (popCountIconSprites [i]);
			popCountIconSprites[i].GetComponent<RectTransform> ().DOScale (2, 0.2f);
			popCountIconSprites [i].DOColor (ColorSheet.instance.StringToColor ("popCount_off"), 0.2f);
			if( i < popsTilNewLineDefault){
				popCountIconSprites[i].enabled = true;
			}else{
				popCountIconSprites[i].enabled = false;
			}
			yield return new WaitForSeconds (0.1f);
		}

		//if we're beyond the first line of bubbles, enable some light up icons
		//this counts how far we are off of any multiple of the starting pop count; a default below 1
		//drops no lines, so no icon lights
		if (popsTilNewLineDefault < 1)
			yield break;
		int pop =  popCount % popsTilNewLineDefault;
		if (pop != 0)
			StartCoroutine ( NextPopCountIconOn () );
	}
	
	public void DisablePopCountTrackerUI(){
		for(int i = 0; i < popCountIconSprites.Length; i++){
			DOTween.Kill (popCountIconSprites [i]);
			popCountIconSprites[i].enabled = false;
			popCountIconSprites [i].color = ColorSheet.instance.StringToColor ("popCount_off");
			popCountIconSprites[i].GetComponent<RectTransform> ().localScale = Vector3.zero;		
		}
	}

	IEnumerator NextPopCountIconOn(){
		// Above 5 no icons are tracked; this also keeps the index below the icon count when there
		// are at least 5 icons. Below 1 no lines drop, so there is nothing to track either.
		if (popsTilNewLineDefault > 5 || popsTilNewLineDefault < 1)
			yield break;

		yield return new WaitForSeconds (0f);

		// Worked example with popsTilNewLineDefault 4: popCount 6 gives 6 % 4 = 2, so icon index 1
		// lights; popCount 8 gives 0, so index 3, the last icon of the line, lights.
		int pop =  popCount % popsTilNewLineDefault;
		if(pop != 0){ //if we're not exactly on the start of a new line
			pop -= 1; //subtract 1 so that we always just do the last icon turned on
		}else{ //if we are on the start of a new line
			pop = popsTilNewLineDefault - 1; //the -1 is so that it always does the LAST icon on the current line, so count can turn off every icon and turn them back on so it flows properly
		}
		
		DOTween.Kill (popCountIconSprites [pop]);
		popCountIconSprites[pop].GetComponent<RectTransform> ().DOScale (2, 0.2f);
		popCountIconSprites[pop].DOColor (ColorSheet.instance.StringToColor ("popCount_on"), 0.2f);
	}
	
	public void KillUIElements(){
		foreach(GameObject g in LevelTextObjects){
			if(g != null)
				Destroy (g);
		}
		MainGameManager.instance.ShowPanel(MainGameManager.instance.ScoreDisplayPanel, false);
	}

	//sets the attributes of this level script with the test depending on what this level is (defined in textsmanager)
	public void SetTexts(){
		LevelName = textsManager.levelName;
		LevelDescription = textsManager.levelDescription;
		LevelStartDialogue = textsManager.levelStartDialogue;
		LevelLoseDialogue = textsManager.levelLoseDialogue;
		LevelWinDialogue = textsManager.levelWinDialogue;
	}
}
