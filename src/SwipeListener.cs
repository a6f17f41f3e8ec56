using UnityEngine;

public enum Swipe { None, Left, Right }

/// <summary>
/// swipeDirection is Left or Right only for the frame a Fire1 press is released at least
/// minSwipeDistance screen pixels to that side of where it began, and None otherwise.
/// </summary>
public class SwipeListener : MonoBehaviour
{
	public static Swipe swipeDirection;
	public float minSwipeDistance = 100f;
	private Vector3 pressPosition;

	void Update()
	{
		swipeDirection = Swipe.None;
		if (Input.GetButtonDown("Fire1"))
			pressPosition = Input.mousePosition;
		if (Input.GetButtonUp("Fire1"))
		{
			float dx = Input.mousePosition.x - pressPosition.x;
			if (dx <= -minSwipeDistance)
				swipeDirection = Swipe.Left;
			else if (dx >= minSwipeDistance)
				swipeDirection = Swipe.Right;
		}
	}
}
