/*
 * Marks a game object as shielded through a single public flag.
 */
using UnityEngine;

public class BubbleAttributes : MonoBehaviour
{
	public bool isShielded;
}
