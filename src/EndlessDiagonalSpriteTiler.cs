using UnityEngine;

public class EndlessDiagonalSpriteTiler : MonoBehaviour
{

	public float speed = 1.0f;

	private Vector2 size;
	private GameObject Up_L;
	private GameObject Up_R;
	private GameObject Down_L;
	private GameObject Down_R;

	void Start()
	{
		this.size = this.transform.GetChild(0).GetComponent<SpriteRenderer>().size;
	}

	void Update()
	{
		// Moves this transform diagonally. Then checks
		// for out of bounds, if so, then reset position to 0.

		transform.Translate(Time.deltaTime * speed, Time.deltaTime * -speed, 0.0f);

		// Only x is checked. After the first reset, each cycle runs from the origin to about (50,
		// -50).
		if (transform.position.x >= 50.0f)
		{
			transform.position = Vector3.zero;
		}
	}

}
