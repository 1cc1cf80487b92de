/*
 * Blends a sprite's colour, alpha included, linearly from one colour to another by the shaped
 * progress it is given.
 */
using UnityEngine;

public class FadeEffect : Effect {
	private SpriteRenderer sprite;
	private Color from;
	private Color to;

	public FadeEffect(GameObject target, Color from, Color to, float seconds) : base(seconds) {
		sprite = target.GetComponent<SpriteRenderer>();
		this.from = from;
		this.to = to;
	}

	protected override void apply(float progress) {
		sprite.color = from * (1 - progress) + to * progress;
	}
}
