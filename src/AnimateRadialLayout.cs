/*
 * Spins and breathes a RadialLayout while the game is in the chosen mode: each frame the start
 * angle drops by speed degrees per second and the distance swings around its starting value.
 */
using UnityEngine;

public class AnimateRadialLayout : MonoBehaviour
{
    RadialLayout radLay;
    float angle, distance, startDistance;

    public float speed;
    public MainGameManager.GameMode animateInMode;

    void Start()
    {
        radLay = GetComponent<RadialLayout>();
        angle = radLay.StartAngle;
        startDistance = radLay.fDistance;
        radLay.StartAngle += Random.value * 360;        //Makes sure when they de-sync because of sin function above
    }

    void Update()
    {
        if (MainGameManager.instance.gameMode == animateInMode)
        {
            Animate();
        }
    }

    void Animate()
    {
        radLay.StartAngle += Time.deltaTime * -speed;
        // With startDistance 5.5 this gives 5.5 + (sin + 5.5) / 5.5, swinging between about 6.32
        // and 6.68, so the distance never returns to its starting value.
        radLay.fDistance = (Mathf.Sin(Time.time + 200) + startDistance) / 5.5f + startDistance;
        radLay.CalculateLayoutInputHorizontal();
    }
}
