/*
 * Keeps one instance alive across scene loads, destroying later duplicates, and passes showMessage
 * text to the logic's message event with a pause of 3.
 */
using UnityEngine;

public class iosListener : MonoBehaviour {

	static iosListener listener = null;

	void Awake () {
		if (listener == null || isMain()) {
			listener = this;
			DontDestroyOnLoad(listener.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	bool isMain () {
		if (listener.Equals(this)) {
			return true;
		}
		return false;
	}

	void showMessage (string message) {
		if (!isMain())
			return;
		gameLogic.getLogic().triggerMessage(message, 3);
	}

}
