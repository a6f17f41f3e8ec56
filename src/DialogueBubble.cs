/*
 * Shows one line of dialogue at a time in a bubble that scales up from zero and types the text
 * out. The typing hides the unrevealed tail behind a transparent rich-text colour tag, and the tag
 * moves right one character per step. SpeakThis starts a coroutine that sizes and opens the bubble
 * and loads the line. LateUpdate then renders the text and advances the typing each frame. Clicks
 * skip to the full text or close the bubble through EndSpeak, which shrinks it and clears the
 * started and showing flags once the tween completes.
 */
using System.Collections;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class DialogueBubble : MonoBehaviour {

	public bool started;
	public bool showing;
	public static DialogueBubble instance;
	
	private Coroutine DialogueCo;
	private Speaker speaker;
	
	public string _textData;
	private string _color;
	private string _colorEnd;
	private string _windowTargetText = string.Empty;
	private string _windowCurrentText = string.Empty;
	private int _typerInt;
	private float _textFrames;
	private float _textAlpha = 1.0f;

	private float talkTimer;
	public  float pauseAfter = 3F;

	public Color textColor;
	private Vector3 initScale;
	private Vector3 initPos;

	private Text text;
	private int dialogueClicks;

	private RectTransform recTran;

	public bool puzzleExitButtonsActive;

	// Use this for initialization
	void Start () {
		
		// The bubble starts at zero scale, so it stays hidden until a line is spoken.
		instance = this;
		
		_color = "<color=#ffffff00>";
		_colorEnd = "</color>";

		text = transform.GetChild(0).GetComponent<Text>();
		speaker = GetComponent<Speaker>();
		
		initScale = Vector2.one;
		initPos = this.transform.position;
		this.transform.localScale = Vector3.zero;

		recTran = GetComponent<RectTransform>();
		
	}


	public bool TextFullyDisplayed() {
		// True only once typing has caught up with the target and a line has been loaded.
		if (_windowTargetText == _windowCurrentText && _textData.Length > 0) {
			return true;
		}
		return false;
	}

	void LateUpdate() {

		float a = _textAlpha;
		float r = textColor.r;
		float g = textColor.g;
		float b = textColor.b;

		// The text is drawn before CalculateTextAlpha runs, so each frame shows the previous
		// step's reveal.
		text.color = new Color(r, g, b, a);
		text.text = _windowCurrentText;
		
		CalculateTextAlpha();
	}

	public IEnumerator SpeakThisOutput(string line, float sec) {

		dialogueClicks = 0;
		started = true;

		DOTween.Kill(transform);

		ResizeDialogueBubble(line);

		yield return new WaitForSeconds(sec);
		
		showing = true;
		
		_windowCurrentText = string.Empty;
		_windowTargetText = string.Empty;
		
		_textData = string.Empty;
		
		Vector3 desiredPoint = new Vector3(0, -0.3F, 0);
		
		this.transform.DOScaleX(initScale.x, 0.3F).SetEase(Ease.InOutQuad);
		this.transform.DOScaleY(initScale.y, 0.3F).SetEase(Ease.InOutQuad);

		_textData = line;
		
		talkTimer = 0;

		// Both strings were emptied just above, so this branch always runs. For "Hi" the current
		// text becomes tag+"Hi"+end with nothing visible, and the target becomes "Hi"+tag+end with
		// everything visible.
		if(!_windowCurrentText.Contains(_color) || !_windowTargetText.Contains(_color)) {
			_windowCurrentText = _color + _textData + _colorEnd;
			_windowTargetText = _textData + _color + _colorEnd;
		}
	}

	private void ResizeDialogueBubble(string line)
	{
		// Picks the bubble height from the line length. A 70-character line is under 100 but over
		// 60, so it gets height 500 at y -146.
		if(line.Length > 100)
		{
			recTran.anchoredPosition = new Vector3(recTran.localPosition.x, 34.4f, recTran.localPosition.z);
			recTran.sizeDelta = new Vector2(670, 861);
		}
		else if(line.Length > 60)
		{
			recTran.anchoredPosition = new Vector3(recTran.localPosition.x, -146, recTran.localPosition.z);
			recTran.sizeDelta = new Vector2(670, 500);
		}
		else if (line.Length > 40)
		{
			recTran.anchoredPosition = new Vector3(recTran.localPosition.x, -206.5f, recTran.localPosition.z);
			recTran.sizeDelta = new Vector2(670, 400);
		}
		else if (line.Length > 25)
		{
			recTran.anchoredPosition = new Vector3(recTran.localPosition.x, -248.3f, recTran.localPosition.z);
			recTran.sizeDelta = new Vector2(670, 310);
		}
		else
		{
			recTran.anchoredPosition = new Vector3(recTran.localPosition.x, -279.6f, recTran.localPosition.z);
			recTran.sizeDelta = new Vector2(670, 240);
		}
	}

	public void SpeakThis(string line, float sec) {
		
		// Empty or null input closes the bubble instead of speaking.
		if (line == string.Empty || line == null) {
			EndSpeak();
			return;
		}
		
		DialogueCo = StartCoroutine(this.SpeakThisOutput(line, sec));
		
	}
	
	public void EndSpeak ()
	{

		if(this.DialogueCo != null) {
			StopCoroutine(this.DialogueCo);
		}

		// A pending level outro is released here, so closing the bubble also ends that wait.
		if(MainGameManager.instance.waitForLevelOutro) {
			MainGameManager.instance.waitForLevelOutro = false;
			MainGameManager.instance.LevelOutroKill();
		}

		instance.puzzleExitButtonsActive = false;
		// The delay matches the 0.1 second shrink below, so the buttons are hidden as the bubble
		// finishes closing.
		StartCoroutine(TurnOffButtons());

		_windowCurrentText = string.Empty;
		_windowTargetText = string.Empty;

		DOTween.Kill(transform);
		this.transform.DOScaleX(0, 0.1F).SetEase(Ease.OutCubic);
		this.transform.DOScaleY(0, 0.1F).SetEase(Ease.OutCubic).OnComplete(NotShowing);
	}

	private IEnumerator TurnOffButtons()
	{
		yield return new WaitForSeconds(0.1f);
		MainGameManager.instance.HideQuitAndStayButtons();
	}

	public void NotShowing ()
	{
		started = false;
		showing = false;
	}

	private void CalculateTextAlpha(bool reset = false)
	{
		if(reset) {
			_typerInt = 0;
		}
		
		// Once typing is complete, talkTimer counts how long the full line has been on screen.
		if(_windowCurrentText == _windowTargetText) {
			_typerInt = 0;
			talkTimer += Time.deltaTime;
		}

		if(_windowTargetText == string.Empty || _windowCurrentText == _windowTargetText) {
			return;
		}
		
		float max = Time.deltaTime*0.01F;
		
		if(_textFrames > max) {
			_textFrames+=Time.deltaTime;
			return;
		} else {
			_textFrames = 0;
		}
		
		
		if(_windowCurrentText != _windowTargetText) {
			
			// Each step removes the transparent tag and reinserts it one character further on. For
			// "Hi", step 1 gives "H"+tag+"i" and step 2 gives "Hi"+tag, which equals the target.
			_windowCurrentText = _windowCurrentText.Replace(_color, string.Empty);
			
			_typerInt+=1;
			
			try {
				_windowCurrentText = _windowCurrentText.Insert(_typerInt, _color);
				
				// The speaker gets the character just revealed and the one after it.
				speaker.Speak(_windowTargetText[_typerInt-1].ToString(), _windowTargetText[_typerInt].ToString());
				
			} catch {
				// An out-of-range index (for example, after the text was changed mid-typing)
				// resets the reveal position instead of throwing.
				_typerInt = 0;
			}
			
		}
		
	}

	public void Click()
	{

		// The first click shows the whole line at once and the second closes it. A click when the
		// text is already complete closes it immediately.
		dialogueClicks++;

		if (_windowCurrentText == _windowTargetText)
		{
			EndSpeak();
		}

		switch (dialogueClicks)
		{
			case 1:
				_windowCurrentText = _windowTargetText;
				CalculateTextAlpha(true);
				break;

			case 2:
				this.EndSpeak();
				break;
		}
	}
}
