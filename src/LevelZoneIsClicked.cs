/*
 * Sets the manager's WorldZoneClicked flag when clicked and clears it on any frame Fire1 is
 * released, so it stays set only while held.
 */
using UnityEngine;

public class LevelZoneIsClicked : MonoBehaviour
{
    Collider2D worldZoneCollider;

    void Start()
    {
        worldZoneCollider = GetComponent<Collider2D>();
    }

    void Update()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            MainGameManager.instance.WorldZoneClicked = false;
        }
    }

    public void Click()
    {
        MainGameManager.instance.WorldZoneClicked = true;
    }
}
