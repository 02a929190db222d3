// A stand-in for the Unity engine's built-in components: they keep the state that the scripts set;
// nothing is rendered and no sound is made. A Rigidbody falls under gravity onto the ground plane y = 0.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		public List<Vector3> positions = new List<Vector3>();
		public float startWidth, endWidth;
		public Color startColor = Color.white, endColor = Color.white;
		public void SetVertexCount(int count) { positions = new List<Vector3>(new Vector3[count]); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first camera found counts here, whatever its tag; Unity's Camera.main is the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		// No projection here: the screen point, a stand-in for the world point.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastOneShot;
		public float volume = 1, pitch = 1;
		public bool loop, isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop even for a clip that does not loop; in Unity it turns
		/// false once such a clip has finished.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int emitted;
		public void Emit(int count) { if (count > 0) emitted += count; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		Vector3 force;

		public void AddForce(Vector3 force) { this.force += force; }

		internal void Step(float dt)
		{
			velocity += (new Vector3(0, -9.81f, 0) + force / mass) * dt;
			force = Vector3.zero;
			Vector3 position = transform.position + velocity * dt;
			if (position.y < 0) { position.y = 0; if (velocity.y < 0) velocity.y = 0; }
			transform.position = position;
		}
	}
}
