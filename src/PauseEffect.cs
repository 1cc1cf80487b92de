/// <summary>
/// Only waits, so that the steps behind it start later.
/// </summary>
public class PauseEffect : Effect {
	public PauseEffect(float seconds) : base(seconds) {
	}
}
