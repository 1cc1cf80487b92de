/*
 * Crossfades two audio loops on this object: the clip named nexus fades in during play and the
 * other on the menu or after game over, while the logic's mute flag pauses all audio.
 */
using UnityEngine;

public class listener : MonoBehaviour {

	private AudioSource gameLoop;
	AudioSource endLoop;
	Effects effects;

	public bool stateIsGameLoop;

	// Use this for initialization
	void Start () {
		effects = GetComponent<Effects>();
		AudioSource[] aud = GetComponents<AudioSource>();
		// Expects at least two AudioSources and tells the loops apart by clip name, not by order.
		if (aud[0].clip.name == "nexus")
		{
			gameLoop = aud[0];
			endLoop = aud[1];
		}
		else
		{
			gameLoop = aud[1];
			endLoop = aud[0];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (gameLogic.getLogic().onMenu || gameLogic.getLogic().gameState == gameLogic.OVER) {
			// stateIsGameLoop flips once per change, so each fade starts only on the transition.
			if (!stateIsGameLoop) {
				stateIsGameLoop = true;
				effects.StartEffect("audio2")
					.add (new VolumeEffect(gameLoop, 1, 0, false));
				effects.StartEffect("audio1")
					.add(new PauseEffect(2))
					.add (new VolumeEffect(endLoop, 0, 0.3f, true));
			}
		}
		else {
			if (stateIsGameLoop) {
				stateIsGameLoop = false;
				effects.StartEffect("audio1")
					.add (new VolumeEffect(endLoop, 1, 0, false));
				effects.StartEffect("audio2")
					.add (new PauseEffect(1))
					.add (new VolumeEffect(gameLoop, 0, 1, true));
			}
		}
		if (gameLogic.getLogic().mute) {
			AudioListener.pause = true;
		}
		else {
			AudioListener.pause = false;
		}
	}
}
