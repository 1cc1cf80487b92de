using System.Collections.Generic;
using UnityEngine;

public class Effects : MonoBehaviour {
	private Dictionary<string, EffectQueue> queues = new Dictionary<string, EffectQueue>();

	/// <summary>
	/// Returns the queue of that name, made when missing, so that new steps wait behind the steps
	/// already in it.
	/// </summary>
	public EffectQueue StartEffect(string name) {
		EffectQueue queue;
		if (!queues.TryGetValue(name, out queue)) {
			queue = new EffectQueue();
			queues[name] = queue;
		}
		return queue;
	}

	/// <summary>
	/// Drops the queue; its running step stops where it is.
	/// </summary>
	public void Clear(string name) {
		queues.Remove(name);
	}

	void Update () {
		foreach (EffectQueue queue in new List<EffectQueue>(queues.Values)) {
			queue.run(Time.deltaTime);
		}
	}
}
