/*
 * Holds the single shared game state that scene components reach through getLogic: score, level,
 * speed, game and loading state, settings, input helpers and events. It is not a MonoBehaviour, so
 * its Start and Update run only when other code calls them. Start sets up the menu or a game, and
 * Update moves BEFORE_START to STARTED after half a second, raises the present event once per load
 * and turns button releases into actions by collider tag. Saved values go to PlayerPrefs with a
 * hash check, and scene changes go out through onLoadingEvent.
 */
using UnityEngine;

public class gameLogic{
	
	public event Function onLoadingEvent;
	/// <summary>
	/// Update raises this while loadingState is LOADED, then sets LOADED_PRESENTED, so it fires
	/// only once until Start resets the state.
	/// </summary>
	public event Action onPresentEvent;
	public event Message onMessageEvent;
	
	public delegate void Action();
	public delegate void Function(int level);
	public delegate void Message(string text,float pause);
	
	public const int MENU = 0;
	public const int GAME = 1;
	public const int HOLD = 0;
	public const int TAP = 1;

	public int cnt_state;

	/// <summary>
	/// Created when the class is first used; with the constructor private, getLogic is the only
	/// access, and this static field keeps all state across scene loads.
	/// </summary>
	private static gameLogic logic = new gameLogic();

	/// <summary>
	/// Paired by index with keySpeeds: colorBySpeed blends entry i toward entry i+1, so both arrays
	/// must keep the same length.
	/// </summary>
	public static Color[] keySpeedColors = new Color[] {
		new Color(0.8f, 1f, 0f),
		new Color(1f, 1f, 0f),
		new Color(0.9f, 0.9f, 0.9f),
		new Color(1f, 1f, 1f),
		new Color(1f, 0f, 0f),
		new Color(0f, 0f, 0f),
		new Color(0f, 0f, 0f),
		new Color(0.8f, 1f, 1f)
	};

	public static Color playerColor = new Color(1f, 0.6f, 0f);

	public static float[] keySpeeds = new float[] { 6f, 7f, 9f, 9.5f, 13f, 15f, 17f, 18f };

	public static int controlType = TAP;

	public bool firstPresenting;

	private const string TwAddress = "http://twitter.com/intent/tweet";

	private const string FbAppId = "YOUR_FB_APP_ID";

	private const string FbShareUrl = "http://www.facebook.com/dialog/feed";

	public const string VUNGLE_ANDROID = "TO CONFIGURE";

	public const string VUNGLE_IOS = "TO CONFIGURE";

	private static string smessage;

	private static string simageLink;

	private static string slink;

	private static string sastring;

	public int loadingState;
	
	public const int LOADED = 0;
	public const int LOADED_PRESENTED = 1;
	public const int LOADING = 2;

	public const int PERMITED_BY_RATE = 0;
	public const int PERMITED_BY_AD = 1;
	public const int PERMITED = 2;
	
	public string ID_BTICKET = "net.vallanor.black_ticket";

	public string ID_WTICKET = "net.vallanor.white_ticket";

	public string ID_NO_ADS = "net.vallanor.light_no_ads";

	public int gameState = OVER;

	public const int BEFORE_START = 0;

	public const int STARTED = 1;

	public const int OVER = 2;

	/// <summary>
	/// Negative while playing (the presets use -6, -9.5 and -15) and 0 on the menu or after game
	/// over; readers negate it.
	/// </summary>
	public float gameSpeed;
	
	/// <summary>
	/// Copied from gameSpeed on each STARTED frame by checkUIinput, so settingContinue resumes at
	/// the last run's speed.
	/// </summary>
	public float lastSpeed = -6f;

	public static float wallDistance;

	public int score;

	public int highscore;

	public int multiplier = 1;
	
	public int settingPreset;
	
	/// <summary>
	/// Lowest level reached: triggerNextLevel only lowers it, and it is saved under the level key
	/// with a default of 20.
	/// </summary>
	public int minLevel;
	
	public int level;
	public bool levelChanged;

	private bool loadedForFirstTime;

	public const float minSpeed = 6f;
	
	public const float maxSpeed = 14f;
	
	public const float wallOffset = 0.21f;
	
	public const float DefaultWallDistance = 2.6f;

	public const float wallWidth = 0.64f;
	
	public const float playerWidth = 0.64f;

	public bool onMenu;

	public const float activeButtonAlpha = 0.07f;

	public bool mute;
	
	public int hasrated;
	
	private static bool _isReadyToPresent() {
		return true;
	}
	
	private static void _present() {
	}
	
	private static void _InitLeaderboard() {
	}
	
	private static void _ReportScore(int score) {
	}
	
	private static int _GetScore() {
		return 0;
	}
	
	private static void _ShowLeaderboard() {
		if (!Social.localUser.authenticated) {
			_StartAuth();
		}
		else {
			Social.ShowLeaderboardUI();
		}
	}

	private static void _StartAuth() {
		Social.localUser.Authenticate((bool success) => {});
	}
	
	private static bool _IsGCEnabled() {
		return Social.localUser.authenticated;
	}

	public static void _startIAdView(){
	}
	
	private static void _stopIAd(){
	}
	
	private static void _hideIAd(){
	}
	
	private static void _showIAd(){
	}

	public static void TwitShare(){
		Application.OpenURL(TwAddress + "?text=" + WWW.EscapeURL(smessage) + "&url=" + WWW.EscapeURL(slink) + "&lang=" + WWW.EscapeURL("en"));
	}
	
	public static void FbShare(){
		Application.OpenURL(FbShareUrl + "?app_id=" + FbAppId + "&link=" + WWW.EscapeURL(slink) + "&picture=" + WWW.EscapeURL(simageLink) + "&caption=" + WWW.EscapeURL("Light Up") + "&description=" + WWW.EscapeURL(smessage));
	}

	private static void _initWithMessage(string message, string imageName, string link, string astring) {
		smessage = message;
		simageLink = "http://www.vallanor.net/src/slideLightUp.png";
		slink = link;
		sastring = astring;
	}

	private static void _fillWithMessage(string message, string imageName, string link, string astring) {
		smessage = message;
		slink = link;
		sastring = astring;
	}
	
	private void _showShare() {
	}

	private static void _releaseShare() {
	}

	private static void _openUrl(string url) {
		Application.OpenURL(url);
	}

	private gameLogic() {
		mute = false;
		firstPresenting = true;
		settingPreset = 0;
	}

	public static gameLogic getLogic(){
		return logic;
	}

	public void initSocial(){
		_StartAuth();
		_InitLeaderboard();
		_initWithMessage("Try this now:\n LightUp #LightUp \n", "slideLightUp.png", "http://www.vallanor.net/games/LightUp/", string.Empty);
	}
	
	int hashFactor = -1 * 1111 - 321;
	string hashSalt;
	
	/// <summary>
	/// Multiplies by hashFactor and adds each character in turn, wrapping on overflow in the
	/// default unchecked context; for "ab" with factor f the result is 97f + 98.
	/// </summary>
	int hashString(string str) {
		int hash = 0;
		for (int i = 0; i < str.Length; ++i) {
			hash = hash * hashFactor + str[i];
		}
		return hash;
	} 
	
	/// <summary>
	/// The hash is stored under the key prefixed with # and covers key, value and hashSalt, so
	/// changing the stored value alone makes getSecureInt reject it.
	/// </summary>
	void setSecureInt(string key, int value) {
		PlayerPrefs.SetInt("#" + key, hashString(key + value + hashSalt));
		PlayerPrefs.SetInt(key, value);
	}
	
	void setLock(int factor, string salt) {
		hashFactor = factor;
		hashSalt = salt;
	}
	
	/// <summary>
	/// A mismatched hash yields defaultValue; an unwritten key also yields it, since value then
	/// equals the default. Example: level saved as 15, then edited to 10 without its hash, reads
	/// back as 20.
	/// </summary>
	int getSecureInt(string key, int defaultValue) {
		int storedHash = PlayerPrefs.GetInt("#" + key, 0);
		int value = PlayerPrefs.GetInt(key, defaultValue);
		if (hashString(key + value + hashSalt) != storedHash) {
			return defaultValue;
		}
		return value;
	}

	/// <summary>
	/// setLock must come before the reads so the hashes use the same factor and salt as
	/// saveHighscore; Max keeps a score reached this session from being lowered by an older save.
	/// </summary>
	public void loadHighscore(){
		int whiteTicket = 0;
		int blackTicket = 0;
		hasrated = PlayerPrefs.GetInt("Rated", 0);
		setLock(1000003, "csadvadero");
		highscore = Mathf.Max(highscore, getSecureInt("highscore", 0));
		whiteTicket = getSecureInt("whiteTicket", 0);
		blackTicket = getSecureInt("blackTicket", 0);
		whiteTicket = 0;
		blackTicket = 0;
		setSecureInt("whiteTicket", whiteTicket);
		setSecureInt("blackTicket", blackTicket);
		minLevel = getSecureInt("level", 20);
	}
	

	/// <summary>
	/// Uses the same lock as loadHighscore so the hashes verify on the next load; the score is
	/// reported only on mobile with an authenticated local user.
	/// </summary>
	public void saveHighscore() {
		int whiteTicket = 0;
		int blackTicket = 0;
		setLock(1000003, "csadvadero");
		setSecureInt("highscore", highscore);
		setSecureInt("whiteTicket", whiteTicket);
		setSecureInt("blackTicket", blackTicket);
		setSecureInt("level", minLevel);
		PlayerPrefs.SetInt("Rated", hasrated);
		if (isOnMobile() && _IsGCEnabled()) {
			_ReportScore(highscore);
		}
	}
	
	private double nextCheckAuth = 5;

	public void checkAuth() {
		if (isOnMobile() && _isReadyToPresent()) {
			_present();
		}
	}
	
	public void menuLoad () {
		loadHighscore();
		gameSpeed = 0;
		gameState = OVER;
		checkAuth();
	}
	
	private void newCntState() {
		cnt_state = 0;
	}
	
	/// <summary>
	/// The presets differ only in starting speed, score, level and multiplier, the amount each
	/// addScore adds.
	/// </summary>
	private void settingNormal() {
		gameSpeed = -6;
		gameState = BEFORE_START;
		score = 0;
		level = 19;
		multiplier = 1;
		newCntState();
	}
	
	private void settingWhite() {
		gameSpeed = -9.5f;
		gameState = BEFORE_START;
		score = 85;
		level = 13;
		multiplier = 2;
		newCntState();
	}
	
	private void settingBlack() {
		gameSpeed = -15;
		gameState = BEFORE_START;
		score = 255;
		level = 7;
		multiplier = 3;
		newCntState();
	}
	
	/// <summary>
	/// Reached for any preset other than 0, 1 or 2; subtracting 4 turns, for example, 5 into 1, so
	/// the next gameLoad uses settingWhite. Score, level and multiplier stay as the last run left
	/// them.
	/// </summary>
	private void settingContinue() {
		settingPreset = settingPreset - 4;
		gameSpeed = lastSpeed;
		gameState = BEFORE_START;
		cnt_state = 3;
	}

	public void gameLoad() {
		loadHighscore();
		switch (settingPreset) {
		case 0:
			settingNormal();
			break;
		case 1:
			settingWhite();
			break;
		case 2:
			settingBlack();
			break;
		default:
			settingContinue();
			break;
		}
		firstPresenting = false;
	}

	/// <summary>
	/// initSocial runs only on the first Start; startTime begins the half-second delay before
	/// STARTED. Example: aspect 0.5625 and orthographic size 5 give wallDistance 2.8125 - 0.21 =
	/// 2.6025.
	/// </summary>
	public void Start () {
		if (!loadedForFirstTime)
			initSocial();
		loadedForFirstTime = true;
		levelChanged = false;
		startTime = Time.time;
		wallDistance = Camera.main.aspect * Camera.main.orthographicSize - wallOffset; 
		loadingState = LOADED;
		onMenu = Camera.main.GetComponent<camera>().isMenu;
		if (!onMenu) {
			gameLoad();
		}
		else {
			menuLoad();
		}
	}

	public bool isOnMobile () {
		return (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android);
	}

	/// <summary>
	/// Off mobile this counts held mouse buttons 0 and 1, giving 0 to 2; on mobile it counts
	/// touches not yet Ended.
	/// </summary>
	public int touchCount () {
		if (!isOnMobile())
			return (Input.GetMouseButton(0) ? 1 : 0) + (Input.GetMouseButton(1) ? 1 : 0);

		int count = 0;
		for (int i = 0; i < Input.touchCount; i++)
			if (Input.GetTouch(i).phase != TouchPhase.Ended)
				++count;
		return count;
	}

	public bool touchUp(){
		if (!isOnMobile())
			return Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1);
		
		return (Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Ended);
	}
	
	public bool touchDown() {
		if (!isOnMobile())
			return Input.GetMouseButtonDown(0)|| Input.GetMouseButtonDown(1);
		
		return (Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Began);
	
	}
	
	private double startTime;
	
	private double downTime;
	
	/// <summary>
	/// True on a new press, or while held within -1/gameSpeed seconds of it: about 0.17 s at
	/// gameSpeed -6. At gameSpeed 0 the bound is negative infinity, so only a fresh press counts.
	/// </summary>
	public bool tap(){
		if (touchDown() || (touchCount() != 0 && Time.time - downTime < -1.0f / gameSpeed)) {
			return true;
		}
		return false;
	}

	public Vector3 touch (int i) {
		if (!isOnMobile())
			return Input.mousePosition;
		return Input.GetTouch(i).position;
	}

	private bool areButtonsEnable () {
		if (gameState == STARTED || loadingState == LOADING) {
			return false;
		}
		return true;
	}
	
	public void Update (){
		if (onMenu && Time.time > nextCheckAuth) {
			nextCheckAuth = Time.time + 5;
			checkAuth();
		}
		if (loadingState == LOADED && onPresentEvent != null) {
			onPresentEvent();
			loadingState = LOADED_PRESENTED;
		}
		if (Time.time - startTime > 0.5 && gameState == BEFORE_START) {
			gameState = STARTED;
		}
		coolDown();

		checkUIinput();
	}

	/// <summary>
	/// Both branches raycast in 3D from the first touch or the mouse, so buttons need 3D colliders
	/// carrying button_effects.
	/// </summary>
	private void checkUIinput () {
		if (gameState == STARTED) {
			lastSpeed = gameSpeed;
		}
		if (touchUp()) {
			Ray ray = Camera.main.ScreenPointToRay(touch(0));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				button_effects button = hit.collider.GetComponent<button_effects>();
		
				// The Up flag stops a second release; the release and its sound happen even when
				// areButtonsEnable then blocks the tag action.
				if (button != null && !button.Up) {
					button.buttonUp();
					AudioSource aud = button.GetComponent<AudioSource>();
					if (aud  && aud.enabled){
						aud.Play();
					}
					string tag =hit.collider.tag;
					if (areButtonsEnable()) {
							if (tag == "play_button") {
								saveHighscore();
								loadLevel();
							}
                            if (tag == "play_normal_button") {
                                settingPreset = 0;
                                loadLevel();
	                        }
							if (tag == "exit_button") {
								saveHighscore();
								loadMenu();
							}
							if (tag == "shop_button") {
								GameObject.FindGameObjectWithTag("shop_menu").GetComponent<shop_menu>().shopMenu();
							}
							if (tag == "back_button") {
								GameObject.FindGameObjectWithTag("shop_menu").GetComponent<shop_menu>().mainMenu();
							}
							if (tag == "audio_button") {
								mute = !mute;
							}
							if (tag == "fb_button") {
								FbShare();
							}
							if (tag == "tw_button") {
								TwitShare();
							}
						}
				}
			}
		}
		if (touchDown()) {
			downTime = Time.time;
			Ray ray = Camera.main.ScreenPointToRay (touch(0));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				button_effects button = hit.collider.GetComponent<button_effects>();
			
				if (button != null){
					// Buttons drawn at alpha 0.07 or less ignore presses.
					if (hit.collider.GetComponent<SpriteRenderer>().color.a > activeButtonAlpha) {
						button.buttonDown();
					}
				}
			}
		}
	}

	public void addScore () {
		score += multiplier;
		highscore = Mathf.Max(score, highscore);
	}

	private void checkAd () {
	}

	/// <summary>
	/// Shake and checkAd run only on the first call after a run; later calls still save and force
	/// OVER with speed 0.
	/// </summary>
	public void gameOver () {
		if (gameState != OVER) {
			Camera.main.GetComponent<camera>().shake();
			checkAd();
		}
		checkAuth();
		saveHighscore();
		gameState = OVER;
		gameSpeed = 0;
	}
	
	/// <summary>
	/// Only the single collider that OverlapPoint returns is tested against the tag; no collider
	/// there gives false.
	/// </summary>
	public bool checkCollider(float x, float y, string tag) {
		Collider2D col = Physics2D.OverlapPoint(new Vector2(x, y));
		if (col) {
			if (col.tag == tag) {
				return true;
			}
		}
		return false;
	}

	private void loadLevel() {
		loadingState = LOADING;
		if (onLoadingEvent != null)
			onLoadingEvent(GAME);
	}
	
	private void loadMenu() {
		loadingState = LOADING;
		if (onLoadingEvent != null)
			onLoadingEvent(MENU);
	}

	/// <summary>
	/// Negates speed, finds the highest key at or just below it (0.01 tolerance) and blends
	/// linearly toward the next colour. Example: speed -8 becomes 8, halfway from 7 to 9, so
	/// (1,1,0) and (0.9,0.9,0.9) give (0.95,0.95,0.45). From about 17.99 up the last colour is
	/// returned, and below about 5.99 the first.
	/// </summary>
	public static Color colorBySpeed(float speed) {
		speed = -speed;
		float epsilon = 0.01f;
		if (speed > keySpeeds[keySpeeds.Length - 1] - epsilon) {
			return keySpeedColors[keySpeedColors.Length - 1];
		}
		for (int i = keySpeeds.Length - 2; i >= 0; --i) {
			if (speed > keySpeeds[i] - epsilon) {
				return	keySpeedColors[i] + (keySpeedColors[i + 1] - keySpeedColors[i]) 
					* ((speed - keySpeeds[i]) / (keySpeeds[i + 1] - keySpeeds[i]));
			}
		}
		return keySpeedColors[0];
	}
	
	private const float motionBlurRange = 0.2f;
	private const float blurMin = 0.05f;
	private const float motionBlurDomain = 120.0f;
	private const float extraBlur = 0.1f;
	private const float extraCooldown = 0.4f;
	
	private float currentExtra;
	
	/// <summary>
	/// Extra blur falls by 0.4 per second, so the 0.1 set by increaseBlur is gone after 0.25 s.
	/// </summary>
	private void coolDown () {
		currentExtra = Mathf.Max(0, currentExtra - Time.deltaTime * extraCooldown);
	}
	
	public void increaseBlur() {
		currentExtra = extraBlur;
	}

	public void triggerMessage(string text, float pause) {
		if (onMessageEvent != null)
			onMessageEvent(text, pause);
	}

	/// <summary>
	/// The presets start at levels 19, 13 and 7, and Min keeps the lowest number reached;
	/// levelChanged stays set until Start clears it.
	/// </summary>
	public void triggerNextLevel(int level) {
		this.level = level;
		minLevel = Mathf.Min(level, minLevel);
		levelChanged = true;
	}
}
