using UnityEngine;

/// <summary>
/// One step of an effect queue: runs for its duration, its progress shaped by its curve.
/// </summary>
public abstract class Effect {
	public const int STRAIGHT = 0;
	public const int EASE_IN = 1;
	public const int EASE_OUT = 2;
	public const int EASE_IN_OUT = 3;

	public int curve;

	private float duration;
	private float elapsed;
	private bool begun;

	protected Effect(float duration) {
		this.duration = duration;
	}

	/// <summary>
	/// Returns true when the step has ended.
	/// </summary>
	public bool run(float deltaTime) {
		if (!begun) {
			begun = true;
			begin();
		}
		elapsed += deltaTime;
		float t = duration > 0 ? Mathf.Min(1, elapsed / duration) : 1;
		apply(t < 1 ? shape(t) : 1);
		if (t < 1) {
			return false;
		}
		end();
		return true;
	}

	private float shape(float t) {
		switch (curve) {
		case EASE_IN:
			return 1 - Mathf.Cos(t * Mathf.PI / 2);
		case EASE_OUT:
			return Mathf.Sin(t * Mathf.PI / 2);
		case EASE_IN_OUT:
			return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
		default:
			return t;
		}
	}

	protected virtual void begin() {
	}

	protected virtual void apply(float progress) {
	}

	protected virtual void end() {
	}
}
