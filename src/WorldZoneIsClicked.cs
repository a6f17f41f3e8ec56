using UnityEngine;

/// <summary>
/// Mirrors a press on this zone into MainGameManager.WorldZoneClicked. Click sets it and any Fire1
/// release clears it.
/// </summary>
public class WorldZoneIsClicked : MonoBehaviour
{
    private Collider2D worldZoneCollider;

    // Start is called before the first frame update
    void Start()
    {
        worldZoneCollider = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared on release anywhere, not only over this zone.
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
