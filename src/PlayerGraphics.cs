using UnityEngine;

public class PlayerGraphics : MonoBehaviour {
	private const float fadeDuration = 1f;

	/// <summary>
	/// Detaches from the player, so that it outlives the player's Destroy, and fades out.
	/// </summary>
	public void explode () {
		transform.parent = null;
		Color color = GetComponent<SpriteRenderer>().color;
		GetComponent<Effects>().StartEffect("explode")
			.add(new FadeEffect(gameObject, color, new Color(color.r, color.g, color.b, 0), fadeDuration));
	}
}
