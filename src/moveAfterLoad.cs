/*
 * When the logic raises its loading event, for the menu or a game alike, eases this object from
 * where it is to endPos over duration.
 */
using UnityEngine;

public class moveAfterLoad : MonoBehaviour {
	private Effects effects;

	public Vector3 endPos;

	public float duration;

	// Use this for initialization
	void Start () {
		effects = GetComponent<Effects>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void onLoading (int level) {
		effects.StartEffect("move")
			.add (new MoveEffect(gameObject, transform.position, endPos, duration), Effect.EASE_IN_OUT);
	}


	void OnEnable () {
		gameLogic.getLogic().onLoadingEvent += onLoading;
	}
	
	void OnDisable () {
		gameLogic.getLogic().onLoadingEvent -= onLoading;
	}
}
