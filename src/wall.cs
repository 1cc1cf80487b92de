/*
 * Marks a wall object and records whether it is the left one.
 */
using UnityEngine;

public class wall : MonoBehaviour {
	public bool isLeft;
}
