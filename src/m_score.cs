/*
 * Every frame writes the shared current score, or the current level when floor is set, into this
 * object's TextMesh.
 */
using UnityEngine;

public class m_score : MonoBehaviour{
	
	public bool floor;
	
	void Start(){
	}
	
	void Update(){
		if (!floor) {
			GetComponent<TextMesh>().text =string.Empty+ gameLogic.getLogic().score;
		}
		else {
			GetComponent<TextMesh>().text =string.Empty+ gameLogic.getLogic().level;
		}
	}
}
