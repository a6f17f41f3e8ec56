using UnityEngine;

public class AnimateBubbleRotation : MonoBehaviour
{
    //This is in local space
    void Update()
    {
        // Spins at 200 degrees per second around local z.
        transform.Rotate(new Vector3(transform.localRotation.x, transform.localRotation.y, Time.deltaTime * 200));
    }
}
