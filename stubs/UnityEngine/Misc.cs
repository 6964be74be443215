// Stand-in for Unity's camera, audio, 2D physics, particle, animator and renderer components. Audio
// prints "sound: CLIP" when a clip starts; nothing is drawn or simulated.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }

		// A screen pixel is a hundredth of a world unit, the screen's centre in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) / 100 + c.x, (p.y - Screen.height / 2f) / 100 + c.y, p.z + c.z);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = clip != null;
			if (playing) Console.WriteLine("sound: " + clip.name);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) Console.WriteLine("sound: " + oneShot.name);
		}

		public void Stop() { playing = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class Collider2D : Behaviour { }

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value) { }
	}

	public class Renderer : Component
	{
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
}
