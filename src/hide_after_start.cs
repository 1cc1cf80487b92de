using UnityEngine;

public class hide_after_start : MonoBehaviour {
	private const float showDuration = 0.5f;
	private const float hideDuration = 0.3f;
	private bool shown;
	private Effects effects;
	private Color visibleColor = new Color(1, 1, 1, 1);
	private Color invisibleColor = new Color(1, 1, 1, 0);
	// Use this for initialization
	void Start () {
		effects = GetComponent<Effects>();
	}
	
	// Update is called once per frame
	void Update () {
		// Shows while waiting to start and hides once the run begins.
		if (gameLogic.getLogic().gameState == gameLogic.BEFORE_START) {
			show();
		}
		else {
			hide();
		}
	}

	private void show() {
		// shown makes each fade start only once per change of state, not on every frame.
		if (!shown) {
			effects.Clear("show");
			effects.StartEffect("show")
				.add(new FadeEffect(gameObject, invisibleColor, visibleColor, showDuration));
		}
		shown = true;
	}
	
	private void hide() {
		if (shown) {
			shown = false;
			effects.Clear("show");
			effects.StartEffect("show")
				.add(new FadeEffect(gameObject, visibleColor, invisibleColor, hideDuration));
		}
		shown = false;
	}
}
