using UnityEngine;

/// <summary>
/// Gently rocks the title back and forth around its starting rotation while enabled.
/// </summary>
public class RectWobble : MonoBehaviour
{
	public float angle = 3f;
	public float speed = 2f;
	private Quaternion startRotation;

	void Awake()
	{
		startRotation = transform.localRotation;
	}

	void Update()
	{
		transform.localRotation = startRotation * Quaternion.Euler(0f, 0f, Mathf.Sin(Time.time * speed) * angle);
	}

	void OnDisable()
	{
		transform.localRotation = startRotation;
	}
}
