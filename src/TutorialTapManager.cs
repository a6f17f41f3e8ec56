/*
 * Steps the tutorial through a fixed script keyed by tutorialProgress. Whenever LevelManager's
 * popCount differs from the last value seen, TrackTutorialProgressChange advances the step and
 * starts that step's dialogue, arrow and analytics event. Once DialogueBubble is not running,
 * Update acts on the step: it enables the next bubble, advances the step itself, or lowers
 * oldPopcount so that the next check advances without a pop. AnimateDiploma shows the diploma and,
 * three real seconds later, speaks the win line and sets tutorialReadyToEnd.
 */
using System.Collections;
using System.Collections.Generic;
using Google2u;
using DarkTonic.MasterAudio;
using UnityEngine;
using DG.Tweening;

public class TutorialTapManager : MonoBehaviour
{
    /// <summary>
    /// Both the pop tracker and Update increment this counter, and each switch acts only on the
    /// steps it lists.
    /// </summary>
    public int tutorialProgress = 0;
    /// <summary>
    /// Holds the last popCount seen. Update lowers it to force a mismatch, which the next check
    /// then counts as a step.
    /// </summary>
    private int oldPopcount;

    private LevelManager levelManager;
    private GridManager gridManager;

    /// <summary>
    /// Holds the latest arrow from CreateArrow, so later steps can destroy it through this
    /// reference.
    /// </summary>
    private GameObject arrow;

    public bool diplomaAnimated;
    public bool tutorialReadyToEnd;
    public GameObject diploma_prefab;
    public GameObject diploma;
    public Vector2 diploma_startPosition;
    public Vector2 diploma_startSize;
    public Vector2 diploma_badge_startSize;
    public Vector3 diploma_badge_startPosition;

    public string[] tutorialDialogue;

    // Start is called before the first frame update
    void Start()
    {
        levelManager = LevelManager.instance;
        gridManager = GridManager.instance;
        // Creates the first arrow, over bubble (3, 4) with a 1 s delay, only when none exists yet.
        if (arrow == null)
        {
            CreateArrow(3, 4, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the switch, so a pop or a forced mismatch advances the step earlier in the
        // same frame.
        TrackTutorialProgressChange();

        // Pressing B at any step starts the diploma sequence.
        if (Input.GetKeyDown("b"))
        {
            AnimateDiploma();
        }




        switch (tutorialProgress)
        {
            // While no dialogue plays, step 0 fades in and enables bubble (3, 4) every frame until
            // the player pops it and the tracker moves to step 1.
            case 0:
                if (!DialogueBubble.instance.started)
                {
                    gridManager.GridArray[3, 4].FadeTo(1f);
                    gridManager.GridArray[3, 4].GetComponent<Collider2D>().enabled = true;
                    break;
                }
                else
                {
                    break;
                }
            case 1:
                if (!DialogueBubble.instance.started)
                {
                    CreateArrow(1, 4);
                    gridManager.GridArray[1, 4].FadeTo(1f);
                    gridManager.GridArray[1, 4].GetComponent<Collider2D>().enabled = true;
                    tutorialProgress++;
                    break;
                }
                else
                {
                    break;
                }
            
            case 3:
                if (!DialogueBubble.instance.started)
                {
                    foreach (Bubble bubble in GridManager.instance.GridArray)
                    {
                        if(bubble != null)
                        {
                            bubble.GetComponent<Collider2D>().enabled = false;

                        }
                    }




                    tutorialProgress++;
                    break;
                }
                else
                {
                    break;
                }

            case 4:
                if (!DialogueBubble.instance.started)
                {

                    oldPopcount--;

                    break;
                }
                else
                {
                    break;
                }
            case 5:
                if (!DialogueBubble.instance.started)
                {
                    oldPopcount--;
                    break;
                }
                else
                {
                    break;
                }
            case 6:
                if (!DialogueBubble.instance.started)
                {
                    oldPopcount--;
                    break;
                }
                else
                {
                    break;
                }
            // Step 7 waits for the player to pop bubble (2, 5), under the arrow that step 6
            // placed.
            case 7:
                if (!DialogueBubble.instance.started)
                {
                    gridManager.GridArray[2, 5].FadeTo(1f);
                    gridManager.GridArray[2, 5].GetComponent<Collider2D>().enabled = true;

                    break;
                }
                else
                {
                    break;
                }
            case 8:
                if (!DialogueBubble.instance.started)
                {
                    oldPopcount--;
                    break;
                }
                else
                {
                    break;
                }
            // After the last line all bubbles turn back on, and step 10 takes no further action
            // here.
            case 9:
                if (!DialogueBubble.instance.started)
                {
                    levelManager.TurnOnBubbles();
                    tutorialProgress++;
                    break;
                }
                else
                {
                    break;
                }
            case 10: break;
        }
    }

    public void AnimateDiploma()
    {
        diplomaAnimated = true;

        diploma = Instantiate(diploma_prefab, MainGameManager.instance.TutorialPanel.transform);
        diploma.SetActive(true);

        AudioController.Play("diploma");

        StartCoroutine(EndAnimation());
    }

    IEnumerator EndAnimation()
    {
        // Realtime waits ignore Time.timeScale. The slap sounds 0.9 s in, and FinishTutorial runs
        // 3 s after AnimateDiploma.
        yield return new WaitForSecondsRealtime(0.9f);
        AudioController.Play("slap");

        yield return new WaitForSecondsRealtime(2.1f);


        FinishTutorial();
    }
    void FinishTutorial()
    {
        var tutorialDialogueText = LocalizeText.GetTextOnRow(Tutorial.rowIds.LevelWinDialogue_01);
        HyperAnalitycs.CustomEvent("Tutorial_Win");

        DialogueBubble.instance.SpeakThis(tutorialDialogueText, 1f);

        //Final Dialogue
        tutorialReadyToEnd = true;
    }

    void PlayBadgeSound()
    {
        AudioController.Play("slap");
    }

    void TrackTutorialProgressChange()
    {
        if (oldPopcount == levelManager.popCount)
        {
            return;
        }
        else
        {
            oldPopcount = levelManager.popCount;
            tutorialProgress++;

            string tutorialDialogueText = string.Empty;

            // Only steps reached through a popCount change land here, so steps Update sets itself
            // (2, 4 and 10) run none of these actions.
            switch (tutorialProgress)
            {
                case 1:
                    Destroy(arrow);
                    tutorialDialogueText = LocalizeText.GetTextOnRow(Tutorial.rowIds.TutorialDialogue_0);
                    HyperAnalitycs.CustomEvent("Tutorial_3");

                    DialogueBubble.instance.SpeakThis(tutorialDialogueText, 1f);


                    break;

                case 2:
                    

                    break;
                case 3:
                    Destroy(arrow);
                    tutorialDialogueText = LocalizeText.GetTextOnRow(Tutorial.rowIds.TutorialDialogue_3);
                    HyperAnalitycs.CustomEvent("Tutorial_4");
                    DialogueBubble.instance.SpeakThis(tutorialDialogueText,2f);
                    // Dims all bubbles to half while step 3's dialogue runs, and Update's step 3
                    // then disables every bubble collider.
                    levelManager.FadeAllBubbles(0.5f);


                    break;
                case 4:

                    break;
                case 5:
                    tutorialDialogueText = LocalizeText.GetTextOnRow(Tutorial.rowIds.TutorialDialogue_5);
                    HyperAnalitycs.CustomEvent("Tutorial_5");
                    DialogueBubble.instance.SpeakThis(tutorialDialogueText,0f);
                   
                    break;
                case 6:
                    CreateArrow(2, 5);
                    tutorialDialogueText = LocalizeText.GetTextOnRow(Tutorial.rowIds.TutorialDialogue_6);
                    HyperAnalitycs.CustomEvent("Tutorial_6");
                    DialogueBubble.instance.SpeakThis(tutorialDialogueText,0f);
                    break;
                case 7:
                    break;
                case 8:
                    Destroy(arrow);
                    tutorialDialogueText = LocalizeText.GetTextOnRow(Tutorial.rowIds.TutorialDialogue_8);
                    HyperAnalitycs.CustomEvent("Tutorial_7");
                    DialogueBubble.instance.SpeakThis(tutorialDialogueText, 1.5f);

                    break;
                case 9:
                    tutorialDialogueText = LocalizeText.GetTextOnRow(Tutorial.rowIds.TutorialDialogue_9);
                    DialogueBubble.instance.SpeakThis(tutorialDialogueText, 0f);
                    HyperAnalitycs.CustomEvent("Tutorial_8");


                    break;
            }
        }

    }

    /// <summary>
    /// Places the arrow at grid-local (x, y) under the grid and fades its two sprites in together
    /// over 0.5 s.
    /// </summary>
    void CreateArrow(int x, int y)
    {
        arrow = Instantiate(MainGameManager.instance.tutorial_arrow, gridManager.transform);
        arrow.transform.localPosition = new Vector3(x, y, 0);
        arrow.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);
        arrow.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);
    }

    void CreateArrow(int x, int y, float delay)
    {
        arrow = Instantiate(MainGameManager.instance.tutorial_arrow, gridManager.transform);
        arrow.transform.localPosition = new Vector3(x, y, 0);

        // Join makes both fades run together, and PrependInterval delays the whole sequence: with
        // delay 1 they run from 1 s to 1.5 s.
        Sequence s = DOTween.Sequence();
        s.Append(arrow.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1f, 0.5f));
        s.Join(arrow.transform.GetChild(1).transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1f, 0.5f));
        s.PrependInterval(delay);
    }
}
