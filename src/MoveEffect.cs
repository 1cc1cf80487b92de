/*
 * Sets an object's world position on the straight line between two points by the shaped progress
 * it is given.
 */
using UnityEngine;

public class MoveEffect : Effect {
	private Transform target;
	private Vector3 from;
	private Vector3 to;

	public MoveEffect(GameObject target, Vector3 from, Vector3 to, float seconds) : base(seconds) {
		this.target = target.transform;
		this.from = from;
		this.to = to;
	}

	protected override void apply(float progress) {
		target.position = from * (1 - progress) + to * progress;
	}
}
