// Stand-in for the Unity engine: sprites, texts and sounds keep their values; nothing is drawn or played.
namespace UnityEngine {
	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}
}
