/*
 * Shows text messages raised through the logic's message event by sliding this TextMesh along a
 * three-stage path from beginPosition past position to endPosition.
 */
using UnityEngine;

public class message_text : MonoBehaviour {

	Effects effects;

	TextMesh text;

	public Vector3 beginPosition;
	public Vector3 position;
	public Vector3 endPosition;

	// Use this for initialization
	void Start () {
		effects = GetComponent<Effects>();
		text = GetComponent<TextMesh>();
	}
	
	/// <summary>
	/// The text slides in, drifts 0.4 units across during pause, then leaves.
	/// </summary>
	void show (float pause) {
		// Each stage starts where the last one ended; the middle stage lasts pause and the in and
		// out stages 0.5 each.
		effects.StartEffect ("move")
			.add (new MoveEffect(gameObject, beginPosition, 
			                     new Vector3(position.x - 0.2f, position.y, position.z), 0.5f), Effect.EASE_OUT)
			.add (new MoveEffect(gameObject, 
			                     new Vector3(position.x - 0.2f, position.y, position.z),
			                     new Vector3(position.x + 0.2f, position.y, position.z),
			                     pause), Effect.STRAIGHT)
			.add (new MoveEffect(gameObject, 
			                     new Vector3(position.x + 0.2f, position.y, position.z),
			                     endPosition, 0.5f), Effect.EASE_IN);
	}


	// Update is called once per frame
	void Update () {
	}

	public void sendMessage (string text, float pause) {
		this.text.text = text;
		show(pause);
	}

	/// <summary>
	/// Unsubscribing in OnDisable matters because the static logic object outlives scenes and would
	/// otherwise keep calling a destroyed component.
	/// </summary>
	void OnEnable () {
		gameLogic.getLogic().onMessageEvent += sendMessage;
	}
	
	void OnDisable () {
		gameLogic.getLogic().onMessageEvent -= sendMessage;
	}
}
