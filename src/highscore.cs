/*
 * Every frame writes the shared minLevel, when floors is set, or else the best score into this
 * object's TextMesh.
 */
using UnityEngine;

public class highscore : MonoBehaviour{
	
	public bool floors;

	void Start(){
	}
	
	void Update(){
		if (floors) {
			GetComponent<TextMesh>().text =string.Empty + gameLogic.getLogic().minLevel;
		}
		else {
			GetComponent<TextMesh>().text =string.Empty + gameLogic.getLogic().highscore;
		}
	}
}
