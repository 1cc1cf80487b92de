using System.Collections.Generic;

/// <summary>
/// Steps that run one after another; add returns the queue so that calls chain.
/// </summary>
public class EffectQueue {
	private Queue<Effect> steps = new Queue<Effect>();

	public EffectQueue add(Effect step) {
		return add(step, Effect.STRAIGHT);
	}

	public EffectQueue add(Effect step, int curve) {
		step.curve = curve;
		steps.Enqueue(step);
		return this;
	}

	public void run(float deltaTime) {
		if (steps.Count > 0 && steps.Peek().run(deltaTime)) {
			steps.Dequeue();
		}
	}
}
