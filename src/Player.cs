/*
 * Animates the player with DOTween and reacts to input and damage. Click shrinks the sprite to 90%
 * and, once that 0.05 s tween ends, switches the game to level select; any Fire1 release grows it
 * back. Hurt tints the sprite and shakes the camera, then calls Die when the sibling Health reads
 * 0, and isDead then blocks clicks and release feedback. Start caches the scale and collider that
 * the other methods rely on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Player : MonoBehaviour
{
    private Tween shakeIt;
    private Vector2 initPos;
    private Vector3 initScale;
    private Color playerColor;

    public Tween tHurt;
    public Tween tDefault;




    public float strafeDistance;
    public GameObject pop;
    public List<GameObject> colliders;

    public bool isClicked;
    public bool isDead;

    private Collider2D playerCollider;

    // Start is called before the first frame update
    void Start()
    {
        initScale = transform.localScale;
        initPos = transform.localPosition;
        playerCollider = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            if (isDead)
            {
                return;
            }
            isClicked = false;
            transform.DOScale(initScale, 0.1f);
        }
    }

    public void Click()
    {
        if (isDead)
        {
            return;
        }
        // Snapping to the initial scale first makes each press start from full size, so 0.9× means
        // 90% of the original even if a grow tween is still running.
        transform.localScale = initScale;
        transform.DOScale(initScale * 0.9f, 0.05f).OnComplete(() => RestartGame());
        isClicked = true;
    }

    void TweenInitScale()
    {
        transform.DOScale(initScale, 0.1f);
        
    }

    void RestartGame()
    {
        MainGameManager.instance.SwitchToLevelSelectMode();
    }


    public void Hurt(int damage)
    {
        if (!isDead)
        {
            // Positive damage shakes the camera and tints to pDamage over 0.3 s, negative damage
            // tints without a shake, and zero does neither. SetInitColor then fades back to the
            // player colour over 1 s.
            if (damage > 0)
            {
                MainGameManager.instance.CameraShake();
                tHurt = GetComponentInChildren<SpriteRenderer>().DOColor(ColorSheet.instance.StringToColor("pDamage"), 0.3f).OnComplete(() => SetInitColor());
            }
            if (damage < 0)
            {
                tHurt = GetComponentInChildren<SpriteRenderer>().DOColor(ColorSheet.instance.StringToColor("pDamage"), 0.3f).OnComplete(() => SetInitColor());
            }
        }
        
        if (GetComponent<Health>().health == 0)
        {
            Die();
            MainGameManager.instance.CameraShake();

        }
    }

    void SetInitScale()
    {
        transform.localScale = initScale;
    }

    public void SetInitColor()
    {
        tDefault = GetComponentInChildren<SpriteRenderer>().DOColor(ColorSheet.instance.StringToColor("player"), 1f);
        
        
    }

    public void Die()
    {
        AudioController.Play("boink");

        GetComponent<Collider2D>().enabled = false;
        transform.DOScale(initScale * 0.5f, 10f);
        // Killing the renderer's tweens stops a running hurt or colour-restore tween, which would
        // otherwise compete with the 1.5 s fade-out.
        transform.GetComponentInChildren<SpriteRenderer>().DOKill();
        transform.GetComponentInChildren<SpriteRenderer>().DOFade(0f, 1.5f);
        isDead = true;
    }

    /// <summary>
    /// Must be started with StartCoroutine after Start has cached the collider. It shows the sprite
    /// at 30% alpha while it waits t scaled seconds.
    /// </summary>
    public IEnumerator IsNotCollidableTimer(float t)
    {
        playerCollider.enabled = false;
        transform.GetComponentInChildren<SpriteRenderer>().DOFade(0.3f, 0.01f);
        yield return new WaitForSeconds(t);
        transform.GetComponentInChildren<SpriteRenderer>().DOFade(1f, 0.01f);
        playerCollider.enabled = true;
    }
}
