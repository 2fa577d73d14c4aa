// Stand-in for the Unity engine (UnityEngine): camera, audio, rendering and animation components,
// and the types the scripts only declare.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public class AudioListener : Behaviour { }
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class SpriteRenderer : Component { }

	/// <summary>Keeps its state (playing, paused, muted, the last one-shot) for the host to show.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public AudioClip lastOneShot;

		public void Play() { isPlaying = true; isPaused = false; }
		public void Stop() { isPlaying = false; isPaused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
		public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip last asked for.</summary>
		public string playing;
		public bool Play(string animation) { playing = animation; return true; }
	}

	public class AndroidJavaObject { }
	public class AndroidJavaClass : AndroidJavaObject { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}
}
