// Stand-in for the Unity engine (it cannot run here): sound, animation, rendering, text, the
// immediate-mode GUI and the UI image. Missing art is a blank placeholder: clips are names.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object { }

	public class AnimationClip : Object { }

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public List<string> oneShots = new List<string>();

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip.name); }
	}

	/// <summary>Remembers the clip now playing.</summary>
	public class Animation : Behaviour {
		public string playing;

		public void Play(string animation) { playing = animation; }
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
	}

	public class Material {
		public Color color = Color.white;
		public override string ToString() { return color.ToString(); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Rigidbody : Component {
		public bool freezeRotation;
	}

	public class TextMesh : Component {
		public string text;
	}

	/// <summary>Labels and buttons drawn this frame go to Engine.gui; a button is true in the frame the console program clicks its text.</summary>
	public static class GUILayout {
		public static void Label(string text) { Engine.gui.Add(text); }
		public static bool Button(string text) {
			Engine.gui.Add("[" + text + "]");
			return text == Engine.click;
		}
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public float fillAmount;
	}
}
