using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One bubble of a level grid or of the level-select preview. nameID is its prefab key under
/// Resources "Bubbles"; bubbles with the same matchID match, and an empty matchID never matches.
/// A new bubble is transparent until FadeIn or FadeTo.
/// </summary>
public class Bubble : MonoBehaviour
{
	public string nameID;
	public string matchID;
	public int xAddress;
	public int yAddress;
	public int uniqueInstanceID;
	public bool isMoving;
	public bool dontMove;
	public bool dontClickPop;
	public bool previewBubble;
	public bool appearEveryWave;
	public bool limitOnePerWave;
	// Filled by GridManager.SetMatchPartners on the first bubble of a cleared run only.
	public List<Bubble> matchPartners = new List<Bubble>();
	// Every fade runs on these with its id set to this array, so DOTween.Kill(bubbleSprites)
	// stops them.
	public SpriteRenderer[] bubbleSprites;
	public float moveSpeed = 12f;

	void Awake()
	{
		foreach (SpriteRenderer sprite in bubbleSprites)
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
	}

	// Slides toward its cell at moveSpeed units per second, so every move ends in bounded time.
	void Update()
	{
		if (dontMove)
			isMoving = false;
		if (!isMoving)
			return;
		Vector3 target = new Vector3(xAddress, yAddress);
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, moveSpeed * Time.deltaTime);
		if (transform.localPosition == target)
			isMoving = false;
	}

	public void Click()
	{
		if (previewBubble || dontClickPop || LevelManager.instance.levelEnded)
			return;
		LevelManager.instance.IncrementPopCount();
		GridManager.instance.GotClickPopped(this);
		PopDie();
	}

	public void UpdatePosition()
	{
		if (!dontMove)
			isMoving = true;
	}

	public void FadeIn()
	{
		FadeTo(1f);
	}

	public void FadeTo(float alpha, float duration = 0.3f)
	{
		DOTween.Kill(bubbleSprites);
		foreach (SpriteRenderer sprite in bubbleSprites)
			sprite.DOFade(alpha, duration).id = bubbleSprites;
	}

	public void ReactToLevelTap()
	{
		if (!transform.DOIsTweening())
			transform.DOPunchScale(transform.localScale * 0.1f, 0.25f, 6, 1);
	}

	public void DeadShake()
	{
		transform.DOShakePosition(0.5f, 0.1f, 10, 90, false, true);
	}

	public void PopDie()
	{
		if (dontClickPop)
			return;
		AudioController.Play("pop");
		Die(0.15f);
		transform.DOScale(transform.localScale * 1.3f, 0.15f).SetEase(Ease.OutCubic);
	}

	// Only the first bubble of a run has partners, so each cleared run plays its sound once.
	public void MatchDie()
	{
		if (matchPartners.Count > 0)
			AudioController.Play("match");
		Die(0.2f);
		transform.DOScale(0f, 0.2f).SetEase(Ease.OutCubic);
	}

	public void FadeToDieQuick()
	{
		Die(0.15f);
	}

	// The collider goes off first so a dying bubble, already out of the grid, can't be tapped.
	private void Die(float duration)
	{
		GetComponent<Collider2D>().enabled = false;
		DOTween.Kill(transform);
		FadeTo(0f, duration);
		Destroy(gameObject, duration);
	}
}
