/*
 * Plays the game through the stub engine: each test loads a scene with Engine.Load, advances 1/60
 * s frames with Wait and Click, and checks named objects, the logic's fields and PlayerPrefs.
 * gameLogic.getLogic returns one instance for every test and the stubs keep static lists, so the
 * constructor resets shared state before each test. Screen pixels map to world points as x =
 * (pixel − 270) / 96 and y = (pixel − 480) / 96.
 */
using System.IO;
using System.Web;
using UnityEngine;
using Xunit;

// The game and the engine's stand-in keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	private gameLogic logic = gameLogic.getLogic();

	public GameTests() {
		Engine.levelBuilder = Scenes.Build;
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.SetMouse(new Vector3(0, 0, 0), false);
		gameLogic.controlType = gameLogic.TAP;
		logic.highscore = logic.settingPreset = 0;
		logic.mute = false;
	}

	private static void Wait(float seconds) {
		// Runs seconds × 60 frames, rounded: 0.1 s gives i < 5.5, which is six frames, and 1/60 s
		// gives one; the 0.5 keeps float error from adding a frame.
		for (int i = 0; i < seconds * 60 - 0.5f; i++) {
			Engine.Frame(1f / 60);
		}
	}

	private static void Click(float x, float y) {
		// Down in one frame and up in the next, so both edges reach the game's input checks.
		Input.SetMouse(new Vector3(x, y, 0), true);
		Wait(1f / 60);
		Input.SetMouse(new Vector3(x, y, 0), false);
		Wait(1f / 60);
	}

	[Fact]
	public void MenuShowsTheStoredHighscoreAndBestLevel() {
		logic.highscore = 42;
		logic.minLevel = 9;
		logic.saveHighscore();
		// Zeroed before loading, so the 42 on the menu can only come from what saveHighscore
		// stored.
		logic.highscore = 0;
		Engine.Load(gameLogic.MENU);
		Wait(0.1f);
		Assert.Equal("42", GameObject.Find("highscore").GetComponent<TextMesh>().text);
		Assert.Equal("9", GameObject.Find("best level").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void PlayLoadsTheGameWithThePresetThenStartsAndHidesTheHint() {
		Engine.Load(gameLogic.MENU);
		Wait(0.1f);
		logic.settingPreset = 1;
		// (270, 480) is world (0, 0), the play button; the 0.6 s wait then outlasts the camera's
		// 0.5 s load delay.
		Click(270, 480);
		Wait(0.6f);
		Assert.NotNull(GameObject.Find("player"));
		Assert.Equal(gameLogic.BEFORE_START, logic.gameState);
		Assert.Equal(-9.5f, logic.gameSpeed);
		Assert.True(GameObject.Find("start hint").GetComponent<SpriteRenderer>().color.a > 0);
		Wait(1);
		Assert.Equal(gameLogic.STARTED, logic.gameState);
		Assert.Equal(0, GameObject.Find("start hint").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void TapTakesThePlayerAcrossAndTheWallItMeetsStopsIt() {
		Engine.Load(gameLogic.GAME);
		// Destroy only queues, so the spikes go at the end of the next frame, before the player
		// can reach them.
		Object.Destroy(GameObject.FindGameObjectWithTag("spikes"));
		Wait(0.1f);
		Transform player = GameObject.Find("player").transform;
		float left = player.position.x;
		Assert.True(left < 0);
		Click(100, 100);
		Wait(1);
		// The walls stand at equal distances on either side of 0, so one tap carries the player to
		// the mirror of its start.
		Assert.Equal(-left, player.position.x, 0.001);
		Click(100, 100);
		Wait(0.1f);
		// Putting the left wall on the player mid-flight makes their boxes overlap, so the next
		// frame's collide sends OnCollisionEnter2D to both.
		GameObject.Find("left wall").transform.position = player.position;
		Wait(1f / 60);
		Assert.Equal(left, player.position.x, 0.001);
		Assert.False(player.GetComponent<m_Player>().jumped);
	}

	[Fact]
	public void HoldSendsThePlayerRightAndReleaseBringsItBack() {
		gameLogic.controlType = gameLogic.HOLD;
		Engine.Load(gameLogic.GAME);
		Object.Destroy(GameObject.FindGameObjectWithTag("spikes"));
		Wait(0.1f);
		Transform player = GameObject.Find("player").transform;
		Input.SetMouse(new Vector3(100, 100, 0), true);
		Wait(1);
		Assert.True(player.position.x > 1);
		Input.SetMouse(new Vector3(100, 100, 0), false);
		Wait(1);
		Assert.True(player.position.x < -1);
	}

	[Fact]
	public void SpikesEndTheRun() {
		Engine.Load(gameLogic.GAME);
		Wait(0.1f);
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		logic.highscore = 7;
		Click(100, 100);
		for (int i = 0; i < 120 && logic.gameState != gameLogic.OVER; i++) {
			Wait(1f / 60);
		}
		// One frame in, the shake has moved the camera; its three 0.05 s moves end well inside the
		// next 0.5 s.
		Wait(1f / 60);
		Assert.NotEqual(start, cam.position);
		Wait(0.5f);
		Assert.Equal(start, cam.position);
		Assert.Null(GameObject.Find("player"));
		// The graphics outlive the destroyed player and are partway through their 1 s fade.
		Assert.InRange(GameObject.Find("player graphics").GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
		Assert.Equal(gameLogic.OVER, logic.gameState);
		Assert.Equal(0, logic.gameSpeed);
		logic.highscore = 0;
		logic.loadHighscore();
		Assert.Equal(7, logic.highscore);
	}

	[Fact]
	public void ExitAfterGameOverLoadsTheMenu() {
		Engine.Load(gameLogic.GAME);
		Wait(0.1f);
		logic.gameOver();
		// (270, 864) is world (0, 4), the exit button.
		Click(270, 864);
		Wait(0.6f);
		Assert.True(logic.onMenu);
		Assert.NotNull(GameObject.Find("play_button"));
	}

	[Fact]
	public void ShopAndBackSwapTheMenuButtons() {
		Engine.Load(gameLogic.MENU);
		Wait(0.1f);
		// (126, 192) is the shop button at (-1.5, -3); 0.5 s outlasts the 0.3 s fade.
		Click(126, 192);
		Wait(0.5f);
		Assert.Equal(0, GameObject.Find("play_button").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(1, GameObject.Find("back_button").GetComponent<SpriteRenderer>().color.a);
		Click(270, 48);
		Wait(0.5f);
		Assert.Equal(1, GameObject.Find("play_button").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0, GameObject.Find("back_button").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void AudioButtonMutesAndUnmutes() {
		Engine.Load(gameLogic.MENU);
		Wait(0.1f);
		// (222, 192) is the audio button at (-0.5, -3); Click's second frame is enough for the
		// change.
		Click(222, 192);
		Assert.True(AudioListener.pause);
		Click(222, 192);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void ShareButtonsOpenTheirAddressesWithTheSocialMessageAndLink() {
		Engine.Load(gameLogic.MENU);
		Wait(0.1f);
		TextWriter before = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		// Twitter at (414, 192) first, then Facebook at (318, 192), so the lines come in that
		// order.
		Click(414, 192);
		Click(318, 192);
		System.Console.SetOut(before);
		string[] lines = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(2, lines.Length);
		System.Uri tw = new System.Uri(lines[0].Substring("open ".Length).Trim());
		System.Uri fb = new System.Uri(lines[1].Substring("open ".Length).Trim());
		Assert.Contains("twitter", tw.Host);
		Assert.Contains("facebook", fb.Host);
		var twQuery = HttpUtility.ParseQueryString(tw.Query);
		var fbQuery = HttpUtility.ParseQueryString(fb.Query);
		Assert.Matches("\\s", twQuery["text"]);
		// The message has spaces once decoded but none in the raw link, so it was escaped.
		Assert.DoesNotMatch("\\s", tw.OriginalString);
		Assert.Equal(twQuery["text"], fbQuery["description"]);
		Assert.StartsWith("http", twQuery["url"]);
		Assert.Equal(twQuery["url"], fbQuery["link"]);
	}

	[Fact]
	public void NativeMessageSlidesTheTextInAndOut() {
		Engine.Load(gameLogic.MENU);
		Wait(0.1f);
		GameObject.Find("iosListener").SendMessage("showMessage", "hello");
		Wait(1.5f);
		Transform message = GameObject.Find("message").transform;
		Assert.Equal("hello", message.GetComponent<TextMesh>().text);
		Assert.InRange(message.position.x, -0.2f, 0.2f);
		Wait(3);
		Assert.Equal(GameObject.Find("message").GetComponent<message_text>().endPosition, message.position);
	}

	[Fact]
	public void MusicCrossfadesBetweenMenuAndGame() {
		Engine.Load(gameLogic.MENU);
		Wait(3.5f);
		AudioSource[] music = GameObject.Find("music").GetComponents<AudioSource>();
		Assert.False(music[0].isPlaying);
		Assert.True(music[1].isPlaying);
		Assert.Equal(0.3f, music[1].volume);
		Click(270, 480);
		Wait(3);
		music = GameObject.Find("music").GetComponents<AudioSource>();
		Assert.True(music[0].isPlaying);
		Assert.Equal(1, music[0].volume);
		Assert.False(music[1].isPlaying);
	}

	[Fact]
	public void ScoreAndLevelShowAndKeepTheirBest() {
		Engine.Load(gameLogic.GAME);
		Wait(0.1f);
		logic.highscore = 5;
		logic.addScore();
		logic.addScore();
		logic.triggerNextLevel(17);
		logic.triggerNextLevel(18);
		Wait(0.1f);
		Assert.Equal("2", GameObject.Find("score").GetComponent<TextMesh>().text);
		Assert.Equal("18", GameObject.Find("level").GetComponent<TextMesh>().text);
		// minLevel keeps the lower of the two levels while the shown level is the last; a score of
		// 2 leaves the highscore at 5, and reaching 6 raises it.
		Assert.Equal(17, logic.minLevel);
		Assert.Equal(5, logic.highscore);
		for (int i = 0; i < 4; i++) {
			logic.addScore();
		}
		Assert.Equal(6, logic.highscore);
	}

	[Fact]
	public void StoredHighscoreReadsBackOnlyWhenItsHashMatches() {
		logic.loadHighscore();
		Assert.Equal(0, logic.highscore);
		logic.highscore = 30;
		logic.saveHighscore();
		logic.highscore = 0;
		logic.loadHighscore();
		Assert.Equal(30, logic.highscore);
		// Changing the stored score without its hash makes loading give 0.
		PlayerPrefs.SetInt("highscore", 31);
		logic.highscore = 0;
		logic.loadHighscore();
		Assert.Equal(0, logic.highscore);
	}

	[Fact]
	public void WhiteBlackAndContinuePresets() {
		logic.settingPreset = 1;
		logic.gameLoad();
		Assert.Equal((-9.5f, 85, 13, 2), (logic.gameSpeed, logic.score, logic.level, logic.multiplier));
		logic.settingPreset = 2;
		logic.gameLoad();
		Assert.Equal((-15f, 255, 7, 3), (logic.gameSpeed, logic.score, logic.level, logic.multiplier));
		logic.lastSpeed = -11;
		logic.settingPreset = 6;
		logic.gameLoad();
		Assert.Equal((-11f, 2, 3, 255), (logic.gameSpeed, logic.settingPreset, logic.cnt_state, logic.score));
	}

	[Fact]
	public void ColorBySpeedMatchesBlendsAndClamps() {
		Color[] keys = gameLogic.keySpeedColors;
		// -7 gives keys[1] exactly and -8 the midpoint of keys[1] and keys[2]; -30 and -2 clamp to
		// the last and first key.
		Assert.Equal(keys[1], gameLogic.colorBySpeed(-7));
		Color half = gameLogic.colorBySpeed(-8);
		Assert.Equal((keys[1].r + keys[2].r) / 2, half.r, 0.001);
		Assert.Equal((keys[1].b + keys[2].b) / 2, half.b, 0.001);
		Assert.Equal(keys[7], gameLogic.colorBySpeed(-30));
		Assert.Equal(keys[0], gameLogic.colorBySpeed(-2));
	}

	[Fact]
	public void ButtonsDoNothingWhenHiddenReleasedWithoutPressOrDuringARunOrLoad() {
		Engine.Load(gameLogic.MENU);
		Wait(0.1f);
		GameObject.Find("play_button").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.07f);
		Click(270, 480);
		Input.SetMouse(new Vector3(270, 336, 0), false);
		Wait(1f / 60);
		// Pressed away from every button, then released over play_normal: a release without a
		// press there must not act.
		Input.SetMouse(new Vector3(10, 10, 0), true);
		Wait(1f / 60);
		Input.SetMouse(new Vector3(270, 336, 0), false);
		Wait(0.6f);
		Assert.True(logic.onMenu);
		Click(270, 336);
		// Clicked while the level that play_normal asked for is loading, so the shop fade must not
		// begin.
		Click(126, 192);
		Wait(0.2f);
		Assert.Equal(1, GameObject.Find("shop_button").GetComponent<SpriteRenderer>().color.a);
		Wait(1);
		Object.Destroy(GameObject.FindGameObjectWithTag("spikes"));
		Click(270, 864);
		Wait(0.6f);
		Assert.Equal(gameLogic.STARTED, logic.gameState);
		Assert.False(logic.onMenu);
	}

	[Fact]
	public void TapHoldWindowLastsOneOverTheSpeed() {
		Engine.Load(gameLogic.GAME);
		Wait(0.1f);
		Input.SetMouse(new Vector3(10, 10, 0), true);
		Wait(0.1f);
		// 0.1 s of holding is within the window and 0.2 s is past it; at speed 0 there is no
		// window.
		Assert.True(logic.tap());
		Wait(0.1f);
		Assert.False(logic.tap());
		logic.gameSpeed = 0;
		Assert.False(logic.tap());
	}

	[Fact]
	public void TouchesDriveTheButtonsOnAPhone() {
		// On Android the logic reads touches, so the touch on the audio button mutes.
		Application.platform = RuntimePlatform.Android;
		Engine.Load(gameLogic.MENU);
		Wait(0.1f);
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(222, 192) });
		Wait(1f / 60);
		Assert.Equal(1, logic.touchCount());
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(222, 192) });
		Wait(1f / 60);
		Assert.Equal(0, logic.touchCount());
		Input.SetTouches();
		Assert.True(logic.mute);
	}

	[Fact]
	public void EffectsQueueRunsInOrderWithItsCurveAndStopsOnClear() {
		Engine.Load(gameLogic.MENU);
		// Each curve at t = 0.25: straight 0.25, ease in 0.0761, ease out 0.3827 and ease in-out
		// 0.1464.
		float[] expected = { 0.25f, 1 - Mathf.Cos(Mathf.PI / 8), Mathf.Sin(Mathf.PI / 8), (1 - Mathf.Cos(Mathf.PI / 4)) / 2 };
		Transform[] movers = new Transform[4];
		for (int curve = 0; curve < 4; curve++) {
			GameObject o = new GameObject("mover");
			movers[curve] = o.transform;
			o.AddComponent<Effects>().StartEffect("move")
				.add(new MoveEffect(o, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1), curve)
				.add(new MoveEffect(o, new Vector3(1, 0, 0), new Vector3(1, 1, 0), 1));
		}
		Wait(0.25f);
		for (int curve = 0; curve < 4; curve++) {
			Assert.Equal(expected[curve], movers[curve].position.x, 0.001);
		}
		Wait(0.75f);
		// The first step ends after 60 frames; the tolerance covers float sums of the frame time.
		Assert.Equal(1, movers[0].position.x, 0.02);
		Assert.Equal(0, movers[0].position.y, 0.02);
		Wait(0.5f);
		// Halfway through the second step, clearing leaves mover 0 where it is, while mover 1 goes
		// on to y 0.75 by 0.25 s later.
		movers[0].GetComponent<Effects>().Clear("move");
		float stopped = movers[0].position.y;
		Wait(0.25f);
		Assert.Equal(stopped, movers[0].position.y);
		Assert.Equal(0.75f, movers[1].position.y, 0.02);
	}
}
