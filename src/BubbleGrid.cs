/*
 * Snaps every direct child to the nearest whole unit on all three axes once, at start.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class BubbleGrid : MonoBehaviour
{
	private float grid_scale;

	void Start()
	{
		SnapBubblesToGrid();
	}

	public void SnapBubblesToGrid()
	{
		grid_scale = 1.0f;

		foreach (Transform child in transform)
		{
			Vector3 pos = child.position;

			// Mathf.Round sends halves to the even number, so (2.5, -1.6, 0.5) becomes (2, -2, 0).
			child.position =
				new Vector3(Mathf.Round(pos.x/grid_scale) * grid_scale,
							Mathf.Round(pos.y/grid_scale) * grid_scale,
							Mathf.Round(pos.z/grid_scale) * grid_scale);
		}
	}
}
