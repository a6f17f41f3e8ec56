/*
 * Pops up a speech bubble and types a line into it character by character. SpeakThis cancels any
 * current line and starts SpeakThisOutput, which waits, scales the bubble in and seeds the text.
 * LateUpdate then shows the text and calls CalculateTextAlpha to reveal one more character, and
 * closes the bubble about a second after the line is complete. EndSpeak shrinks the bubble, and
 * NotShowing clears the flags when that shrink ends.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MiniDialogueBubble : MonoBehaviour
{
    public bool started;
    public bool showing;

    public static MiniDialogueBubble instance;
    private Coroutine DialogueCo;

    private Speaker speaker;
    private string _windowCurrentText = string.Empty;
    private string _windowTargetText = string.Empty;
    public string _textData;
    private string _color;
    private string _colorEnd;
    private float _textAlpha = 1f;
    private int _typerInt;
    private float _textFrames;
    private float talkTimer;
    public Color textColor;
    private Vector3 initScale;
    private Text text;

    private void Start()
    {
        instance = this;

        // An opening tag with zero alpha: everything after it, up to the closing tag, is drawn
        // invisible, which keeps unrevealed characters hidden while they still take their place in
        // the layout.
        this._color = "<color=#ffffff00>";
        this._colorEnd = "</color>";

        this.text = this.transform.GetChild(0).GetComponent<Text>();
        this.speaker = this.GetComponent<Speaker>();
        // Target size for the pop-in; the bubble starts at zero scale and stays hidden until a
        // line is spoken.
        this.initScale = Vector2.one;

        this.transform.localScale = Vector3.zero;
    }

    private void Update()
    {
        // Pressing O speaks a fixed localized line at once.
        if (Input.GetKeyDown("o"))
        {
            string _line = LocalizeText.GetTextOnRow(Google2u.Game.rowIds.mega_match);
            this.SpeakThis(_line, 0f);
        }
    }

    private void LateUpdate()
    {
        float newAlpha = this._textAlpha;
        float r = this.textColor.r;
        float g = this.textColor.g;
        float b = this.textColor.b;

        this.text.color = new Color(r, g, b, newAlpha);
        // The text shown here is last frame's state, because CalculateTextAlpha advances it
        // afterwards.
        this.text.text = this._windowCurrentText;
        this.CalculateTextAlpha();

        // The bubble closes once typing has finished and more than one second has passed since;
        // while a line waits out its delay there is no text yet, so nothing has finished.
        if ((this._windowTargetText == this._windowCurrentText) && this._windowTargetText != string.Empty && this.talkTimer > 1)
        {
            this.EndSpeak();
            this.started = false;
            this.showing = false;
            this.talkTimer = 0;
        }
    }

    public IEnumerator SpeakThisOutput(string line, float sec)
    {
        this.started = true;

        // Killing without completing also drops a pending shrink from EndSpeak, so its NotShowing
        // callback cannot clear started after this line has begun.
        DOTween.Kill(transform, false);
        yield return new WaitForSeconds(sec);

        this.showing = true;
        this._windowCurrentText = string.Empty;
        this._windowTargetText = string.Empty;
        this._textData = string.Empty;

        transform.DOScaleX(this.initScale.x, 0.3f).SetEase(Ease.InOutQuad);
        transform.DOScaleY(this.initScale.y, 0.3f).SetEase(Ease.InOutQuad);

        this._textData = line;
        this.talkTimer = 0;

        // Both strings were just cleared, so this branch always runs. For "Hi", current becomes
        // the hidden tag, "Hi" and the end tag (all invisible), and target becomes "Hi" followed
        // by an empty hidden tag.
        if (!this._windowCurrentText.Contains(this._color) || !this._windowTargetText.Contains(this._color))
        {
            this._windowCurrentText = this._color + this._textData + this._colorEnd;
            this._windowTargetText = this._textData + this._color + this._colorEnd;
        }
    }

    public void SpeakThis(string line, float sec)
    {
        Debug.Log(this+"-SpeakThis: "+line);

        this.EndSpeak();

        if (line == string.Empty || line == null)
        {
            this.EndSpeak();
            return;
        }
        this.DialogueCo = StartCoroutine(SpeakThisOutput(line, sec));
    }

    /// <summary>
    /// Clearing both strings stops typing and keeps LateUpdate's close check from firing again.
    /// </summary>
    public void EndSpeak()
    {
        if (this.DialogueCo != null)
        { 
            this.StopCoroutine(this.DialogueCo);
        }
        this._windowCurrentText = string.Empty;
        this._windowTargetText = string.Empty;

        DOTween.Kill(transform, false);

        transform.DOScaleX(0, 0.1f).SetEase(Ease.OutCubic);
        transform.DOScaleY(0, 0.1f).SetEase(Ease.OutCubic).OnComplete(NotShowing);
    }

    public void NotShowing()
    {
        this.started = false;
        this.showing = false;
    }

    private void CalculateTextAlpha()
    {
        // Once typing is complete the index resets, and talkTimer counts how long the full line
        // has been on screen.
        if (this._windowCurrentText == this._windowTargetText)
        {
            this._typerInt = 0;
            this.talkTimer += Time.deltaTime;
        }
        
        // A horizontal swipe closes the bubble at any point.
        if (SwipeListener.swipeDirection == Swipe.Left || SwipeListener.swipeDirection == Swipe.Right)
        {
            this.EndSpeak();
        }
        
        if (this._windowTargetText == string.Empty || this._windowCurrentText == this._windowTargetText)
        {
            return;
        }
        
        float _textTimer = Time.deltaTime * 0.01f;
        
        if (this._textFrames > _textTimer)
        {
            this._textFrames += Time.deltaTime;
            return;
        }
        
        this._textFrames = 0;
        
        if (this._windowCurrentText == this._windowTargetText)
        {
            return;
        }
        
        this._windowCurrentText = this._windowCurrentText.Replace(this._color, string.Empty);

        this._typerInt += 1;
        // Moves the hidden-start tag one character to the right. For "Hi", step 1 gives H, the
        // tag, then i; step 2 gives Hi and an empty tag, which equals the target and ends typing.
        this._windowCurrentText = this._windowCurrentText.Insert(this._typerInt, this._color);

        // Passes the character just revealed and the one after it; on the last step the second one
        // is the first character of the hidden tag.
        this.speaker.Speak(this._windowTargetText[this._typerInt - 1].ToString(), this._windowTargetText[this._typerInt].ToString());
    }
}
