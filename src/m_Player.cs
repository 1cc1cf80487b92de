/*
 * Moves the player sideways between two walls: it clings to a wall until input triggers a jump,
 * then accelerates toward the other wall under a force that grows with the square of game speed.
 * Position is integrated by hand from xspeed, wall presence is probed with the logic's point check
 * at the top and bottom of the player, and touching spikes ends the game.
 */
using UnityEngine;

public class m_Player : MonoBehaviour {
	
	public bool jumped;
	
	public float wallDistance; 
	
	public bool goingLeft = true;
	
	public float xForce;

	public float speed; 
	
	public float maxVel; 
	
	public float maxDistance;
	
	public Color playerColor = gameLogic.playerColor;
	
	public PlayerGraphics graphics;
	
	public const float mu = 1.0f;
	
	public const float wallWidth = 0.64f;
	public const float playerWidth = 0.64f;
	
	public const float eps = 0.1f;
	
	// Use this for initialization
	void Start () {
		speed = 8;
		xForce = 68;
		maxVel = 15;
		
		fixLeft();
		graphics = GetComponentInChildren<PlayerGraphics>();
	}

	// Update is called once per frame
	void Update () {
		// proportion is read before the field is refreshed, so it uses the previous frame's wall
		// distance. Example: speed 6 and proportion 1 give xForce 36 and maxVel 12; wall distance
		// 2.6 gives maxDistance 1.96.
		float proportion = wallDistance / gameLogic.DefaultWallDistance;
		wallDistance = gameLogic.wallDistance;
		maxDistance = wallDistance - playerWidth / 2 - wallWidth / 2;
		speed = -gameLogic.getLogic().gameSpeed;
		xForce = speed * speed * proportion; 
		maxVel = speed * proportion * 2;
		if (gameLogic.getLogic().gameState < gameLogic.OVER) { 
			inGameUpdate();
		}
	}
	
	void inGameUpdate() {
		if (!jumped) {
			gameLogic logic = gameLogic.getLogic();
			// In HOLD mode a single held touch leaves the left wall and letting go leaves the
			// right one; in TAP mode any tap leaves either. Without input the player is pinned
			// back to its wall.
			if (goingLeft && leftWall()) {			
				if (
					(gameLogic.controlType == gameLogic.HOLD && logic.touchCount() == 1) || 
					(gameLogic.controlType == gameLogic.TAP && logic.tap())) {
					goingLeft = false;
					jumped = true;
				}
				else {
					fixLeft();
				}
			}
			else if (!goingLeft && rightWall()) {
				if (
					(gameLogic.controlType == gameLogic.HOLD && logic.touchCount() == 0) || 
					(gameLogic.controlType == gameLogic.TAP && logic.tap())) {
					goingLeft = true;
					jumped = true;
				}
				else {
					fixRight();
				}
			}
		}
		updatePosition();
		updateWith(goingLeft);
	}
	
	float xspeed;
	
	void AddForce (Vector2 force) {
		xspeed += force.x * Time.deltaTime;
	}
	
	void updatePosition () {
		// The move is clamped to the wall only while that wall is present at the player's height,
		// so at a gap the player keeps going past maxDistance.
		Vector3 newPosition = transform.localPosition + new Vector3(xspeed, 0, 0) * Time.deltaTime;
		if (goingLeft && leftWall() 
				&& newPosition.x < -maxDistance) {
			fixLeft();
		}
		else if (!goingLeft && rightWall() 
				&& newPosition.x > maxDistance) {
			fixRight();
		}
		else {
			transform.localPosition = newPosition;
		}
	}
	
	/// <summary>
	/// Probes x = -wallDistance at the player's bottom and top edges, half of playerWidth below and
	/// above its centre.
	/// </summary>
	bool leftWall () {
		float bottom = transform.position.y - playerWidth / 2;
		float top = transform.position.y + playerWidth / 2;
		if (gameLogic.getLogic().checkCollider(-wallDistance, bottom, "wall")) {
			return true;
		}
		if (gameLogic.getLogic().checkCollider(-wallDistance, top, "wall")) {
			return true;
		}
		return false;
	}
	
	bool rightWall () {
		float bottom = transform.position.y - playerWidth / 2;
		float top = transform.position.y + playerWidth / 2;
		if (gameLogic.getLogic().checkCollider(wallDistance, bottom, "wall")) {
			return true;
		}
		if (gameLogic.getLogic().checkCollider(wallDistance, top, "wall")) {
			return true;
		}
		return false;
	}
	
	void updateWith (bool goingLeft) {
		if (goingLeft) {
			if (!leftWall() || jumped) {
				AddForce(new Vector2(-xForce, 0));
			}
		}
		else {
			if (!rightWall() || jumped) {
				AddForce(new Vector2(xForce, 0));
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "spikes" && gameLogic.getLogic().gameState !=gameLogic.OVER) {
			explode();
			gameLogic.getLogic().gameOver();
		}
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if (col.collider.gameObject.tag == "wall") {
			wall colWall = col.collider.gameObject.GetComponent<wall>();
			if (colWall.isLeft && goingLeft) {
				fixLeft();
			}
			if (!colWall.isLeft && !goingLeft) {
				fixRight();
			}
		}
	}
	
	/// <summary>
	/// Stopping xspeed and clearing jumped here is what lets inGameUpdate accept the next jump.
	/// </summary>
	void fixLeft () {
		xspeed = 0;
		jumped = false;
		transform.localPosition = new Vector3(-maxDistance, 0);
	}
	
	void fixRight () {
		xspeed = 0;
		jumped = false;
		transform.localPosition = new Vector3(maxDistance, 0);
	}
	
	void explode () {
		if (gameLogic.getLogic().gameState != gameLogic.OVER) {
			graphics.explode();
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Gives 0 resting on the left wall and -90 on the right; during a jump it eases toward the
	/// target wall's angle by xspeed over maxVel, capped at 1. Example: going left at xspeed -6
	/// with maxVel 12 gives -45.
	/// </summary>
	public float getAngle () {
		if (!jumped) {
			if (goingLeft) {
				return 0;
			}
			return -90;
		}
		if (goingLeft) {
			float scale = -xspeed / maxVel;
			if (-xspeed > maxVel) 
				scale = 1;
			return -90 + scale * 90;
		}
		else {
			float scale = xspeed / maxVel;
			if (xspeed > maxVel)
				scale = 1;
			return scale * -90;
		}
	}

	float rotationMap (float state) {
		return 1 - Mathf.Cos(state * Mathf.PI / 2);
	}
}
