/*
 * Switches the menu between its main buttons and its shop buttons by fading one group from opaque
 * white to clear, and the other back, over 0.3 s.
 */
using UnityEngine;

public class shop_menu : MonoBehaviour {
	private const float fadeDuration = 0.3f;

	public GameObject[] mainItems;
	public GameObject[] shopItems;

	private Color visibleColor = new Color(1, 1, 1, 1);
	private Color invisibleColor = new Color(1, 1, 1, 0);

	public void shopMenu () {
		fade(mainItems, visibleColor, invisibleColor);
		fade(shopItems, invisibleColor, visibleColor);
	}

	public void mainMenu () {
		fade(shopItems, visibleColor, invisibleColor);
		fade(mainItems, invisibleColor, visibleColor);
	}

	// A button faded out (alpha 0.07 or less) no longer presses: gameLogic checks that.
	private void fade (GameObject[] items, Color from, Color to) {
		foreach (GameObject item in items) {
			Effects effects = item.GetComponent<Effects>();
			// Clearing first drops a fade still running, so the new one starts now instead of
			// waiting behind it.
			effects.Clear("fade");
			effects.StartEffect("fade")
				.add(new FadeEffect(item, from, to, fadeDuration));
		}
	}
}
