// Stand-in for the game engine's art, audio, GUI and UI types (UnityEngine, UnityEngine.UI,
// UnityEngine.SocialPlatforms): plain holders of what is set on them. Nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(int width = 1, int height = 1) { } }
	public class Sprite : Object { }
	public class Font : Object { }
	public class Material : Object { public Texture mainTexture; public Color color = Color.white; }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;
		// As the engine does, reading material gives this renderer its own copy of the shared one.
		public Material material
		{
			get { if (!ownMaterial && sharedMaterial) { sharedMaterial = (Material)sharedMaterial.ShallowCopy(); ownMaterial = true; } return sharedMaterial; }
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}
	public class SkinnedMeshRenderer : Renderer { }
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class TextMesh : Component { public string text = ""; public Color color = Color.white; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying, mute;
		public float volume = 1f;
		public AudioClip lastOneShot;
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip shot) { lastOneShot = shot; isPlaying = true; }
		public void PlayOneShot(AudioClip shot, float volumeScale) => PlayOneShot(shot);
		public void Stop() { isPlaying = false; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
		public static Color ambientSkyColor;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public RectOffset padding = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>The labels drawn in this frame's OnGUI calls.</summary>
		public static readonly List<string> drawnLabels = new List<string>();
		public static void Label(Rect position, string text) => drawnLabels.Add(text);
		public static void Label(Rect position, string text, GUIStyle style) => drawnLabels.Add(text);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		/// <summary>Viewport position times the screen size, plus the pixel inset.</summary>
		public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; public int fontSize = 14; }
	public class Image : Graphic { public Sprite sprite, overrideSprite; public float fillAmount = 1f; }
	public class Selectable : Behaviour { public bool interactable = true; }
	public class Button : Selectable { }
	public class Scrollbar : Selectable { public float value; }
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Placeholder so that the scripts' import of this namespace resolves; none of its API is used.</summary>
	public interface ILocalUser { }
}
