// Replacement for RadialLayout (the Unity UI extension): places the object's children evenly on a circle.
using UnityEngine;

public class RadialLayout : MonoBehaviour
{
	public float fDistance;
	public float StartAngle;

	// Child i sits at StartAngle + i * 360 / childCount degrees, fDistance from the centre, in local space.
	public void CalculateLayoutInputHorizontal()
	{
		int count = transform.childCount;
		for (int i = 0; i < count; i++)
		{
			float angle = (StartAngle + i * 360f / count) * Mathf.Deg2Rad;
			Transform child = transform.GetChild(i);
			child.localPosition = new Vector3(Mathf.Cos(angle) * fDistance, Mathf.Sin(angle) * fDistance, child.localPosition.z);
		}
	}
}
