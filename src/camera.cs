using UnityEngine;

public class camera : MonoBehaviour {
	// Long enough for moveAfterLoad's move to play before the scene changes.
	private const float loadDelay = 0.5f;
	private const float shakeStep = 0.05f;

	public bool isMenu;

	private int levelToLoad = -1;
	private float loadTime;

	// The logic is not a MonoBehaviour: the camera of each scene starts and updates it.
	void Start () {
		gameLogic.getLogic().Start();
	}

	void Update () {
		gameLogic.getLogic().Update();
		if (levelToLoad >= 0 && Time.time >= loadTime) {
			Application.LoadLevel(levelToLoad);
			levelToLoad = -1;
		}
	}

	void onLoading (int level) {
		levelToLoad = level;
		loadTime = Time.time + loadDelay;
	}

	/// <summary>
	/// A few short moves around the camera's position, ending where it started.
	/// </summary>
	public void shake () {
		Vector3 start = transform.position;
		Vector3 up = start + new Vector3(0.1f, 0.1f, 0);
		Vector3 down = start - new Vector3(0.1f, 0.05f, 0);
		GetComponent<Effects>().StartEffect("shake")
			.add(new MoveEffect(gameObject, start, up, shakeStep))
			.add(new MoveEffect(gameObject, up, down, shakeStep))
			.add(new MoveEffect(gameObject, down, start, shakeStep));
	}

	void OnEnable () {
		gameLogic.getLogic().onLoadingEvent += onLoading;
	}

	void OnDisable () {
		gameLogic.getLogic().onLoadingEvent -= onLoading;
	}
}
