/*
 * Builds each level's objects in code for Engine.Load, which calls Build through levelBuilder
 * after clearing the last scene. Every scene gets a camera with its effects and camera script, a
 * music object with two sources, and a sliding message text. The menu adds buttons, the shop
 * switcher, score texts, the title and iosListener; the game adds the player, walls, spikes, score
 * texts, the exit button and the start hint. Fields set after AddComponent are in place for Start,
 * which the next frame runs, but not for Awake or OnEnable, which run at once.
 */
using UnityEngine;

/// <summary>
/// Builds the game's two scenes in code, in place of the engine's scene files; the art is blank.
/// </summary>
public static class Scenes {
	public static void Build(int level) {
		GameObject main = make("Main Camera", "MainCamera", 0, 0);
		main.transform.position = new Vector3(0, 0, -10);
		Camera cam = main.AddComponent<Camera>();
		cam.orthographicSize = 5;
		main.AddComponent<Effects>();
		main.AddComponent<camera>().isMenu = level == gameLogic.MENU;
		if (level == gameLogic.MENU) {
			buildMenu();
		}
		else {
			// Half the visible width, 0.5625 × 5 = 2.8125 with the stub's 540 × 960 screen, less
			// gameLogic.wallOffset.
			buildGame(cam.aspect * cam.orthographicSize - gameLogic.wallOffset);
		}
		GameObject music = new GameObject("music");
		// The sources keep their order: GetComponents gives nexus first and menu loop second,
		// which the tests read as music[0] and music[1].
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "nexus" };
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "menu loop" };
		music.AddComponent<Effects>();
		music.AddComponent<listener>().stateIsGameLoop = level == gameLogic.GAME;
		GameObject message = text("message", -5, 3.5f);
		message.AddComponent<Effects>();
		message_text slide = message.AddComponent<message_text>();
		slide.beginPosition = new Vector3(-5, 3.5f, 0);
		slide.position = new Vector3(0, 3.5f, 0);
		slide.endPosition = new Vector3(5, 3.5f, 0);
	}

	private static void buildMenu() {
		// A world point maps to the screen as pixel x = 270 + x × 96 and pixel y = 480 + y × 96,
		// so the shop button at (-1.5, -3) is clicked at (126, 192).
		GameObject[] mainItems = {
			button("play_button", 0, 0), button("play_normal_button", 0, -1.5f),
			button("shop_button", -1.5f, -3), button("audio_button", -0.5f, -3),
			button("fb_button", 0.5f, -3), button("tw_button", 1.5f, -3)
		};
		GameObject back = button("back_button", 0, -4.5f);
		// Starts transparent, so the back button shows only once shop_menu fades it in.
		back.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		shop_menu shop = make("shop", "shop_menu", 0, 0).AddComponent<shop_menu>();
		shop.mainItems = mainItems;
		shop.shopItems = new GameObject[] { back };
		text("highscore", 0, 2).AddComponent<highscore>();
		text("best level", 0, 1.5f).AddComponent<highscore>().floors = true;
		GameObject title = make("title", "Untagged", 0, 3);
		title.AddComponent<Effects>();
		moveAfterLoad move = title.AddComponent<moveAfterLoad>();
		move.endPos = new Vector3(0, 6, 0);
		move.duration = 0.5f;
		new GameObject("iosListener").AddComponent<iosListener>();
	}

	private static void buildGame(float wallDistance) {
		GameObject player = make("player", "Player", 0, 0);
		player.AddComponent<BoxCollider2D>().size = new Vector2(gameLogic.playerWidth, gameLogic.playerWidth);
		GameObject graphics = make("player graphics", "Untagged", 0, 0);
		graphics.transform.parent = player.transform;
		graphics.AddComponent<SpriteRenderer>().color = gameLogic.playerColor;
		graphics.AddComponent<Effects>();
		graphics.AddComponent<PlayerGraphics>();
		player.AddComponent<m_Player>();
		foreach (bool isLeft in new bool[] { true, false }) {
			GameObject side = make(isLeft ? "left wall" : "right wall", "wall", isLeft ? -wallDistance : wallDistance, 0);
			// A height of 20 covers the 10 units that an orthographic size of 5 shows.
			side.AddComponent<BoxCollider2D>().size = new Vector2(gameLogic.wallWidth, 20);
			side.AddComponent<wall>().isLeft = isLeft;
		}
		// Where the player rests on the right wall, clear of the wall's own line.
		BoxCollider2D spikes = make("spikes", "spikes", wallDistance - 0.5f, 0).AddComponent<BoxCollider2D>();
		spikes.size = new Vector2(0.3f, 0.64f);
		// As a trigger, an overlap sends OnTriggerEnter2D rather than OnCollisionEnter2D.
		spikes.isTrigger = true;
		text("score", 0, 2.5f).AddComponent<m_score>();
		text("level", 0, 2).AddComponent<m_score>().floor = true;
		button("exit_button", 0, 4);
		GameObject hint = make("start hint", "Untagged", 0, -2);
		hint.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		hint.AddComponent<Effects>();
		hint.AddComponent<hide_after_start>();
	}

	private static GameObject make(string name, string tag, float x, float y) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	private static GameObject text(string name, float x, float y) {
		GameObject o = make(name, "Untagged", x, y);
		o.AddComponent<TextMesh>();
		return o;
	}

	private static GameObject button(string tag, float x, float y) {
		GameObject o = make(tag, tag, x, y);
		o.AddComponent<SpriteRenderer>();
		// A 3D box, so Physics.Raycast can pick the button while the 2D collision pass ignores it.
		o.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
		o.AddComponent<button_effects>();
		o.AddComponent<Effects>();
		o.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
		return o;
	}
}
