using UnityEngine;

/// <summary>
/// Fades a source's volume; play starts it when the step begins, else it stops when the step ends.
/// </summary>
public class VolumeEffect : Effect {
	private const float fadeDuration = 1f;

	private AudioSource source;
	private float from;
	private float to;
	private bool play;

	public VolumeEffect(AudioSource source, float from, float to, bool play) : base(fadeDuration) {
		this.source = source;
		this.from = from;
		this.to = to;
		this.play = play;
	}

	protected override void begin() {
		if (play) {
			source.Play();
		}
	}

	protected override void apply(float progress) {
		source.volume = from * (1 - progress) + to * progress;
	}

	protected override void end() {
		if (!play) {
			source.Stop();
		}
	}
}
