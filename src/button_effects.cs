using UnityEngine;

public class button_effects : MonoBehaviour {
	private const float pressedScale = 0.9f;

	// True while the button is not held, so that a release acts only after a press.
	public bool Up = true;

	private Vector3 normalScale;

	void Start () {
		normalScale = transform.localScale;
	}

	public void buttonDown () {
		Up = false;
		transform.localScale = normalScale * pressedScale;
	}

	public void buttonUp () {
		Up = true;
		transform.localScale = normalScale;
	}
}
