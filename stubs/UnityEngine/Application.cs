// Stand-in for the Unity engine: the player's platform, links, PlayerPrefs in memory, and a sign-in that never succeeds.
using System;
using System.Collections.Generic;
using System.Net;

namespace UnityEngine {
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}

		/// <summary>
		/// The level loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(int level) {
			Engine.levelToLoad = level;
		}
	}

	public class WWW {
		public static string EscapeURL(string s) {
			return WebUtility.UrlEncode(s);
		}
	}

	public static class PlayerPrefs {
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll() {
			ints.Clear();
		}
	}

	/// <summary>
	/// The sign-in service is not rebuilt: the user is never signed in.
	/// </summary>
	public static class Social {
		public static LocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI() {
		}
	}

	public class LocalUser {
		public bool authenticated {
			get { return false; }
		}

		public void Authenticate(Action<bool> callback) {
			callback(false);
		}
	}
}
