using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;

//This is the main manager for all of the world icon characters and started the world and level selection.
public class WorldSelectManager : MonoBehaviour
{
    public static WorldSelectManager instance;
    public int spaceBetweenCharacters;

    bool R_button_pressed, L_button_pressed;
    float timeSinceLastWorldAnimate;

    void Start()
    {

        // Set before anything else runs so other scripts can reach this manager during the rest of
        // Start.
        instance = this;

        // Game data must be set up before loading, because loadData copies into the existing
        // object.
        MainGameManager.instance.SetupGameData();

        SaveData.loadData();
        MainGameManager.instance.MainStarCounterTextObject.text = MainGameManager.instance.gameData.MainStarCountString();

        // Characters are laid out first so FocusCurrentWorld slides to a position that matches
        // their spacing.
        SpaceCharacters();
        // get the uper part character world, real center of the world.
        instance.FocusCurrentWorld();

        //make sure that this runs once a frame;
        timeSinceLastWorldAnimate = 1;
    }

    //Makes the characters disappear
    void HideCharacters()
    {
        foreach (GameObject go in MainGameManager.instance.worldList)
        {
            go.GetComponentInChildren<SpriteRenderer>().DOFade(0, 0);
        }
    }

    //Swipe Logic
    void Update()
    {
        // Swipes and arrow presses are ignored outside level select, and pending arrow flags stay
        // set until then.
        if (MainGameManager.instance.gameMode != MainGameManager.GameMode.LEVEL_SELECT)
        {
            return;
        }

        timeSinceLastWorldAnimate += Time.deltaTime;

        GameData _gameData = MainGameManager.instance.gameData;
        bool tweeningSwapCharacterFinger = false;

        if (!MainGameManager.instance.inputFrozen)
        {
            //Logic for swiping out of the way from the Left hand side
            if (SwipeListener.swipeDirection == Swipe.Right || L_button_pressed)
            {
                if (_gameData.currentWorldIndex > 0)
                {
                    _gameData.currentWorldIndex -= 1;
                    tweeningSwapCharacterFinger = true;
                }
                L_button_pressed = false;
            }

            //Logic for swiping out of the way from the Right hand side (Becomes Swipe Left)
            if (SwipeListener.swipeDirection == Swipe.Left || R_button_pressed)
            {
                // Bounds the index to worldList.Count - 1; with an empty list no right move
                // happens.
                if (_gameData.currentWorldIndex < MainGameManager.instance.worldList.Count - 1)
                {
                    _gameData.currentWorldIndex += 1;
                    tweeningSwapCharacterFinger = true;
                }
                R_button_pressed = false;
            }
        }

        if (tweeningSwapCharacterFinger)
        {
            // Stops the preview bubble fade so bubbles from the previous world do not appear over
            // the new one.
            if (MainGameManager.instance.FadeInPreviewBubblesCo != null)
                MainGameManager.instance.StopCoroutine(MainGameManager.instance.FadeInPreviewBubblesCo);
            FocusCurrentWorld();
            _gameData.SelectCurrentLevel();
            MainGameManager.instance.ResetThoughtBubble();
        }
        // Runs every frame so lock state changes show without a separate refresh.
        ColorCharacters();
    }

    public void FocusCurrentWorld() //SlideWorldSelectMenu
    {
        // Negative start means WorldsAreTweening stays true for about 0.35 seconds: 0.3 of tween
        // plus the 0.05 margin.
        timeSinceLastWorldAnimate = -.3f;
        // World n sits at n * spacing, so moving this parent to -index * spacing centres it; index
        // 2 with spacing 10 gives x = -20.
        transform.DOMoveX(MainGameManager.instance.gameData.currentWorldIndex * (spaceBetweenCharacters * -1), .3f)
                      .SetEase(Ease.InOutFlash);
    }

    //The Time delta check is meant to make sure that this function
    //runs at least once a frame, because dotween is using unscaled time
    public bool WorldsAreTweening()
    {
        // Reports tweening until 0.05 seconds after timeSinceLastWorldAnimate passes zero.
        if (timeSinceLastWorldAnimate > .05f)
        {
            return false;
        }
        return true;
    }

    public void SpaceCharacters()
    {
        List<GameObject> worldList = MainGameManager.instance.worldList;

        float nextX = 0.0f;

        // Places worlds left to right from x = 0, keeping each world's own y and z.
        for (int n = 0; n < worldList.Count; n++)
        {
            worldList[n].transform.position = new Vector3(nextX, worldList[n].transform.position.y, worldList[n].transform.position.z);
            nextX += spaceBetweenCharacters;
        }
    }


    public void InitWorldSelect()
    {

        // Snaps instantly to the current world without the slide tween.
        transform.position = new Vector3(MainGameManager.instance.gameData.currentWorldIndex * (spaceBetweenCharacters * -1), transform.position.y, transform.position.z);
        ColorCharacters();
    }

    public void ColorCharacters()
    {
        List<GameObject> worldList = MainGameManager.instance.worldList;
        for (int i = 0; i < worldList.Count; i++)
        {
            if (worldList[i].GetComponent<WorldManager>().GetWorldData().unlocked)
            {
                worldList[i].GetComponentInChildren<SpriteRenderer>().DOColor(UnityEngine.Color.white, 0.3f);
            }
            else
            {
                // Locked worlds are set to black directly, while unlocked ones fade to white over
                // 0.3 seconds.
                worldList[i].GetComponentInChildren<SpriteRenderer>().color = UnityEngine.Color.black;
            }
        }
    }

    public WorldManager GetCurrentWorld()
    {
        return MainGameManager.instance.GetCurrentWorld();
    }

    public GameObject GetCurrentLevel()
    {
        return MainGameManager.instance.GetCurrentLevel();
    }

    public void AnimateCharacterTransform(string state)
    {
        // transform.GetChild(0) gets first child of selected character. Usually it will have the animator attached to it.
        GetCurrentWorld().transform.GetChild(0).GetComponent<Animator>().Play(state);
        StartCoroutine(DisableColliderForAMoment(GetCurrentWorld().transform.GetChild(0)));
    }

    /// <summary>
    /// Realtime wait, so the collider comes back after one second even when time is scaled.
    /// </summary>
    IEnumerator DisableColliderForAMoment(Transform target)
    {
        target.GetComponent<CircleCollider2D>().enabled = false;
        yield return new WaitForSecondsRealtime(1f);
        target.GetComponent<CircleCollider2D>().enabled = true;
    }

    public void PressArrowR()
    {
        R_button_pressed = true;
    }
    public void PressArrowL()
    {
        L_button_pressed = true;
    }
}
