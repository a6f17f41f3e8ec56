/*
 * Tracks an integer health value and copies it into the Animator's health parameter on each hit.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public int health;
    public int maxHealth;
    public Animator ac;

    float hitTimer;

    void Start()
    {
        if (GetComponent<Animator>() != null && ac == null)
        {
            ac = GetComponent<Animator>();
        }
    }

    public void Hurt(int damage)
    {
        hitTimer = 0;

        Debug.Log("Hurt for " + damage);
        health -= damage;

        // Only the upper bound is kept: negative damage heals up to maxHealth, and health can fall
        // below zero.
        if (health > maxHealth)
        {
            health = maxHealth;
        }
        ac.SetInteger("health", health);
    }
}
