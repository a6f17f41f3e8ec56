/*
 * Keeps a column-major grid of Bubble objects in which each column stacks from y = 0 upward. It
 * builds the starting puzzle, drops single bubbles and whole new lines, and clears vertical and
 * horizontal runs of at least matchCount bubbles that share a matchID. Each frame, Update starts a
 * MatchAndClear pass whenever no bubble reports isMoving and no pass is running, and cancels the
 * pass as soon as any bubble moves. Removals null a cell, move each bubble above it down one
 * address, then start UpdateBubblePositions to move the transforms. Most grid changes call
 * StopMatchCoroutine first, which cancels any pending pass. failDanger, closeCall and comboCounter
 * carry lose, close-call and combo state from one pass to the next.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Google2u;

public class GridManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start; other code reaches the grid through this static.
    /// </summary>
    public static GridManager instance;
    /// <summary>
    /// Indexed [x, y]. Removals shift bubbles toward lower y, so a column's bubbles normally fill
    /// its lowest cells with no gaps.
    /// </summary>
    public Bubble[,] GridArray;
    public int xCount;
    public int yCount;
    public int startingPuzzleHeight;
    public int matchCount; // The amount of same-type bubbles required to clear bubbles


    /// <summary>
    /// Per column, the number of bubbles dropped since the last ResetDropHeightOffset. Spawns start
    /// at y = 8 plus this value, so drops close together in one column start one unit above each
    /// other. InitGrid fills keys 0 to xCount - 1, and the drop and new-line code reads them by
    /// index.
    /// </summary>
    public Dictionary<int, int> dropHeightOffsets;
    private float defaultWaitTime = 0.25f;
    private string defaultWaveSound = "new_line";
    /// <summary>
    /// Set by a pass that finds no matches while PuzzleIsTooHigh; a later empty pass that finds
    /// this already set ends the level.
    /// </summary>
    private bool failDanger;
    /// <summary>
    /// Set when a new line leaves the puzzle too high. An empty pass that finds the puzzle no
    /// longer too high then shows the close-call message and restores normal time.
    /// </summary>
    private bool closeCall;
    /// <summary>
    /// Number of consecutive passes that found matches. It is reset by click pops and by passes
    /// that find nothing.
    /// </summary>
    private int comboCounter;
    public List<GameObject> startingBubblePrefabList;
    [HideInInspector]
    public string tempWaveSound;
    public string tempWaveMessage;
    /// <summary>
    /// Non-null while a match pass is scheduled or running. Update uses it, through
    /// MatchCoroutineStarted, to decide when to start another pass.
    /// </summary>
    public Coroutine MatchCoroutine;
    public Coroutine UpdateBubblePosCoroutine;
    public Coroutine GotClearedCoroutine;
    public bool bubblesAreMoving;
    public bool timeIsSlow;
    public bool dontRandomizeNewLines;
    /// <summary>
    /// Last prefab picked by ShuffleWaveList. It persists between waves, so the first column of a
    /// wave also avoids the previous wave's last pick.
    /// </summary>
    private GameObject previousLeft;
    private bool gridInitiated;
    /// <summary>
    /// Counter only ever increased by AssignBubbleID, so each bubble gets a new ID within this
    /// grid's lifetime.
    /// </summary>
    public int lastAssignedBubbleID;
    public bool MatchCoroutineStarted;

    void Start()
    {
        instance = this;
        dropHeightOffsets = new Dictionary<int, int>();
        this.previousLeft = null;
    }

    void Update()
    {
        // Keys "d" (force a new line) and "a" (pop every bubble).
        if (Input.GetKeyDown("d"))
        {
            if (!LevelManager.instance.levelEnded)
                CreateNewLine();
        }
        if (Input.GetKeyDown("a"))
        {
            KillAllBubbles();
        }
        // Once the grid is built, losing every child transform counts as a win, unless the level
        // was already won on points.
        if (gridInitiated && transform.childCount < 1)
        {
            if (!LevelManager.instance.levelWonWithPoints)
                LevelManager.instance.YouWin();
        }
        if (LevelManager.instance != null)
        {
            // The grid is built on the first frame that LevelManager.instance exists, not in
            // Start.
            if (!gridInitiated)
            {
                InitGrid();
                gridInitiated = true;
            }
        }
        // MatchCoroutineStarted mirrors whether MatchCoroutine is set. Once StopMatchCoroutine
        // nulls the handle, the flag drops here and the check below can schedule a new pass.
        if (MatchCoroutine != null)
        {
            if (!MatchCoroutineStarted)
                MatchCoroutineStarted = true;
        }
        else if (MatchCoroutine == null)
        {
            if (MatchCoroutineStarted)
                MatchCoroutineStarted = false;
        }

        // While anything moves, no pass may run. Once the grid is still, a new pass is queued with
        // the default 0.25 s delay, so an idle grid is rechecked about four times a second.
        if (BubblesAreMoving())
        {
            StopMatchCoroutine();
        }
        else if (!MatchCoroutineStarted)
        {
            TriggerMatchAndClear(defaultWaitTime);
        }


        if (!MainGameManager.instance.sweatEffectShowing)
        {
            // The sweat effect follows whether any bubble sits in row 7. It is only shown while
            // the level is running, but it is hidden regardless.
            if (BubbleInDangerZone())
            {
                if (!LevelManager.instance.levelEnded)
                    MainGameManager.instance.ShowSweatEffect();
            }
        }
        else
        {
            if (!BubbleInDangerZone())
            {
                MainGameManager.instance.HideSweatEffect();
            }
        }
    }

    private void KillAllBubbles()
    {
        if (!LevelManager.instance.levelEnded)
        {
            // Two passes: every bubble is told to pop first, then removed from the grid, so the
            // column shifts in the second pass only move bubbles that are still present. The second
            // pass walks a copy, since each removal shifts the bubbles above it down in GridArray.
            foreach (Bubble bubble in GridArray)
            {
                if (bubble != null)
                {
                    bubble.dontClickPop = false;
                    bubble.PopDie();
                }
            }
            foreach (Bubble bubble in (Bubble[,])GridArray.Clone())
            {
                if (bubble != null)
                {
                    GotClickPopped(bubble);
                }
            }
        }
    }

    /// <summary>
    /// Returns true as soon as one non-null bubble has isMoving set; an empty grid counts as not
    /// moving.
    /// </summary>
    public bool BubblesAreMoving()
    {
        foreach (Bubble bubble in GridArray)
        {
            if (bubble != null)
            {
                if (bubble.isMoving)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public int AssignBubbleID()
    {
        this.lastAssignedBubbleID++;
        return this.lastAssignedBubbleID;
    }

    /// <summary>
    /// Allocates GridArray and either loads the bubbles placed under the LevelManager or generates
    /// startingPuzzleHeight random rows.
    /// </summary>
    private void InitGrid()
    {
        GridArray = new Bubble[xCount, yCount];
        // Authored layout: each child Bubble is registered at its own xAddress and yAddress and
        // snapped to that local position. It is faded and its collider is disabled, like the
        // generated bubbles.
        if (LevelManager.instance.transform.childCount > 0)
        {
            foreach (Bubble bubble in LevelManager.instance.GetComponentsInChildren<Bubble>())
            {
                AssignBubbleToGrid(bubble, bubble.xAddress, bubble.yAddress);
                bubble.transform.localPosition = new Vector3(bubble.xAddress, bubble.yAddress);
                bubble.FadeTo(0.5f);
                bubble.GetComponent<Collider2D>().enabled = false;
                bubble.uniqueInstanceID = AssignBubbleID();
            }
            for (int i = 0; i < xCount; i++)
            {
                dropHeightOffsets[i] = 0;
            }
        }
        else
        {
            // startingRow[j] holds the prefab used at height j in the previous column, and
            // startingSecondLeft holds the prefab just below in this column. Both are excluded, so
            // no bubble matches its left or lower neighbour. For example, if column 0 is A, B,
            // then at column 1 height 0 A is excluded, and at height 1 B and the prefab just
            // chosen below are excluded.
            List<Bubble> availableBubbles = new List<Bubble>();
            Bubble[] startingRow = new Bubble[yCount];
            Bubble startingSecondLeft = null;
            for (int i = 0; i < xCount; i++)
            {

                dropHeightOffsets[i] = 0;
                startingSecondLeft = null;

                for (int j = 0; j < startingPuzzleHeight; j++)
                {
                    availableBubbles.Clear();
                    foreach (GameObject go in startingBubblePrefabList)
                    {
                        availableBubbles.Add(go.GetComponent<Bubble>());
                    }
                    // Each removal drops one candidate, so startingBubblePrefabList needs at least
                    // three entries to always leave one to pick. startingPuzzleHeight must not
                    // exceed yCount, because it indexes both startingRow and GridArray.
                    availableBubbles.Remove(startingRow[j]);
                    availableBubbles.Remove(startingSecondLeft);
                    int x = Random.Range(0, availableBubbles.Count);
                    GameObject bubblyInstance = Instantiate(availableBubbles[x].gameObject);
                    Bubble newBubbly = bubblyInstance.GetComponent<Bubble>();
                    newBubbly.FadeTo(0.3f);
                    bubblyInstance.GetComponent<Collider2D>().enabled = false;
                    bubblyInstance.transform.SetParent(this.transform);
                    bubblyInstance.transform.localPosition = new Vector3(i, j);
                    newBubbly.xAddress = i;
                    newBubbly.yAddress = j;
                    GridArray[i, j] = newBubbly;
                    newBubbly.uniqueInstanceID = AssignBubbleID();

                    startingRow[j] = availableBubbles[x];
                    startingSecondLeft = availableBubbles[x];
                }
            }
        }
    }

    /// <summary>
    /// Player pop. The cell is cleared, and each bubble above it moves down one address; for
    /// example, popping y = 2 moves bubbles at 3 and 4 to 2 and 3. Any running reposition coroutine
    /// is replaced.
    /// </summary>
    public void GotClickPopped(Bubble bubble)
    {
        StopMatchCoroutine();
        comboCounter = 0;
        int x = bubble.xAddress;
        int y = bubble.yAddress;
        GridArray[x, y] = null;

        List<Bubble> changedBubbles = new List<Bubble>();

        for (int i = y + 1; i < yCount; i++)
        {
            if (GridArray[x, i] != null)
            {
                changedBubbles.Add(GridArray[x, i]);
                GridArray[x, i].yAddress--;
                // yAddress was decremented one line up, so this stores the bubble in the cell
                // below its old one.
                GridArray[x, GridArray[x, i].yAddress] = GridArray[x, i];
                GridArray[x, i] = null;
            }
        }
        if (UpdateBubblePosCoroutine != null)
        {
            StopCoroutine(UpdateBubblePosCoroutine);
        }
        UpdateBubblePosCoroutine = StartCoroutine(UpdateBubblePositions(changedBubbles));
    }


    /// <summary>
    /// Same shift as the Bubble overload, keyed by coordinates. It starts a reposition coroutine
    /// without stopping the previous one.
    /// </summary>
    public void GotClickPopped(int x, int y)
    {
        StopMatchCoroutine();
        comboCounter = 0;
        GridArray[x, y] = null;

        List<Bubble> changedBubbles = new List<Bubble>();

        for (int i = y + 1; i < yCount; i++)
        {
            if (GridArray[x, i] != null)
            {
                changedBubbles.Add(GridArray[x, i]);
                GridArray[x, i].yAddress--;
                GridArray[x, GridArray[x, i].yAddress] = GridArray[x, i];
                GridArray[x, i] = null;
            }
        }

        UpdateBubblePosCoroutine = StartCoroutine(UpdateBubblePositions(changedBubbles));
    }

    /// <summary>
    /// Stores the handle so that Update and StopMatchCoroutine can track and cancel this pass.
    /// </summary>
    public void TriggerMatchAndClear(float delay)
    {
        MatchCoroutine = StartCoroutine(MatchAndClear(GridArray, delay));
    }

    /// <summary>
    /// One match pass. It waits the given delay, aborts if anything moved in the meantime, scans
    /// columns and then rows for runs, clears them, updates combo, close-call and lose state, and
    /// adds score.
    /// </summary>
    public IEnumerator MatchAndClear(Bubble[,] grid, float delay)
    {
        if (LevelManager.instance.levelEnded) yield break;
        if (BubblesAreMoving())
        {
            StopMatchCoroutine();
            yield break;
        }

        yield return new WaitForSeconds(delay);

        if (BubblesAreMoving())
        {
            StopMatchCoroutine();
            yield break;
        }
        int matchesFoundTotal = 0;
        List<Bubble> bubblesToRemove = new List<Bubble>();
        // Column scan, bottom to top. bubblesInMatch is the current run of equal matchIDs. An
        // empty cell, an empty matchID or a new ID ends the run, and a run that reached matchCount
        // is committed. For example, with matchCount 3 and a column A A A B: at y = 2 the count is
        // 3, then B at y = 3 commits the three As and starts a new run with B.
        for (int x = 0; x < xCount; x++)
        {
            List<Bubble> bubblesInMatch = new List<Bubble>();
            bubblesInMatch.Add(grid[x, 0]);
            bool matchFoundOnColumn = false;
            for (int y = 1; y < yCount; y++)
            {
                if (grid[x, y] == null || grid[x, y].matchID == string.Empty)
                {
                    if (matchFoundOnColumn)
                    {
                        bubblesToRemove.AddRange(bubblesInMatch);
                        SetMatchPartners(bubblesInMatch);
                        matchFoundOnColumn = false;
                    }
                    bubblesInMatch.Clear();
                    continue;
                }
                if (bubblesInMatch.Count == 0)
                {
                    bubblesInMatch.Add(grid[x, y]);
                    continue;
                }
                // The seed at y = 0 may be null; the run then restarts from the current cell.
                if (bubblesInMatch[0] == null)
                {
                    bubblesInMatch.Clear();
                    bubblesInMatch.Add(grid[x, y]);
                    continue;
                }
                if (bubblesInMatch[0].matchID != grid[x, y].matchID)
                {
                    if (matchFoundOnColumn)
                    {
                        bubblesToRemove.AddRange(bubblesInMatch);
                        SetMatchPartners(bubblesInMatch);
                        matchFoundOnColumn = false;
                    }
                    bubblesInMatch.Clear();
                }
                bubblesInMatch.Add(grid[x, y]);
                if (bubblesInMatch.Count >= matchCount)
                {
                    matchFoundOnColumn = true;
                    // In columns, this fires on each step while the growing run is longer than
                    // four.
                    if (bubblesInMatch.Count > 4)
                    {
                        MegaMatchMessage();
                    }
                    // A run that reaches the top row is committed here, because no later cell will
                    // end it.
                    if (y == yCount - 1)
                    {
                        bubblesToRemove.AddRange(bubblesInMatch);

                        SetMatchPartners(bubblesInMatch);
                        matchFoundOnColumn = false;
                        bubblesInMatch.Clear();
                    }
                    continue;
                }
                else
                {
                    matchFoundOnColumn = false;
                    continue;
                }
            }
        }
        // Row scan, left to right, using the same run rules as the columns. Here the mega-match
        // message only fires for a run committed at the right edge.
        for (int y = 0; y < yCount; y++)
        {
            List<Bubble> bubblesInMatch = new List<Bubble>();
            bubblesInMatch.Add(grid[0, y]);
            bool matchFoundOnRow = false;
            for (int x = 1; x < xCount; x++)
            {
                if (grid[x, y] == null || grid[x, y].matchID == string.Empty)
                {
                    if (matchFoundOnRow)
                    {
                        bubblesToRemove.AddRange(bubblesInMatch);
                        SetMatchPartners(bubblesInMatch);
                        matchFoundOnRow = false;
                    }
                    bubblesInMatch.Clear();
                    continue;
                }
                if (bubblesInMatch.Count == 0)
                {
                    bubblesInMatch.Add(grid[x, y]);
                    continue;
                }
                if (bubblesInMatch[0] == null)
                {
                    bubblesInMatch.Clear();
                    bubblesInMatch.Add(grid[x, y]);
                    continue;
                }
                if (bubblesInMatch[0].matchID != grid[x, y].matchID)
                {
                    if (matchFoundOnRow)
                    {
                        bubblesToRemove.AddRange(bubblesInMatch);
                        SetMatchPartners(bubblesInMatch);
                        matchFoundOnRow = false;
                    }
                    bubblesInMatch.Clear();
                }
                bubblesInMatch.Add(grid[x, y]);
                if (bubblesInMatch.Count >= matchCount)
                {
                    matchFoundOnRow = true;
                    if (x == xCount - 1)
                    {
                        bubblesToRemove.AddRange(bubblesInMatch);
                        SetMatchPartners(bubblesInMatch);


                        if (bubblesInMatch.Count > 4)
                        {
                            MegaMatchMessage();
                        }
                        matchFoundOnRow = false;
                        bubblesInMatch.Clear();
                    }
                    continue;
                }
                else
                {
                    matchFoundOnRow = false;
                    continue;
                }
            }
        }

        // A bubble in both a row run and a column run, such as the corner of an L, appears twice.
        // Distinct clears and scores it once.
        bubblesToRemove = bubblesToRemove.Distinct().ToList();

        if (LevelManager.instance.levelEnded)
            yield break;
        if (bubblesToRemove.Count > 0)
        {
            // Consecutive successful passes raise the combo; from the second one on, the count and
            // the localized combo text are shown.
            comboCounter++;
            if (comboCounter > 1)
            {
                AudioController.Play("mega_match");
                string tempComboText = LocalizeText.GetTextOnRow(Google2u.Game.rowIds.x_combo);
                MiniDialogueBubble.instance.SpeakThis(comboCounter.ToString() + " " + tempComboText, 0f);
            }
            GotClearedCoroutine = StartCoroutine(GotCleared(bubblesToRemove));

            if (!PuzzleIsTooHigh())
            {
                failDanger = false;
            }
        }
        else
        {
            comboCounter = 0;
            // First empty pass while too high: set failDanger, freeze input and stop. Update then
            // queues another pass, and if that one is also empty while still too high, it takes
            // the branch above and the level ends as a win or a loss.
            if (PuzzleIsTooHigh())
            {
                if (failDanger)
                {
                    this.RegularTime();
                    MainGameManager.instance.inputFrozen = false;
                    if (LevelManager.instance.EndlessLevelGoalMet)
                    {
                        string winDialogueText = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelWinDialogue_01);

                        HyperAnalitycs.CustomEvent("Tutorial_9_Win");
                        DialogueBubble.instance.SpeakThis(winDialogueText, 1f);
                        LevelManager.instance.YouWin();
                    }
                    else
                    {
                        LevelManager.instance.YouLose();
                        DialogueBubble.instance.SpeakThis(MainGameManager.instance.GetCurrentLevel().GetComponent<LevelManager>().LevelLoseDialogue, 1f);
                        StartCoroutine(EndPuzzleBad());
                        MainGameManager.instance.FreezeInput(0f);
                    }
                }
                else
                {
                    failDanger = true;
                    MainGameManager.instance.FreezeInput(0f);
                    StopMatchCoroutine();
                    yield break;
                }
            }
            else if (closeCall)
            {

                string tempText = LocalizeText.GetTextOnRow(Google2u.Game.rowIds.close_call);
                MiniDialogueBubble.instance.SpeakThis(tempText, 0f);
                AudioController.Play("mega_match");

                this.RegularTime();
                MainGameManager.instance.inputFrozen = false;
                closeCall = false;
            }
        }
        if (LevelManager.instance.levelEnded)
            yield break;

        int matchScore = 0;
        Dictionary<string, int> bubblePoints = new Dictionary<string, int>();
        // matchesFoundTotal and matchScore both count cleared bubbles. bubblePoints counts them
        // per matchID; for example, three A and four B give {A: 3, B: 4}.
        foreach (Bubble bubble in bubblesToRemove)
        {
            matchesFoundTotal++;
            if (bubblePoints.ContainsKey(bubble.matchID))
            {
                bubblePoints[bubble.matchID] = bubblePoints[bubble.matchID] + 1;
            }
            else
            {
                bubblePoints[bubble.matchID] = 1;
            }
            matchScore++;
        }

        // Levels with per-bubble goals score through AddBubbleScore; other levels score one point
        // per cleared bubble.
        if (LevelManager.instance.goalBubbleScores.Count > 0)
        {
            LevelManager.instance.AddScore(LevelManager.instance.AddBubbleScore(bubblePoints));
        }
        else
        {
            LevelManager.instance.AddScore(matchScore);
        }




        // An empty pass ends by nulling MatchCoroutine so that Update schedules the next one. A
        // pass with matches leaves that to GotCleared.
        if (matchesFoundTotal == 0)
        {
            if (MatchCoroutineStarted)
            {
                if (failDanger && PuzzleIsTooHigh())
                {
                    LevelManager.instance.YouLose();
                    string nonLevelSpecificLoseDialogue = MainGameManager.instance.GetCurrentLevel().GetComponent<LevelManager>().LevelLoseDialogue;
                    // Only this exact default English text is swapped for the localized tutorial
                    // line; custom level text is shown as is.
                    if (nonLevelSpecificLoseDialogue == "If feelings pile up too high, you lose. That's ok, try again!")
                    {
                        nonLevelSpecificLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelLoseDialogue_01);
                    }
                    HyperAnalitycs.CustomEvent("Tutorial_9_Lose");
                    DialogueBubble.instance.SpeakThis(nonLevelSpecificLoseDialogue, 1f);
                    StartCoroutine(EndPuzzleBad());
                    MainGameManager.instance.FreezeInput(0f);
                }
                else
                {
                    failDanger = false;
                }

                StopMatchCoroutine();
            }
        }
    }

    /// <summary>
    /// Always nulls the handle, even if no coroutine was running; that null is the signal Update
    /// polls.
    /// </summary>
    public void StopMatchCoroutine()
    {
        if (MatchCoroutine != null)
        {
            StopCoroutine(MatchCoroutine);
        }
        MatchCoroutine = null;
    }

    private static void MegaMatchMessage()
    {
        AudioController.Play("mega_match");
        string tempMatchText = LocalizeText.GetTextOnRow(Google2u.Game.rowIds.mega_match);
        MiniDialogueBubble.instance.SpeakThis(tempMatchText, 0f);
    }

    /// <summary>
    /// Calls MatchDie on each cleared bubble and collapses its column. Addresses are read live, so
    /// a cleared bubble that was shifted down by an earlier removal is still found at its new cell.
    /// Repositioning starts 0.2 s later.
    /// </summary>
    private IEnumerator GotCleared(List<Bubble> clearedList)
    {
        StopMatchCoroutine();
        List<Bubble> changedBubbles = new List<Bubble>();
        foreach (Bubble bubble in clearedList)
        {
            bubble.MatchDie();
            int y = bubble.yAddress;
            int x = bubble.xAddress;
            GridArray[bubble.xAddress, bubble.yAddress] = null;
            for (int i = y + 1; i < yCount; i++)
            {
                if (GridArray[x, i] != null)
                {
                    changedBubbles.Add(GridArray[x, i]);
                    GridArray[x, i].yAddress--;
                    GridArray[x, GridArray[x, i].yAddress] = GridArray[x, i];
                    GridArray[x, i] = null;
                }
            }
        }
        yield return new WaitForSeconds(0.2f);
        UpdateBubblePosCoroutine = StartCoroutine(UpdateBubblePositions(changedBubbles));
    }

    /// <summary>
    /// Returns the column's bubbles bottom to top, skipping empty cells. Returns an empty list for
    /// an empty column and null for an out-of-range x.
    /// </summary>
    public List<Bubble> GetBubbleColumn(int x)
    {
        List<Bubble> returnList = new List<Bubble>();
        if (x >= 0 && x < xCount)
        {
            for (int j = 0; j < yCount; j++)
            {
                if (GridArray[x, j] != null)
                {
                    returnList.Add(GridArray[x, j]);
                }
            }
            return returnList;
        }
        return null;
    }

    /// <summary>
    /// Calls UpdatePosition on every bubble row by row from the bottom. x % xCount is 0 only at x =
    /// 0, so it pauses 0.02 s after the first-column bubble of each row, and rows with an empty
    /// first cell don't pause.
    /// </summary>
    public IEnumerator UpdateBubblePositions(List<Bubble> bubbleList)
    {
        for (int y = 0; y < yCount; y++)
        {
            for (int x = 0; x < xCount; x++)
            {
                if (GridArray[x, y] != null)
                {
                    GridArray[x, y].UpdatePosition();
                    if (x % xCount == 0)
                    {
                        yield return new WaitForSeconds(0.02f);
                    }
                }
            }
        }
    }

    public void AssignBubbleToGrid(Bubble b, int x, int y)
    {
        GridArray[x, y] = b;
    }

    private IEnumerator UpdateBubblePositions()
    {
        for (int y = 0; y < yCount; y++)
        {
            for (int x = 0; x < xCount; x++)
            {
                if (GridArray[x, y] != null)
                {
                    GridArray[x, y].UpdatePosition();
                    if (x % xCount == 0)
                    {
                        yield return new WaitForSeconds(0.02f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns the prefab registered under bubbleID above column x and gives it the column's first
    /// empty slot. The offset raises the next drop in that column until the scheduled reset.
    /// </summary>
    public Bubble DropBubbleAtPosition(string bubbleID, int x)
    {
        StopMatchCoroutine();
        GameObject newBubbleObj = GameObject.Instantiate(MainGameManager.instance.AllBubbles[bubbleID]);
        Bubble newB = newBubbleObj.GetComponent<Bubble>();
        newBubbleObj.transform.SetParent(this.transform);
        newBubbleObj.transform.localPosition = new Vector3(x, 8 + dropHeightOffsets[x]);
        dropHeightOffsets[x]++;
        // Invoke calls the method by name, so renaming ResetDropHeightOffset breaks this call
        // silently.
        this.Invoke("ResetDropHeightOffset", this.defaultWaitTime);
        int newBubbleY = GetFirstEmptyYSlot(x);
        newB.xAddress = x;
        newB.yAddress = newBubbleY;
        newB.FadeIn();
        GridArray[x, newBubbleY] = newB;
        newB.uniqueInstanceID = AssignBubbleID();

        return newB;
    }

    /// <summary>
    /// Raises every column's spawn height by one until the next ResetDropHeightOffset.
    /// </summary>
    public void IncreaseAllDropHeightOffsets()
    {
        for (int i = 0; i < xCount; i++)
        {
            dropHeightOffsets[i]++;
        }
    }

    /// <summary>
    /// A non-zero offset means a drop or line happened within the last defaultWaitTime, so the new
    /// line is deferred 0.5 s.
    /// </summary>
    public void CreateNewLine()
    {
        StopMatchCoroutine();
        bool waveStillFalling = false;
        for (int i = 0; i < xCount; i++)
        {
            if (dropHeightOffsets[i] > 0)
            {
                waveStillFalling = true;
            }
        }
        if (waveStillFalling)
            Invoke("CreateNewLineNow", 0.5f);
        else
            CreateNewLineNow();
    }

    /// <summary>
    /// Spawns one bubble per column from the level's wave list, updates wave counters and sound,
    /// and starts slow time if the new line leaves the puzzle too high.
    /// </summary>
    public void CreateNewLineNow()
    {
        StopMatchCoroutine();
        if (LevelManager.instance.levelEnded) return;
        LevelManager.instance.StartCoroutine(LevelManager.instance.InitPopCountTrackerUI());
        LevelManager.instance.wave_count++;
        LevelManager.instance.UpdateWaveList();
        List<GameObject> waveList = new List<GameObject>();
        if (!dontRandomizeNewLines)
        {
            waveList = ShuffleWaveList(LevelManager.instance.GetWaveList());
        }
        else
        {
            waveList = LevelManager.instance.GetWaveList();
        }
        // dontRandomizeNewLines applies to one line only.
        dontRandomizeNewLines = false;
        // Short lists are padded by repeating their first entry; for example, [A, B] with xCount 4
        // becomes [A, B, A, A]. The list must have at least one entry.
        if (waveList.Count < xCount)
        {
            for (int i = waveList.Count; i < xCount; i++)
            {
                waveList.Add(waveList[0]);
            }
        }

        for (int i = 0; i < xCount; i++)
        {
            GameObject newBubbleObj = GameObject.Instantiate(waveList[i]);
            Bubble newB = newBubbleObj.GetComponent<Bubble>();
            newB.FadeIn();
            newBubbleObj.transform.SetParent(this.transform);
            newBubbleObj.transform.localPosition = new Vector3(i, 8 + dropHeightOffsets[i]);
            dropHeightOffsets[i]++;
            int newBubbleY = GetFirstEmptyYSlot(i);
            newB.xAddress = i;
            newB.yAddress = newBubbleY;
            GridArray[i, newBubbleY] = newB;
            newB.uniqueInstanceID = AssignBubbleID();
        }
        this.Invoke("ResetDropHeightOffset", this.defaultWaitTime);
        if (this.tempWaveSound != string.Empty)
        {
            AudioController.Play(tempWaveSound, MainGameManager.instance.transform);
            tempWaveSound = string.Empty;
        }
        else
        {
            AudioController.Play(defaultWaveSound);
        }

        UpdateBubblePosCoroutine = StartCoroutine(UpdateBubblePositions());
        if (PuzzleIsTooHigh())
        {
            closeCall = true;
            StartCoroutine(SlowTime());
        }
    }

    /// <summary>
    /// Builds xCount picks from listy. Each pick excludes the previous pick, so neighbours differ;
    /// for example, with [A, B, C] and previousLeft C the pick is made from [A, B]. While
    /// previousLeft is set, limitOnePerWave prefabs already used are also excluded, as long as more
    /// than one candidate would remain. Afterwards, each appearEveryWave prefab not yet picked
    /// overwrites a random slot.
    /// </summary>
    public List<GameObject> ShuffleWaveList(List<GameObject> listy)
    {
        List<GameObject> tempList = new List<GameObject>();
        List<GameObject> returnList = new List<GameObject>();
        List<GameObject> alreadyUsed = new List<GameObject>();
        List<GameObject> alwaysAppearList = new List<GameObject>();
        for (int i = 0; i < listy.Count; i++)
        {
            if (listy[i] != null)
            {
                if (listy[i].GetComponent<Bubble>().appearEveryWave)
                {
                    alwaysAppearList.Add(listy[i]);
                }
            }
        }
        for (int j = 0; j < xCount; j++)
        {
            tempList.Clear();
            tempList.AddRange(listy);
            if (this.previousLeft != null)
            {
                tempList.RemoveAll(item => item == this.previousLeft);
                if (tempList.Count - alreadyUsed.Count > 1)
                {
                    foreach (GameObject holder in alreadyUsed)
                    {
                        tempList.RemoveAll(item => item == holder);
                    }
                }
            }

            int tempX = Random.Range(0, tempList.Count);
            returnList.Add(tempList[tempX]);
            previousLeft = tempList[tempX];
            if (alwaysAppearList.Contains(previousLeft))
            {
                alwaysAppearList.Remove(previousLeft);
            }
            if (previousLeft != null)
            {
                if (previousLeft.GetComponent<Bubble>().limitOnePerWave)
                {
                    alreadyUsed.Add(previousLeft);
                }
            }
        }

        if (alwaysAppearList.Count > 0)
        {
            int previousReplaced = -1;
            for (int i = 0; i < alwaysAppearList.Count; i++)
            {
                int tempRand = Random.Range(0, returnList.Count);
                // Rerolls only while the slot equals the one the previous forced entry took.
                while (tempRand == previousReplaced)
                {
                    tempRand = Random.Range(0, returnList.Count);
                }
                returnList[tempRand] = alwaysAppearList[i];
                previousReplaced = tempRand;
            }
        }

        return RandomlyFlipBubbles(returnList);
    }

    /// <summary>
    /// Replaces each "teeth_open" entry with the "teeth_open_L" prefab with 50% chance;
    /// Random.Range(0, 2) returns 0 or 1.
    /// </summary>
    private List<GameObject> RandomlyFlipBubbles(List<GameObject> listy)
    {
        for (int i = listy.Count - 1; i >= 0; i--)
        {
            if (listy[i] != null)
            {
                switch (listy[i].GetComponent<Bubble>().nameID)
                {
                    case "teeth_open":
                        if (Random.Range(0, 2) == 0)
                            listy[i] = MainGameManager.instance.AllBubbles["teeth_open_L"];
                        break;
                }
            }

        }

        return listy;
    }

    /// <summary>
    /// Same swap as the GameObject overload, working on Bubble components.
    /// </summary>
    private List<Bubble> RandomlyFlipBubbles(List<Bubble> listy)
    {
        for (int i = listy.Count - 1; i >= 0; i--)
        {
            switch (listy[i].nameID)
            {
                case "teeth_open":
                    if (Random.Range(0, 2) == 0)
                        listy[i] = MainGameManager.instance.AllBubbles["teeth_open_L"].GetComponent<Bubble>();
                    break;
            }
        }

        return listy;
    }

    /// <summary>
    /// timeIsSlow is set at once, and the time scale drops to 0.7 after 0.2 s. The camera animator
    /// is switched on and input is frozen.
    /// </summary>
    private IEnumerator SlowTime()
    {
        timeIsSlow = true;
        AudioController.Play("close_call");
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 0.7f;
        Camera.main.GetComponent<Animator>().Play("turnOn", 0);
        MainGameManager.instance.FreezeInput(0f);
    }

    /// <summary>
    /// Undoes SlowTime only if it was started, so calling it again does nothing.
    /// </summary>
    public void RegularTime()
    {
        if (timeIsSlow)
        {
            timeIsSlow = false;
            Time.timeScale = 1f;
            Camera.main.GetComponent<Animator>().Play("turnOff", 0);
            MainGameManager.instance.HideSweatEffect();
        }
    }

    /// <summary>
    /// True when any column's first empty slot is 9 or higher, meaning rows 0 to 8 are all filled.
    /// A full column returns the large value from GetFirstEmptyYSlot, which also counts.
    /// </summary>
    public bool PuzzleIsTooHigh()
    {
        for (int i = 0; i < xCount; i++)
        {
            int tempY = GetFirstEmptyYSlot(i);
            if (tempY >= 9)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks only row 7; because columns fill from the bottom, this means some column holds eight
    /// or more bubbles.
    /// </summary>
    public bool BubbleInDangerZone()
    {
        for (int i = 0; i < xCount; i++)
        {
            if (GridArray[i, 7] != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the lowest empty cell, which equals the column height while the column has no gaps.
    /// </summary>
    public int GetFirstEmptyYSlot(int x)
    {
        for (int i = 0; i < yCount; i++)
        {
            if (GridArray[x, i] == null)
            {
                return i;
            }
        }
        //ERROR: Columns has no empty space left
        return 696969;
    }

    /// <summary>
    /// Calls DeadShake on each bubble in rows 8 down to 0, right to left, pausing 0.05 s after each
    /// row. It then restores normal time and unfreezes input.
    /// </summary>
    public IEnumerator EndPuzzleBad()
    {
        StopMatchCoroutine();
        AudioController.Play("boink");
        for (int y = 8; y >= 0; y--)
        {
            for (int x = xCount - 1; x >= 0; x--)
            {
                if (GridArray[x, y] != null)
                {
                    GridArray[x, y].DeadShake();
                }
                if (x % xCount == 0)
                {
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
        if (timeIsSlow)
            RegularTime();
        MainGameManager.instance.inputFrozen = false;
    }

    /// <summary>
    /// Calls FadeToDieQuick on each bubble from the top row down, pausing 0.02 s per row, and marks
    /// the level ended when done.
    /// </summary>
    public IEnumerator EndPuzzleGood()
    {
        StopMatchCoroutine();
        for (int y = yCount - 1; y >= 0; y--)
        {
            for (int x = xCount - 1; x >= 0; x--)
            {
                if (GridArray[x, y] != null)
                {
                    GridArray[x, y].FadeToDieQuick();
                }
                if (x % xCount == 0)
                {
                    yield return new WaitForSeconds(0.02f);
                }
            }
        }
        if (timeIsSlow)
        {
            RegularTime();
            MainGameManager.instance.inputFrozen = false;
        }
        LevelManager.instance.levelEnded = true;
    }

    /// <summary>
    /// Sets dontMove on every bubble currently in the grid; later spawns are not affected.
    /// </summary>
    public void StopBubbleMoves()
    {
        foreach (Bubble bubble in GridArray)
        {
            if (bubble != null)
            {
                bubble.dontMove = true;
            }
        }
    }

    /// <summary>
    /// Called through Invoke by name from the drop and new-line code.
    /// </summary>
    public void ResetDropHeightOffset()
    {
        for (int i = 0; i < xCount; i++)
        {
            dropHeightOffsets[i] = 0;
        }
    }

    /// <summary>
    /// Only the first bubble of the run gets the whole run, itself included, appended to its
    /// matchPartners; the others are left as they are. Each call appends again.
    /// </summary>
    public void SetMatchPartners(List<Bubble> bubbleList)
    {
        for (int i = 0; i < bubbleList.Count; i++)
        {
            if (i == 0)
            {
                bubbleList[i].matchPartners.AddRange(bubbleList);
            }
        }
    }
}
